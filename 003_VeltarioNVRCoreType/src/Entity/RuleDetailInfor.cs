/*
 * Holds one alarm rule as it is edited on the configuration screens. It keeps the rule's id and
 * name, the condition and action code arrays, the selection bitmasks and their per-slot mirrors,
 * the clock time, ports, pop-up text, sound choice and template. Every array property hands out
 * the live array, so a screen that writes into Port or DisableTable changes this rule directly,
 * while a setter swaps the whole reference. The IsNew, IsSelected, IsChanged and IsSave flags are
 * only stored here and nothing in this class sets them, so callers must keep them in step with the
 * add, change and delete paths.
 */
namespace Veltario.NVR.CoreType.Entity
{
    /// <summary>
    /// 存储从某个条件转换到某个动作的基本信息
    /// 注意添加或修改某些属性,要做相应的修改
    /// 以免影响添加/修改/删除功能出错
    /// </summary>
    public class RuleDetailInfor
    {
        private int rid;
        private string rName;
        /// <summary>
        /// Conditions and Actions start null, unlike the preallocated arrays, so code that reads a
        /// rule which was never given them must check for null before indexing.
        /// </summary>
        private int[] conditions;
        private int[] actions;
        /// <summary>
        /// Cam, recording and relayInfor also start null. Of the object fields only ruleTemplate is
        /// created up front, so RuleTemplate is non-null for a fresh rule unless a caller sets it
        /// to null.
        /// </summary>
        private ClockAlarmInfor cam;
        /// <summary>
        /// The fixed-size arrays start zeroed at these lengths, but the setters accept an array of
        /// any length without checking. Code that indexes by these sizes must not assume them once
        /// an array has been replaced.
        /// </summary>
        private int[] cameraSource = new int[384];
        private int disable;
        private int[] disableTable = new int[168];
        private bool isNew;
        private bool isSelected;
        /// <summary>
        /// 规则是否更改过
        /// </summary>
        private bool isChanged;
        private int soundIndex = -1;
        private RuleRecordingInfor recording;
        /// <summary>
        /// 条件或状态的选中状况
        /// </summary>
        private int condsOldValue;
        /// <summary>
        /// 弹窗报警的内容
        /// </summary>
        private string poppupContent;
        /// <summary>
        /// These hold one slot per action and one per condition, in the order given for
        /// ActionsOldValue (eight) and CondsOldValue (six). These arrays and the two bitmask ints
        /// are separate stores, and nothing here keeps them in step.
        /// </summary>
        private int[] actionCheckArray = new int[8];
        private int[] condsCheckArray = new int[6];
        /// <summary>
        /// 动作的选中状况
        /// </summary>
        private int actionsOldValue;
        /// <summary>
        /// The time picker values are kept apart from the Cam object, and this class does not copy
        /// between them, so readers must use whichever one the screen wrote.
        /// </summary>
        private int clockHour;
        private int clockMini;
        private int[] port = new int[64];
        /// <summary>
        /// These have six and eight slots, the same lengths as condsCheckArray and
        /// actionCheckArray, so the same index can be used across both pairs.
        /// </summary>
        private int[] condsSetting = new int[6];
        private int[] actionSetting = new int[8];
        private RuleActionRelayOutputInfor relayInfor;
        private RuleTemplateInfor ruleTemplate = new RuleTemplateInfor();
        /// <summary>
        /// isSave, like isNew and isChanged, starts false and is only stored here.
        /// </summary>
        private bool isSave;

