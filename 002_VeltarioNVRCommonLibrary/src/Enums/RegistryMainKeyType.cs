namespace Veltario.NVR.CommonLibrary.Enums
{
    /// <summary>
    /// Registry hive that RegistryUtil opens
    /// </summary>
    public enum RegistryMainKeyType
    {
        CLASSES_ROOT,
        CURRENT_CONFIG,
        CURRENT_USER,
        LOCAL_MACHINE, LocalMachine = LOCAL_MACHINE, Local_Machine = LOCAL_MACHINE, HKEY_LOCAL_MACHINE = LOCAL_MACHINE,
        USERS
    }
}
