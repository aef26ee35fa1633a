namespace Veltario.NVR.Common.Event
{
    public delegate void OutlineClickEventHandler(object sender, OutlineClickEventArgs e);
}
