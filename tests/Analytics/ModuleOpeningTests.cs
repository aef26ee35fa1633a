using System.Collections.Generic;
using System.Xml;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Controls;
using Veltario.NVR.Common.Forms;
using Xunit;

namespace Tests.Analytics
{
    /// <summary>The second module line: a host's module opens the modules that a command's module element names.</summary>
    [Collection("Environments")]
    public class ModuleOpeningTests
    {
        private static XmlElement Module(string id, string modal)
        {
            var document = new XmlDocument();
            document.LoadXml(string.Format("<Module ModuleID=\"{0}\" IsModal=\"{1}\"/>", id, modal));
            return document.DocumentElement;
        }

        [Fact]
        public void DirectOpenCreatesHandsOnAndShowsTheModuleAKeyNames()
        {
            var host = new ModuleBase();
            var called = new List<ModuleBase>();
            var children = new List<ModuleBase>();
            host.SetDirectOpenModuleCallback(module => called.Add(module));
            host.ChildModuleHandler = (current, child) => { Assert.Same(host, current); children.Add(child); };

            // The login window, modeless: shown at once and handed to the host as its child.
            ModuleBase login = host.DirectOpen(Module("1", "false"));
            Assert.IsType<NUILoginControl>(login);
            Assert.Equal(1, login.ModuleKey);
            Assert.True(login.Visible);
            Assert.Equal(false, login.Tag);
            login.Close();

            // The player is created and handed on, the host shows it itself.
            ModuleBase player = host.DirectOpen(Module("101", "false"));
            Assert.IsType<MediaPlayer>(player);
            Assert.False(player.Visible);

            // The login window, modal: shown as a dialog, not handed on as a child.
            bool wasModal = false;
            Ui.Answer<NUILoginControl>(dialog =>
            {
                wasModal = dialog.Modal;
                dialog.Close();
            });
            ModuleBase modal = host.DirectOpen(Module("1", "true"));
            Assert.True(modal.IsModal);
            Assert.True(wasModal);

            Assert.Equal(new[] { login, player, modal }, called);
            Assert.Equal(new[] { login, player }, children);
            Assert.IsType<SplashWindow>(host.DirectOpen(Module("104", "false")));
            Assert.Null(host.DirectOpen(Module("2", "false")));
            Assert.False(host.ModuleProgress);
        }
    }
}
