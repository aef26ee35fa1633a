namespace Veltario.NVR.CommonLibrary.Enums
{
    /// <summary>
    /// Names of the search players that host a video tile, compared with the host's type name.
    /// </summary>
    public enum SearchPlayType
    {
        SearchPlayer
    }
}
