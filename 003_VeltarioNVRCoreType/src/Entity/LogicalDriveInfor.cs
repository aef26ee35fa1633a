/*
 * Describes one logical storage drive: disk count and size, an id, Ld and Lv numbers, Max and
 * Spare values, a status text and a type code. All are plain settable values with no range check.
 * Nothing checks relations between them, for example that Spare does not exceed DiskCount. No unit
 * for DiskSize is fixed here.
 */
using System;

namespace Veltario.NVR.CoreType.Entity
{
    public class LogicalDriveInfor
    {
        private int diskCount;

        public int DiskCount
        {
            get { return diskCount; }
            set { diskCount = value; }
        }
        /// <summary>
        /// Held as int, so a size larger than int.MaxValue in whatever unit is used cannot be
        /// stored.
        /// </summary>
        private int diskSize;

        public int DiskSize
        {
            get { return diskSize; }
            set { diskSize = value; }
        }
        private string id;

        public string Id
        {
            get { return id; }
            set { id = value; }
        }
        private int ld;

        public int Ld
        {
            get { return ld; }
            set { ld = value; }
        }
        private int lv;

        public int Lv
        {
            get { return lv; }
            set { lv = value; }
        }
        private int max;

        public int Max
        {
            get { return max; }
            set { max = value; }
        }
        private int spare;

        public int Spare
        {
            get { return spare; }
            set { spare = value; }
        }
        private string status;

        public string Status
        {
            get { return status; }
            set { status = value; }
        }
        private int type;

        public int Type
        {
            get { return type; }
            set { type = value; }
        }
    }
}
