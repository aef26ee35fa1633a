using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Tests.Environments;
using Veltario.NVR.Common.Forms;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CoreType.Enums;
using Xunit;

namespace Tests.Common
{
    public class ResourcesTests : IClassFixture<EnvironmentsHost>
    {
        private readonly EnvironmentsHost _host;

        public ResourcesTests(EnvironmentsHost host)
        {
            _host = host;
        }

        [Fact]
        public void ImagesInTheUsersImageFolderComeBeforeTheEmbeddedOnes()
        {
            using (MessageFrom box = new MessageFrom("", "", AlarmType.Error))       // Properties.Resources.error
            {
                PictureBox icon = null;
                foreach (Control control in box.Controls)
                    if (control is PictureBox) icon = (PictureBox)control;
                Assert.IsType<Bitmap>(icon.Image);
            }

            // <user configuration>\Images\Common\[folder\]<name>.<image type>, as a customer's build ships them
            string folder = Path.Combine(Path.Combine(Path.Combine(_host.Root, "User"), "Images"), "Common");
            Directory.CreateDirectory(Path.Combine(folder, "Alarm"));
            using (Bitmap own = new Bitmap(3, 2))
                own.Save(Path.Combine(folder, "error.png"), ImageFormat.Png);
            File.WriteAllText(Path.Combine(Path.Combine(folder, "Alarm"), "qmark.png"), "not an image");
            CustomerResourceManager manager = new CustomerResourceManager("Veltario.NVR.Common.Properties.Resources", typeof(MessageFrom).Assembly);

            Assert.Equal(new Size(3, 2), ((Bitmap)manager.GetObject("error", null)).Size);
            Assert.IsType<Bitmap>(manager.GetObject("qmark", null));                // damaged: the embedded one
            Assert.IsType<Bitmap>(manager.GetObject("dc_4", null));                 // none of that name
        }
    }
}
