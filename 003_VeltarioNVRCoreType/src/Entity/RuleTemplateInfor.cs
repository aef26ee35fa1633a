/*
 * Describes a named rule template as three lists of enum values (conditions, actions and VI
 * events) plus a read-only flag.
 */
using System.Collections.Generic;
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.CoreType.Entity
{
    public class RuleTemplateInfor
    {
        private string _templateName;
        public string TemplateName
        {
            get { return _templateName; }
            set { _templateName = value; }
        }
        /// <summary>
        /// Each list starts empty and is returned by reference, so edits made through a getter
        /// change the template itself.
        /// </summary>
        private List<RuleConditionType> _conditionList = new List<RuleConditionType>();
        /// <summary>
        /// 触发条件
        /// </summary>
        public List<RuleConditionType> ConditionList
        {
            get { return _conditionList; }
            set { _conditionList = value; }
        }
        private List<RuleActionType> _actionList = new List<RuleActionType>();
        /// <summary>
        /// 触发后执行动作
        /// </summary>
        public List<RuleActionType> ActionList
        {
            get { return _actionList; }
            set { _actionList = value; }
        }
        private List<RuleVIType> _viEventeList=new List<RuleVIType>();
        /// <summary>
        /// VI事件列表
        /// </summary>
        public List<RuleVIType> VIEventeList
        {
            get { return _viEventeList; }
            set { _viEventeList = value; }
        }

        /// <summary>
        /// This is only a stored flag. Neither the setters nor the lists check it, so a read-only
        /// template can still be changed through this class.
        /// </summary>
        private bool _readonly = false;
        public bool Readonly
        {
            get { return _readonly; }
            set { _readonly = value; }
        }
    }
}
