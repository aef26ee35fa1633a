/*
 * Holds the user name and password used with a list of recorder servers, plus that list, and
 * derives from BaseEntity. The list is null until a caller sets it.
 */
using System.Collections.Generic;

namespace Veltario.NVR.CoreType.Entity
{
    public class NVRServersInfor : BaseEntity
    {
        private string userName;
        private string password;
        private List<NVRServerInfor> nvrServersList;

        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public List<NVRServerInfor> NvrServersList
        {
            get { return nvrServersList; }
            set { nvrServersList = value; }
        }
    }
}
