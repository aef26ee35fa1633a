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
    }
}
