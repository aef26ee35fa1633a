using System.Windows.Forms;
using Xunit;

namespace Tests.AutoFocusTool
{
    public class LoginGuardTests
    {
        [Fact]
        public void IpBoxKeepsTheLastGoodAddressWhileTyping()
        {
            using (var form = new global::AutoFocusTool.AutoFocusTool())
            {
                var ip = (TextBox)form.Controls.Find("txbCameraIP", true)[0];
                ip.Text = "192.168.";
                ip.Text = "192.168.x";
                Assert.Equal("192.168.", ip.Text);
                ip.Text = "192.168.256";
                Assert.Equal("192.168.", ip.Text);
                ip.Text = "192..1";
                Assert.Equal("192.168.", ip.Text);
                ip.Text = "192.168.1.1.1";
                Assert.Equal("192.168.", ip.Text);
                ip.Text = "192.168.1.10";
                Assert.Equal("192.168.1.10", ip.Text);
            }
        }

        [Fact]
        public void PortUserAndPasswordBoxesDropCharactersTheyRefuse()
        {
            using (var t = new FocusToolDriver())
            {
                t.Type("tbCameraPort", "60a");
                t.Type("tbUserName", "ad:");
                t.Type("tbPassword", "pw*");
                Assert.Equal("60", t.Text("tbCameraPort"));
                Assert.Equal("ad", t.Text("tbUserName"));
                Assert.Equal("pw", t.Text("tbPassword"));
                Assert.Equal(new[] { "Forbidden character", "Forbidden character" }, t.Messages);
            }
        }
    }
}
