using System.Drawing;
using System.Windows.Forms;
using Veltario.NVR.CommonLibrary.Controls;
using Xunit;

namespace Tests.CommonLibrary
{
    public class PictureButtonTests
    {
        private readonly Bitmap normal = new Bitmap(1, 1), hover = new Bitmap(1, 1), down = new Bitmap(1, 1), disabled = new Bitmap(1, 1);

        [Fact]
        public void ShowsTheImageOfEachMouseState()
        {
            PictureButton button = new PictureButton();
            button.InitializePictureButton(normal, hover, down, "Play");
            button.LoadDiabledImage(disabled);
            Assert.Same(normal, button.Image);
            Ui.Raise(button, "OnMouseEnter", System.EventArgs.Empty);
            Assert.Same(hover, button.Image);
            Ui.Raise(button, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.Same(down, button.Image);
            Ui.Raise(button, "OnMouseLeave", System.EventArgs.Empty);
            Assert.Same(normal, button.Image);
            button.Enabled = false;
            Assert.Same(disabled, button.Image);

            button.LoadBackGroundImage(normal, down, hover);
            button.Clicked = true;
            Assert.Same(down, button.Image);
            Assert.Same(down, button.BackgroundImage);
        }

        [Fact]
        public void AClickMarksOnlyThatButtonOfItsGroup()
        {
            Panel group = new Panel();
            PictureButton first = new PictureButton(), second = new PictureButton();
            group.Controls.Add(first);
            group.Controls.Add(second);
            first.InitializePictureButton(normal, hover, down);

            Ui.Click(first);
            Assert.True(first.Clicked);
            Ui.Click(second);
            Assert.True(second.Clicked);
            Assert.False(first.Clicked);
            Assert.Same(normal, first.Image);
        }
    }
}
