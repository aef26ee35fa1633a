/*
 * Background jobs that download domain files or upload view configurations; the client keeps a
 * list of those running.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum WorkThreadType
    {
        Download_View_Config,
        Download_TVWall_Config,
        Download_VideoStation_Config,
        Download_Camera_Icon,
        Download_Emap_File,
        Download_PlugIn_File,
        Download_ServerLog_File,
        Download_AlarmMonitor_File,
        Download_DIOArea,
        UpdateViewConfig,
        UpdateViewConfigFile,
        UpdateTVWallViewConfig,
        UpdateTVWallViewConfigFile
    }
}
