using System.Linq;
using System.Windows.Forms;
using Veltario.NVR.CommonLibrary.Controls;
using Veltario.NVR.CommonLibrary.Enums;
using Xunit;

namespace Tests.CommonLibrary
{
    public class IPBoxTests
    {
        private static TextBox[] Parts(IPBox box)
        {
            return new[] { "txbValue0", "txbValue1", "txbValue2", "txbValue3" }.Select(name => Ui.Find<TextBox>(box, name)).ToArray();
        }

        [Fact]
        public void TypingFillsTheAddressAndMovesBetweenBoxes()
        {
            using (Form form = new Form())
            {
                IPBox box = new IPBox();
                form.Controls.Add(box);
                form.Show();
                TextBox[] parts = Parts(box);
                parts[0].Focus();

                Ui.Type(parts[0], "19x2");
                Assert.Equal("192", parts[0].Text);
                Assert.Same(parts[1], box.ActiveControl);
                Ui.Type(parts[1], "16.");
                Assert.Same(parts[2], box.ActiveControl);
                Ui.Type(parts[2], "1");
                Assert.Equal(string.Empty, box.Address);
                Ui.Type(parts[3], "10");
                Assert.Equal("192.16.1.10", box.Address);

                // Backspace in an empty box goes back to the one before.
                parts[3].Text = string.Empty;
                Ui.Type(parts[3], "\b");
                Assert.Same(parts[2], box.ActiveControl);
            }
        }

        [Fact]
        public void AddressAndMaskKeepTheirLimits()
        {
            IPBox ip = new IPBox();
            TextBox[] parts = Parts(ip);
            Ui.Type(parts[0], "0");
            Ui.Type(parts[1], "300");
            Ui.Type(parts[2], "2555");
            Ui.Type(parts[3], "00");
            Assert.Equal("1.1.255.0", ip.Address);
            ip.Address = "10.0.0.1";
            Assert.Equal("10.0.0.1", ip.Address);

            IPBox mask = new IPBox { BoxType = IPBoxType.MASK };
            mask.Address = "0.255.256.0";
            Assert.Equal("0.255.0.0", mask.Address);

            mask.Enable = false;
            Assert.False(Parts(mask)[2].Enabled);
            mask.ResetAddress();
            Assert.Equal(string.Empty, mask.Address);
        }
    }
}
