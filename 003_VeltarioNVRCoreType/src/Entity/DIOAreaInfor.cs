/*
 * Extends MetaAreaInfor with the settings of one digital output area: a DO port, a server and
 * camera binding, a note and an on-screen flag. Clone copies all public properties, inherited ones
 * included, from another area by reflection.
 */
using System.Reflection;
using System;
namespace Veltario.NVR.CoreType.Entity
{
    public class DIOAreaInfor : MetaAreaInfor
    {
        /// <summary>
        /// Port and camera start at -1 rather than 0, so an unassigned area is not mistaken for one
        /// bound to port or camera 0.
        /// </summary>
        private int _doPort = -1;
        private string _serverId = "";
        private int _cameraId = -1;
        private string _note;
        private bool _showOnScreen;

        public int DoPort
        {
            get { return _doPort; }
            set { _doPort = value; }
        }

        public string Note
        {
            get { return _note; }
            set { _note = value; }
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

        public bool ShowOnScreen
        {
            get { return _showOnScreen; }
            set { _showOnScreen = value; }
        }

        /// <summary>
        /// Copies each public property of the argument's runtime type onto this object by name, as
        /// a shallow copy. A source subclass with an extra property makes GetProperty return null
        /// and SetValue throw.
        /// </summary>
        public void Clone(DIOAreaInfor dioAreaInfor)
        {
            Type cType = dioAreaInfor.GetType();
            PropertyInfo[] properties = cType.GetProperties();

            foreach (PropertyInfo pinfo in properties)
            {
                string name = pinfo.Name;

                object value = pinfo.GetValue(dioAreaInfor, null);

                Type dType = this.GetType();
                PropertyInfo pInfo = dType.GetProperty(name);
                pInfo.SetValue(this, value, null);
            }
        }

    }
}
