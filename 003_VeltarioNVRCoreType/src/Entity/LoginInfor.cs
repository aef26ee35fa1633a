/*
 * Adds user name, password and last check time to the BaseEntity routing header. The strings start
 * null and the time starts at DateTime.MinValue, so an unset check time compares earlier than any
 * real one.
 */
using System;

namespace Veltario.NVR.CoreType.Entity
{
    /// <summary>
    /// This class is using for Get / Set Login / Logout informations.
    /// </summary>
    public class LoginInfor : BaseEntity
    {
        private string userName;
        
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }
       
        private string password;
        
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        private DateTime lastCheckTime;

        public DateTime LastCheckTime
        {
            get { return lastCheckTime; }
            set { lastCheckTime = value; }
        }
    }
}
