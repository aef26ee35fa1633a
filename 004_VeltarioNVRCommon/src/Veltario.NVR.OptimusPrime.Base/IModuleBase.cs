namespace Veltario.NVR.OptimusPrime.Base
{
    /// <summary>
    /// Marks a module form that the main console opens and embeds.
    /// </summary>
    public interface IModuleBase
    {
    }
}
