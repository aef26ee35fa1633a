/*
 * Links one account group to its list of account permissions. Both start as new empty objects,
 * though the setters accept any value, including null.
 */
using System.Collections.Generic;

namespace Veltario.NVR.CoreType.PO
{
	public class LinkGroupPermissionInfor
	{
		private AccountGroupInfor _accountGroup = new AccountGroupInfor();
		private List<AccountPermissionInfor> _accountPermissions = new List<AccountPermissionInfor>();

		public AccountGroupInfor Group
		{
			set
			{
				_accountGroup = value;
			}

			get
			{
				return _accountGroup;
			}
		}

		public List<AccountPermissionInfor> Permissions
		{
			set
			{
				_accountPermissions = value;
			}

			get
			{
				return _accountPermissions;
			}
		}
	}
}
