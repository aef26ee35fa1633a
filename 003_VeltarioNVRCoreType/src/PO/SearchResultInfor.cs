/*
 * Holds one row of search output: the server and camera it came from, a type code telling which of
 * the four result kinds it is, the event type and time span, and the note or label fields that
 * only the matching kind fills in. Consumers read SearchType to know which fields hold data. Times
 * are plain integers with no unit fixed here.
 */
namespace Veltario.NVR.CoreType.PO
{
    /// <summary>
    /// 存储搜索到的结果，搜索结果包括：“新事件”、“备注”、“预警”和“标签”。SearchType标明搜索结果的类型：0为时间结果；
    /// 1为预警结果；2为备注结果；3为标签结果。
    /// </summary>
    public class SearchResultInfor
    {
        #region Fields
        /// <summary>
        /// This is stored as a string, with no format check.
        /// </summary>
        private string _serverIp;                //服务器Id
        private int _cameraId;					//摄像头id
        /// <summary>
        /// This defaults to 0, so a result whose type is never set reads as the first kind listed
        /// in the class summary.
        /// </summary>
        private int _searchType = 0;            //查询结果的类型
        private int _eventType;					//事件类型
        private int _startTime;					//起始时间
        private int _stopTime;                    //终止时间
        private int _startMs;                    //起始时间，此字段暂不生效
        private int _stopMs;                    //终止时间，此字段暂不生效
        #region Note Start
        /// <summary>
        /// noteId defaults to 0, while the note content is null until set, so display code should
        /// expect null content on results that are not notes.
        /// </summary>
        private int _noteId = 0;                    //备注id
        private string _noteContent;            //备注内容
        private int _noteTime;                //备注的时间
        #endregion
        #region Label Start
        /// <summary>
        /// The label id is unsigned, unlike the other ids. Values above int.MaxValue fit here, but
        /// mixing it with the int ids needs a cast.
        /// </summary>
        private uint _labelId;                    //标签id
        private int _reserve;                    //保留字段
        #endregion
        #endregion

        #region Property

        /// <summary>
        /// 服务器Id
        /// </summary>
        public string ServerIp
        {
            get { return _serverIp; }
            set { _serverIp = value; }
        }
        /// <summary>
        /// 监控画面ID
        /// </summary>
        public int CameraId
        {
            get { return _cameraId; }
            set { _cameraId = value; }
        }
        /// <summary>
        /// 查询结果的类型
        /// </summary>
        public int SearchType
        {
            get { return _searchType; }
            set { _searchType = value; }
        }
        /// <summary>
        /// 查询的事件的类型
        /// </summary>
        public int EventType
        {
            get { return _eventType; }
            set { _eventType = value; }
        }
        /// <summary>
        /// 查询到的事件的开始时间
        /// </summary>
        public int StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }
        /// <summary>
        /// 查询到的事件的结束时间
        /// </summary>
        public int StopTime
        {
            get { return _stopTime; }
            set { _stopTime = value; }
        }
        /// <summary>
        /// 开始ms,目前没有意义
        /// </summary>
        public int StartMs
        {
            get { return _startMs; }
            set { _startMs = value; }
        }
        /// <summary>
        /// 结束ms,目前没有意义
        /// </summary>
        public int StopMs
        {
            get { return _stopMs; }
            set { _stopMs = value; }
        }
        /// <summary>
        /// 备注的ID值
        /// </summary>
        public int NoteId
        {
            get { return _noteId; }
            set { _noteId = value; }
        }
        /// <summary>
        /// 备注的具体内容
        /// </summary>
        public string NoteContent
        {
            get { return _noteContent; }
            set { _noteContent = value; }
        }
        /// <summary>
        /// 备注的时间
        /// </summary>
        public int NoteTime
        {
            get { return _noteTime; }
            set { _noteTime = value; }
        }
        /// <summary>
        /// 标签的ID值
        /// </summary>
        public uint LabelId
        {
            get { return _labelId; }
            set { _labelId = value; }
        }
        /// <summary>
        /// 保留字段
        /// </summary>
        public int Reserve
        {
            get { return _reserve; }
            set { _reserve = value; }
        }
        #endregion
    }
}
