using System.Collections.Generic;

namespace Veltario.NVR.CommonLibrary.Entity
{
    /// <summary>
    /// One XML element as XmlObject reads and writes it: name, inner text, attributes and child elements.
    /// Delete marks a child that XmlObject.UpdateXmlNode removes from the file.
    /// </summary>
    public class XmlNodeInfor
    {
        #region attribute
        private string _nodeName = string.Empty;
        private string _nodeValue = string.Empty;
        private Dictionary<string, string> _properties = new Dictionary<string, string>();
        private List<XmlNodeInfor> _childNodes = new List<XmlNodeInfor>();
        private bool _delete = false;
        #endregion

        #region constructor
        public XmlNodeInfor()
        {
        }

        public XmlNodeInfor(string nodeName)
        {
            _nodeName = nodeName;
        }

        public XmlNodeInfor(string nodeName, string nodeValue)
        {
            _nodeName = nodeName;
            _nodeValue = nodeValue;
        }
        #endregion

        #region property
        public string NodeName
        {
            get { return _nodeName; }
            set { _nodeName = value; }
        }

        public string NodeValue
        {
            get { return _nodeValue; }
            set { _nodeValue = value; }
        }

        public Dictionary<string, string> Properties
        {
            get { return _properties; }
            set { _properties = value; }
        }

        public List<XmlNodeInfor> ChildNodes
        {
            get { return _childNodes; }
        }

        public bool Delete
        {
            get { return _delete; }
            set { _delete = value; }
        }
        #endregion

        public void AddProperty(string key, string value)
        {
            _properties[key] = value;
        }

        public string GetProperty(string key, string defaultValue)
        {
            string value;
            if (_properties.TryGetValue(key, out value))
                return value;
            return defaultValue;
        }
    }
}
