/*
 * Kinds of view shown in a layout; Normal (0, also written NORMAL) is a plain camera view. Views
 * store the name and read it back with Enum.Parse.
 */
namespace Veltario.NVR.CoreType.Enums
{
    public enum ViewType
    {
        Normal = 0, NORMAL = Normal,
        Sequence = 1,
        Map = 2,
        Tour = 3,
        VideoWall = 4,
        ThirdPartWall = 5,
        List = 6,
        TreeWithList = 7,
        PNP = 8,
        System = 9,
        PanoramicEnvironment = 10,
        Player = 11
    }
}
