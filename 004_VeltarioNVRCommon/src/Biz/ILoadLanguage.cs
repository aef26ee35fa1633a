namespace Veltario.NVR.Common.Biz
{
    /// <summary>
    /// A form or control that sets its texts from the language file (I18N.Adapter).
    /// </summary>
    public interface ILoadLanguage
    {
        void LoadLanguage();
    }
}
