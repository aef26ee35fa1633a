/*
 * Holds one licence record as shown on the licence screen. It keeps the serial number and id, a
 * selection flag, the licence strings with their start and end times, the server type and
 * extension text, and the source file name and time. All values are plain strings or ints, with no
 * parsing or checking here.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class LicenseInfor
    {
        private int number;
        private int lisid;
        /// <summary>
        /// This starts at 0 and is an int rather than a bool, so callers compare it against
        /// whatever value they set.
        /// </summary>
        private int isdel = 0;
        private string uselischar;
        private string uselisch;
        /// <summary>
        /// Start and end are kept as strings, so comparing or sorting them needs parsing by the
        /// caller.
        /// </summary>
        private string usestart;
        private string useend;
        private string useservertype;
        private string useext;

        /// <summary>
        /// These two are set independently of the usage fields above, and nothing here ties them
        /// together.
        /// </summary>
        private string fileName;
        private string time;

        /// <summary>
        /// 序列号
        /// </summary>
        public int Number
        {
            get { return number; }
            set { number = value; }
        }

        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>
        /// 加密字符串
        /// </summary>
        public string Uselisch
        {
            get { return uselisch; }
            set { uselisch = value; }
        }

        /// <summary>
        /// 加密时间
        /// </summary>
        public string Time
        {
            get { return time; }
            set { time = value; }
        }
        /// <summary>
        /// 授权码
        /// </summary>
        public int Lisid
        {
            get { return lisid; }
            set { lisid = value; }
        }
        /// <summary>
        /// 是否被选中
        /// </summary>
        public int Isdel
        {
            get { return isdel; }
            set { isdel = value; }
        }
        /// <summary>
        /// 已使用license字符串
        /// </summary>
        public string Uselischar
        {
            get { return uselischar; }
            set { uselischar = value; }
        }
        /// <summary>
        /// 使用加密的开始时间
        /// </summary>
        public string Usestart
        {
            get { return usestart; }
            set { usestart = value; }
        }
        /// <summary>
        /// 使用加密的结束时间
        /// </summary>
        public string Useend
        {
            get { return useend; }
            set { useend = value; }
        }
        /// <summary>
        /// 使用加密的Server类型
        /// </summary>
        public string Useservertype
        {
            get { return useservertype; }
            set { useservertype = value; }
        }
        /// <summary>
        /// 使用的扩展license
        /// </summary>
        public string Useext
        {
            get { return useext; }
            set { useext = value; }
        }
    }
}
