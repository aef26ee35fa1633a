namespace Veltario.NVR.OptimusPrime.Base
{
    /// <summary>
    /// Marks the main console form that hosts the modules.
    /// </summary>
    public interface IMainConsoleBase
    {
    }
}
