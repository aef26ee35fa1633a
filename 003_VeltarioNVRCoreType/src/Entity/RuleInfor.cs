/*
 * Holds one alarm rule: which conditions trigger it, which cameras each condition and each video
 * analytics event watches, a clock alarm, ports, the actions to run with their settings, and a
 * schedule array. Camera ids are kept in two dictionaries, one keyed by condition type and one by
 * analytics event type. The AddCameraIds and GetCameraIds overloads write and read them, and the
 * enum type of the argument picks the overload and so the dictionary. The class checks nothing
 * itself: callers fill the lists and maps, and they are read back as stored.
 */
namespace Veltario.NVR.CoreType.Entity
{
    using System.Collections.Generic;
    using Veltario.NVR.CoreType.Enums;

    public class RuleInfor
    {
        #region Private fields
        private int _ruleId;
        private string _ruleName;
        private List<RuleConditionType> _conditionList = new List<RuleConditionType>();
        private Dictionary<RuleConditionType, List<int>> _cameraIds = new Dictionary<RuleConditionType, List<int>>();
        private ClockAlarmInfor _clockAlarm = new ClockAlarmInfor();
        private List<int> _ports = new List<int>();
        private List<RuleActionType> _actionList = new List<RuleActionType>();
        private List<int> _actionSettings = new List<int>();
        private bool _enabledSchedule;
        /// <summary>
        /// Starts with 168 zeroed entries, but the Schedule setter can swap in an array of any
        /// length, so readers cannot count on 168 entries after an assignment.
        /// </summary>
        private int[] _schedule = new int[168];
        private List<RuleVIType> _viEventList = new List<RuleVIType>();
        private Dictionary<RuleVIType, List<int>> _viCameraIds = new Dictionary<RuleVIType, List<int>>();
        private AlarmMonitorInfor _alarmMonitorInfor;
        #endregion

        #region Propeties
        /// <summary>
        /// There is no setter, but the getter returns the live dictionary, so callers can change it
        /// directly as well as through AddCameraIds.
        /// </summary>
        public Dictionary<RuleConditionType, List<int>> CameraIds
        {
            get { return _cameraIds; }
        }
        public Dictionary<RuleVIType, List<int>> VICameraIds
        {
            get { return _viCameraIds; }
        }
        public int RuleId
        {
            get { return _ruleId; }
            set { _ruleId = value; }
        }
        public string RuleName
        {
            get { return _ruleName; }
            set { _ruleName = value; }
        }
        public List<RuleConditionType> ConditionList
        {
            get { return _conditionList; }
            set { _conditionList = value; }
        }
        public ClockAlarmInfor ClockAlarm
        {
            get { return _clockAlarm; }
            set { _clockAlarm = value; }
        }
        public List<int> Ports
        {
            get { return _ports; }
            set { _ports = value; }
        }
        public List<RuleActionType> ActionList
        {
            get { return _actionList; }
            set { _actionList = value; }
        }
        public List<int> ActionSettings
        {
            get { return _actionSettings; }
            set { _actionSettings = value; }
        }
        public bool EnabledSchedule
        {
            get { return _enabledSchedule; }
            set { _enabledSchedule = value; }
        }
        public int[] Schedule
        {
            get { return _schedule; }
            set { _schedule = value; }
        }
        public List<RuleVIType> VIEventList
        {
            get { return _viEventList; }
        }
        public AlarmMonitorInfor AlarmMonitorInfor
        {
            get { return _alarmMonitorInfor; }
            set { _alarmMonitorInfor = value; }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Stores the caller's list reference, replacing any earlier list for the same condition.
        /// ConditionList is not touched, so a condition can have camera ids without being listed,
        /// and the other way round.
        /// </summary>
        public void AddCameraIds(RuleConditionType ruleConditionType, List<int> cameraIds)
        {
            if (_cameraIds.ContainsKey(ruleConditionType))
                _cameraIds[ruleConditionType] = cameraIds;
            else
                _cameraIds.Add(ruleConditionType, cameraIds);
        }
        /// <summary>
        /// TryGetValue sets the out variable to null when the key is missing, so the new list made
        /// first is discarded. A condition with no stored ids therefore returns null, not an empty
        /// list, and callers must check for null.
        /// </summary>
        public List<int> GetCameraIds(RuleConditionType ruleConditionType)
        {
            List<int> cameraIds = new List<int>();

            _cameraIds.TryGetValue(ruleConditionType, out cameraIds);

            return cameraIds;
        }

        /// <summary>
        /// Works like the condition overload, but for the analytics dictionary; VIEventList is not
        /// updated by this call.
        /// </summary>
        public void AddCameraIds(RuleVIType viEventType, List<int> cameraIds)
        {
            if (_viCameraIds.ContainsKey(viEventType))
                _viCameraIds[viEventType] = cameraIds;
            else
                _viCameraIds.Add(viEventType, cameraIds);
        }
        public List<int> GetCameraIds(RuleVIType viEventType)
        {
            List<int> cameraIds = new List<int>();

            _viCameraIds.TryGetValue(viEventType, out cameraIds);

            return cameraIds;
        }
        #endregion
    }
}
