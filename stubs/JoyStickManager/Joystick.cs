/*
 * Stand-in for JoyStickManager.dll, the client's module of a PTZ joystick, which the client loads by
 * reflection (Environments.DLL_JOYSTICK: FloatWindow.CreateJoystick, on a thread of its own) and which
 * can't be had here. No joystick is plugged in to this machine: Connected stays false, ConnectJoystick
 * finds none and Capture reads nothing, as the module does on a PC without one.
 */
namespace Veltario.NVR.Modules.JoyStickManager.Biz
{
    public class Joystick
    {
        public Joystick(int index, string owner)
        {
        }

        public bool Connected
        {
            get { return false; }
        }

        public void ConnectJoystick()
        {
        }

        public void Capture()
        {
        }
    }
}
