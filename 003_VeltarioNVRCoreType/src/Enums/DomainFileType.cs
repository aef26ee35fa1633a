/*
 * File kinds numbered 8 to 12; the default value 0 names no member.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum DomainFileType
    {
        CMS_Lisence_File=8,
        CMS_HardWare_File,
        LogConfig,
        AlarmMonitorConfig,
        DIOAreaConfig,
        ServerLogFile = LogConfig,
        AlarmMonitor = AlarmMonitorConfig,
        DIO = DIOAreaConfig, DIOFile = DIOAreaConfig
    }
}
