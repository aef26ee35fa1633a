using System;
using System.Drawing;
using System.Linq;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Forms;
using Veltario.NVR.MetaDraw.Controls;
using Veltario.NVR.CoreType.Entity;
using Xunit;
using Env = Veltario.NVR.Common.Biz.Environments;

namespace Tests.SplitScreen
{
    /// <summary>What the domain's data and messages do to the example client's running view.</summary>
    [Collection("SplitScreen")]
    public class DomainDataTests
    {
        private readonly SplitScreenHost _host;

        public DomainDataTests(SplitScreenHost host)
        {
            _host = host;
        }

        private ViewControl Cell(string camera)
        {
            return _host.Division.Vcts.First(v => v.Tag is CameraInfor && ((CameraInfor)v.Tag).CameraName == camera);
        }

        /// <summary>
        /// The domain's DIO area of Entrance, fetched at login, is drawn over its tile (its red border is on the screen) once
        /// the tile is focused, and the tile still gets the clicks on the window of its areas.
        /// </summary>
        [Fact]
        public void TheDomainsDioAreaIsShownOverItsCamera()
        {
            ViewControl entrance = Cell("Entrance");
            Ui.Raise(Cell("Reception"), "OnClick", EventArgs.Empty);
            Ui.Raise(entrance, "OnClick", EventArgs.Empty);
            Assert.Equal("Door", Env.GetCamera("NVR0001", 1).DioAreaList.Single().Note);
            Rectangle tile = entrance.RectangleToScreen(entrance.ClientRectangle);
            Ui.PumpUntil(() =>
            {
                using (Bitmap shot = Ui.Screen(tile))
                {
                    for (int x = 0; x < shot.Width; x++)
                        for (int y = 0; y < shot.Height; y++)
                            if (shot.GetPixel(x, y).ToArgb() == Color.Red.ToArgb()) return true;
                    return false;
                }
            });
            bool clicked = false;
            entrance.OnViewClick += (sender, e) => clicked = true;
            Ui.Raise(Ui.Field<MetaContainer>(Ui.Field<FloatMetaAreaForm>(entrance, "_floatDIOAreaForm"), "_ccDraw"), "OnClick", EventArgs.Empty);
            Assert.True(clicked);
        }

        /// <summary>
        /// The main console acts on the domain's message that an NVR went offline: the NVR is logged out, and
        /// its live tiles lose their streams, which the NVR closed; back online, it is logged in again.
        /// </summary>
        [Fact]
        public void AnNvrGoingOfflineLogsItOutAndBreaksItsTiles()
        {
            Assert.IsAssignableFrom<MainConsoleBase>(_host.Main);
            Tests.Login.LoginTests.WithDomainChanged(Tests.Login.LoginTests.Nvr0002Offline, () =>
            {
                Ui.PumpUntil(() => Env.GetLoginServer("NVR0002") == null && !Cell("Gate").IsConnectStream() && !Cell("Parking").IsConnectStream());
                Assert.True(Cell("Entrance").IsConnectStream());
            }, () => Env.GetLoginServer("NVR0002") != null);
        }
    }
}
