namespace Veltario.NVR.CommonLibrary.Enums
{
    /// <summary>
    /// Registry hive that RegistryUtil opens; the local machine is also written LocalMachine,
    /// Local_Machine and HKEY_LOCAL_MACHINE.
    /// </summary>
    public enum RegistryMainKeyType
    {
        CLASSES_ROOT,
        CURRENT_CONFIG,
        CURRENT_USER,
        LOCAL_MACHINE,
        USERS,
        LocalMachine = LOCAL_MACHINE,
        Local_Machine = LOCAL_MACHINE,
        HKEY_LOCAL_MACHINE = LOCAL_MACHINE
    }
}
