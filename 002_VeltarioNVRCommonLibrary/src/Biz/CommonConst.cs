namespace Veltario.NVR.CommonLibrary.Biz
{
    public class CommonConst
    {
        public const string KEYBOARD = "osk.exe";
    }
}
