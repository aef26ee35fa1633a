using Veltario.NVR.Common.Biz;

namespace Veltario.NVR.Common.Utility
{
    public class ViewControlFactory
    {
        public static ViewControl CreateViewControlObject()
        {
            var vct = new ViewControl();

            vct.BeginInit();
            vct.Dock = System.Windows.Forms.DockStyle.Fill;
            vct.Margin = new System.Windows.Forms.Padding(0);
            vct.EndInit();
            // Its window from the start: the tile is called from worker threads before it is first shown.
            vct.CreateControl();

            return vct;
        }

        public static void DestroyViewControlObject(ViewControl vct)
        {
            vct.Dispose();
        }
    }
}
