using System;
using System.Collections.Generic;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CoreType.PO;
using Xunit;

namespace Tests.CoreType
{
    public class AccountInforTests
    {
        private static LinkGroupPermissionInfor Group(params string[] keys)
        {
            var group = new LinkGroupPermissionInfor { Permissions = new List<AccountPermissionInfor>() };
            foreach (string key in keys)
                group.Permissions.Add(new AccountPermissionInfor { PermissionKey = key });
            return group;
        }

        [Fact]
        public void PermissionsLoadedFromKeysGrantOnlyWhatTheyName()
        {
            var account = new AccountInfor();
            Assert.False(account.IsHasPermission(PermissionType.LIVEVIEW_VIEW_DIGITAL_ZOOM));

            account.LoadPermissions(Group("PERMIT_LIVEVIEW_VIEW_DIGITAL_ZOOM", "PERMIT_LIVEVIEW_VIEW_MAUNAL_RECORDING", "PERMIT_EXPORT_VIDEO"));

            Assert.True(account.IsHasPermission(PermissionType.LIVEVIEW_VIEW_DIGITAL_ZOOM, PermissionType.EXPORT_VIDEO));
            // The live view's recording item asks under its other name.
            Assert.True(account.IsHasPermission(PermissionType.Self_Defence));
            Assert.False(account.IsHasPermission(PermissionType.LIVEVIEW_VIEW_DIGITAL_ZOOM, PermissionType.SNAPSHOT));

            // Loading again replaces the set.
            account.LoadPermissions(Group("PERMIT_SNAPSHOT"));
            Assert.False(account.IsHasPermission(PermissionType.LIVEVIEW_VIEW_DIGITAL_ZOOM));
            Assert.True(account.IsHasPermission(PermissionType.SNAPSHOT));

            // A server-side (non-client) account is never refused.
            account.Client = false;
            Assert.True(account.IsHasPermission(PermissionType.DEVICE_NVR_STORAGE));

            Assert.Throws<ArgumentException>(() => new AccountInfor().LoadPermissions(Group("PERMIT_NO_SUCH_ITEM")));
        }
    }
}
