/*
 * Carries one log entry or one log category between modules: level, time, type, source module,
 * user, server, camera and content, plus display settings such as colours, a display name and a
 * system name. The default constructor leaves every field for the caller to fill. The other two
 * constructors set only the category and display fields, so content, user, server and camera stay
 * null or zero until they are assigned afterwards.
 */
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.CoreType.Entity
{
    // This class is using for Get / Set Log information.
    public class LogInfor
    {
        #region Fields

        private int _logLevel;

        /// <summary>
        /// Time is a plain int, and the code here fixes no unit or starting point for it.
        /// </summary>
        private int _logTime;

        private int _logType;

        private string _moduleName;

        private string _userName;

        private string _serverId;

        private int _cameraId;

        private string _content;

        private string cameraName;

        private bool _showLogin = false;

        /// <summary>
        /// Both colours start at -1 and keep that value unless a constructor or setter replaces
        /// them.
        /// </summary>
        private int _backColor = -1;

        private int _foreColor = -1;

        private string _logName;

        /// <summary>
        /// Only the seven-argument constructor or the setter can turn this on; every other path
        /// leaves it false.
        /// </summary>
        private bool _ignor = false;

        /// <summary>
        /// Starts empty rather than null, unlike the other string fields, so it has a usable value
        /// even after the default constructor.
        /// </summary>
        private string _systemName = "";

        #endregion

        #region Attributes

        public int LogLevel
        {
            get { return _logLevel; }
            set { _logLevel = value; }
        }

        public int LogTime
        {
            get { return _logTime; }
            set { _logTime = value; }
        }

        public int LogType
        {
            get { return _logType; }
            set { _logType = value; }
        }

        public string ModuleName
        {
            get { return _moduleName; }
            set { _moduleName = value; }
        }

        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        public string ServerId
        {
            get { return _serverId; }
            set { _serverId = value; }
        }

        public int CameraId
        {
            get { return _cameraId; }
            set { _cameraId = value; }
        }

        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }

        public string CameraName
        {
            get { return cameraName; }
            set { cameraName = value; }
        }

        public bool ShowLogin
        {
            get { return _showLogin; }
            set { _showLogin = value; }
        }

        public int BackColor
        {
            get { return _backColor; }
            set { _backColor = value; }
        }

        public int ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; }
        }

        public string LogName
        {
            get { return _logName; }
            set { _logName = value; }
        }

        public bool Ignor
        {
            get { return _ignor;}
            set { _ignor = value; }
        }

        public string SystemName
        {
            get { return _systemName; }
            set { _systemName = value; }
        }

        #endregion

        #region Constructors

        ///<summary>
        ///Default constructor.
        ///</summary>
        public LogInfor() { }

        ///<summary>
        ///Constructor for debug log.
        ///</summary>
        ///<param name="logLevel">Log level</param>
        ///<param name="logType">Log type</param>
        ///<param name="backColor">Back Color</param>
        ///<param name="foreColor">Fore Color</param>
        ///<param name="logName">Log Display Name</param>
        public LogInfor(int logLevel, int logType, int backColor, int foreColor, string logName, string systemName)
        {
            // Sets the category and display fields only, and the ignore flag keeps its false
            // default, which is the sole difference from the seven-argument overload.
            _logLevel = logLevel;
            _logType = logType;
            _backColor = backColor;
            _foreColor = foreColor;
            _logName = logName;
            _systemName = systemName;
        }

        /// <summary>
        /// Makes the same assignments as the six-argument constructor plus the ignore flag, which
        /// is passed just before the system name.
        /// </summary>
        public LogInfor(int logLevel, int logType, int backColor, int foreColor, string logName, bool ignor, string systemName)
        {
            _logLevel = logLevel;
            _logType = logType;
            _backColor = backColor;
            _foreColor = foreColor;
            _logName = logName;
            _ignor = ignor;
            _systemName = systemName;
        }

        #endregion
    }
}
