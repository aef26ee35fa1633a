/*
 * Describes a connected client by address, name, connection count and bit rate.
 */
using System;
using System.Linq;
using System.Text;
using System.Reflection;

namespace Veltario.NVR.CoreType.Entity
{
    public class ClientInfor
    {
        private string _clientIp;
        public string ClientIp
        {
            get { return _clientIp; }
            set { _clientIp = value; }
        }

        private string _clientName;
        public string ClientName
        {
            get { return _clientName; }
            set { _clientName = value; }
        }

        private int _connNum;
        public int ConnectNum
        {
            get { return _connNum; }
            set { _connNum = value; }
        }

        private int _bitRate;
        public int BitRate
        {
            get { return _bitRate; }
            set { _bitRate = value; }
        }

        /// <summary>
        /// Builds a text dump by reflection, one "Name - value" line per public property, each
        /// ending in a newline, for example "ConnectNum - 2". Null values print as nothing after
        /// the dash. Line order follows GetProperties, which does not guarantee declaration order.
        /// Properties added later appear in the dump without changes here.
        /// </summary>
        public override string ToString()
        {
            Type type = this.GetType();
            PropertyInfo[] properties = type.GetProperties();
            StringBuilder sb = new StringBuilder();
            foreach (PropertyInfo property in properties)
            {
                sb.Append(property.Name + " - " +
                   property.GetValue(this, null) + "\n");
            }

            return sb.ToString();
        }
    }
}
