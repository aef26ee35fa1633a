namespace Veltario.NVR.CommonLibrary.Event
{
    public delegate void EventHandlerOfInt(object sender, int e);
    public delegate void EventHandlerOfBoolean(object sender, bool e);
    public delegate void HookEventEventHandler(object sender, HookEventArgs e);
}
