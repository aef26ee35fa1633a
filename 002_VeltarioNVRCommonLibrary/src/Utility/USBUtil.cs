using System.Collections.Generic;
using System.IO;

namespace Veltario.NVR.CommonLibrary.Utility
{
    /// <summary>
    /// The USB disks that snapshots and clips are exported to on the appliance: the root paths of the
    /// removable drives that are ready.
    /// </summary>
    public class USBUtil
    {
        public static List<string> GetUSBPartitionName()
        {
            List<string> partitions = new List<string>();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (drive.DriveType == DriveType.Removable && drive.IsReady)
                    partitions.Add(drive.RootDirectory.FullName);
            }
            return partitions;
        }

        /// <summary>
        /// True when at least one USB disk is plugged in.
        /// </summary>
        public static bool ScanSerialDevice()
        {
            return GetUSBPartitionName().Count > 0;
        }
    }
}
