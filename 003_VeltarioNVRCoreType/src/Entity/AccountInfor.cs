/*
 * Holds one user account: identity, password, flags, status text, timestamps and permissions.
 * Permissions live in two forms: a ulong value exposed as Permissions, and a list of
 * PermissionType values with their raw keys, which LoadPermissions fills. IsHasPermission checks
 * only the list.
 */
using System;
using System.Collections.Generic;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CoreType.PO;

namespace Veltario.NVR.CoreType.Entity
{
    [Serializable]
    public class AccountInfor
    {
        #region Private fields
        private int _userId;
        private string _userName;
        private string _password;
        private int _isSuper;
        private string _status;
        private string _displayStatus;
        private string _description;
        private string _group;
        private char _deleteFlag;
        private ulong _permission;
        /// <summary>
        /// LoadPermissions fills this list and _permissionKeys together, so each parsed value
        /// follows its raw key.
        /// </summary>
        private List<PermissionType> _permissions = new List<PermissionType>();
        private List<string> _permissionKeys = new List<string>();
        private bool _onlined = false;
        private long _lastLogin;
        private long _createTime = 0;
        private string _userType = "";
        /// <summary>
        /// Starts true, so permission checks apply unless a caller sets Client to false.
        /// </summary>
        private bool _client = true;
        #endregion

        #region Public properties
        public int UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        /// <summary>
        /// This ulong is stored on its own; IsHasPermission never reads it.
        /// </summary>
        public ulong Permissions
        {
            get { return _permission; }
            set { _permission = value; }
        }

        public bool Onlined
        {
            get { return _onlined; }
            set { _onlined = value; }
        }

        public long LastLogin
        {
            get { return _lastLogin; }
            set { _lastLogin = value; }
        }

        public long CreateTime
        {
            get { return _createTime; }
            set { _createTime = value; }
        }
        public string Group
        {
            get { return _group; }
            set { _group = value; }
        }

        public char DeleteFlag
        {
            get { return _deleteFlag; }
            set { _deleteFlag = value; }
        }
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public int IsSuper
        {
            get { return _isSuper; }
            set { _isSuper = value; }
        }

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public string DisplayStatus
        {
            get { return _displayStatus; }
            set { _displayStatus = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Returns the live list and has no setter. LoadPermissions clears and refills this same
        /// instance, so earlier references see the new keys.
        /// </summary>
        public List<string> PermissionKeys
        {
            get { return _permissionKeys; }
        }

        public string UserType
        {
            get { return _userType; }
            set { _userType = value; }
        }

        public bool Client
        {
            get { return _client; }
            set { _client = value; }
        }
        #endregion

        /// <summary>
        /// Clears both lists, then for each entry keeps the full key and parses the text after its
        /// first seven characters as a PermissionType name; the parse is case sensitive, and
        /// Enum.Parse also accepts numeric text. A key shorter than seven characters throws in
        /// Substring, and text that names no member throws in Enum.Parse. Because the lists were
        /// cleared first, an exception leaves them partly filled, with the failing key already in
        /// PermissionKeys.
        /// </summary>
        public void LoadPermissions(LinkGroupPermissionInfor permissions)
        {
            _permissions.Clear();
            _permissionKeys.Clear();

            foreach (AccountPermissionInfor accountPermissonInfor in permissions.Permissions)
            {
                string permission = accountPermissonInfor.PermissionKey;
                _permissionKeys.Add(permission);
                permission = permission.Substring(7);               
                _permissions.Add((PermissionType)Enum.Parse(typeof(PermissionType), permission));
            }
        }
       
        /// <summary>
        /// Returns true at once when Client is false, whatever is asked. Otherwise every requested
        /// permission must be in the loaded list, so asking for two where only one was loaded
        /// returns false. An empty argument list returns true, and any non-empty request fails
        /// before LoadPermissions has run.
        /// </summary>
        public bool IsHasPermission(params PermissionType[] permissions)
        {
            if (!_client)
                return true;

            foreach (PermissionType permission in permissions)
            {
                if (!_permissions.Contains(permission))
                    return false;
            }

            return true;
        }
    }
}
