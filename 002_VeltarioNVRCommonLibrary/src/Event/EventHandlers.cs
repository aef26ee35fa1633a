namespace Veltario.NVR.CommonLibrary.Event
{
    public delegate void EventHandlerOfInt(object sender, int e);
    public delegate void EventHandlerOfBoolean(object sender, bool e);
    public delegate void EventHandlerOfString(object sender, string e);
    public delegate void EventHandlerOfObject(object sender, object e);
    public delegate void HookEventEventHandler(object sender, HookEventArgs e);
}