        public int Rid
        {
            get
            {
                return rid;
            }
            set
            {
                rid = value;
            }
        }
        public string RName
        {
            get
            {
                return rName;
            }
            set
            {
                rName = value;
            }
        }
        public int[] Conditions
        {
            get
            {
                return conditions;
            }
            set
            {
                conditions = value;
            }
        }
        public int[] Actions
        {
            get
            {
                return actions;
            }
            set
            {
                actions = value;
            }
        }
        public ClockAlarmInfor Cam
        {
            get
            {
                return cam;
            }
            set
            {
                cam = value;
            }
        }
        /// <summary>
        /// 选择录像条件的判断条件的来源
        /// </summary>
        public int[] CameraSource
        {
            get { return cameraSource; }
            set { cameraSource = value; }
        }
        public int Disable
        {
            get
            {
                return disable;
            }
            set
            {
                disable = value;
            }
        }
        /// <summary>
        /// 激活某些动作的时间,
        /// (主要动作为录像,后期会添加为广播功能)
        /// </summary>
        public int[] DisableTable
        {
            get { return disableTable; }
            set { disableTable = value; }
        }
        public bool IsNew
        {
            get
            {
                return isNew;
            }
            set
            {
                isNew = value;
            }
        }
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                isSelected = value;
            }
        }
        public bool IsChanged
        {
            get { return isChanged; }
            set { isChanged = value; }
        }
        public RuleRecordingInfor Recording
        {
            get
            {
                return recording;
            }
            set
            {
                recording = value;
            }
        }
        /// <summary>
        /// <para>条件的选中状况</para>
        /// <para>1后6位表示相应的条件是否充足</para>
        /// <para>6个条件分别是:硬盘不足 网络异常 硬盘异常 VI丢失 设备故障 视频故障</para>
        /// </summary>
        public int CondsOldValue
        {
            get
            {
                return condsOldValue;
            }
            // The value is stored as given. Bits beyond the six conditions are not masked off, and
            // CondsCheckArray is not refreshed from it. A value of 0 means no condition is marked.
            set
            {
                condsOldValue = value;
            }
        }
        /// <summary>
        /// <para>动作的选中状况</para>
        /// <para>1后8位表示相应的动作是否充足</para>
        /// <para>8个动作分别是:弹窗报警 录像 灯光激活 继电器激活 邮件 
        /// PTZ预置位 PTZ巡航 声音报警</para>
        /// </summary>
        public int ActionsOldValue
        {
            get
            {
                return actionsOldValue;
            }
            // This is handled the same way as CondsOldValue, over eight action bits, and
            // ActionCheckArray is not updated from it.
            set
            {
                actionsOldValue = value;
            }
        }
        /// <summary>
        /// 弹窗报警的内容
        /// </summary>
        public string PoppupContent
        {
            get { return poppupContent; }
            set { poppupContent = value; }
        }
        /// <summary>
        /// 声音报警的选中索引 -1表示没有选中声音报警
        /// </summary>
        public int SoundIndex
        {
            get { return soundIndex; }
            set { soundIndex = value; }
        }
        /// <summary>
        /// 继电器信息
        /// </summary>
        public RuleActionRelayOutputInfor RelayInfor
        {
            get { return relayInfor; }
            set { relayInfor = value; }
        }
        /// <summary>
        /// 时间选择器中的小时
        /// </summary>
        public int ClockHour
        {
            get
            {
                return clockHour;
            }
            set
            {
                clockHour = value;
            }
        }
        /// <summary>
        /// 时间选择器中的分
        /// </summary>
        public int ClockMini
        {
            get
            {
                return clockMini;
            }
            set
            {
                clockMini = value;
            }
        }
        /// <summary>
        /// 具体的LED/继电器激活
        /// </summary>
        public int[] Port
        {
            get { return port; }
            set { port = value; }
        }
        /// <summary>
        /// 条件的选中情况
        /// 0代表无 1代表弹窗报警 2代表录像 3 代表继电器输出 4代表E-mail  5代表PTZ预置位
        /// </summary>
        public int[] CondsSetting
        {
            get { return condsSetting; }
            set { condsSetting = value; }
        }
        /// <summary>
        /// 报警的选中情况
        /// 0代表无 1代表弹窗报警 2代表录像 3 代表继电器输出 4代表E-mail  5代表PTZ预置位
        /// </summary>
        public int[] ActionSetting
        {
            get { return actionSetting; }
            set { actionSetting = value; }
        }

        /// <summary>
        /// 条件模板
        /// </summary>
        public RuleTemplateInfor RuleTemplate
        {
            get { return ruleTemplate; }
            set { ruleTemplate = value; }
        }
        /// <summary>
        /// 标识额外的条件是否选择:0表示无 1表示选择
        /// </summary>
        public int[] CondsCheckArray
        {
            get { return condsCheckArray; }
            set { condsCheckArray = value; }
        }

        /// <summary>
        /// 标识额外的行动是否选择:0表示无 1表示选择
        /// </summary>
        public int[] ActionCheckArray
        {
            get { return actionCheckArray; }
            set { actionCheckArray = value; }
        }

        public bool IsSave
        {
            get { return isSave; }
            set { isSave = value; }
        }
    }
}
