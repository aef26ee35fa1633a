/*
 * Extends MetaAreaInfor with a view control handle that starts at zero, and copies the public
 * properties it shares with a DIOAreaInfor onto itself by name.
 */
using System;
using System.Reflection;

namespace Veltario.NVR.CoreType.Entity
{
    public class PNPAreaInfor : MetaAreaInfor
    {
        private uint _viewControlHandle = 0;
        public uint ViewControlHandle
        {
            get { return _viewControlHandle; }
            set { _viewControlHandle = value; }
        }
        public void Clone(DIOAreaInfor dioAreaInfor)
        {

            System.Type info = dioAreaInfor.GetType();
            PropertyInfo[] propertyInfos = info.GetProperties();
            foreach (PropertyInfo property in propertyInfos)
            {
                string name = property.Name;
                object value = property.GetValue(dioAreaInfor, null);
                Type type = this.GetType();
                // Only the properties this type shares with the source are copied; the source's
                // own ones (DoPort, Note, ...) have no counterpart here.
                PropertyInfo propertyInfo = type.GetProperty(name);
                if (propertyInfo != null) propertyInfo.SetValue(this, value, null);
            }   
        }
    }

}
