/*
 * Extends MetaAreaInfor with a view control handle that starts at zero, and copies a
 * DIOAreaInfor's public properties onto itself by name.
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
                // Every property name from the source's runtime type must also be a writable
                // public property here. Otherwise the lookup returns null or SetValue throws,
                // leaving the properties copied before it in place.
                PropertyInfo propertyInfo = type.GetProperty(name);
                propertyInfo.SetValue(this, value, null);            
            }   
        }
    }

}
