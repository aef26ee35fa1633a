namespace Veltario.NVR.Common.Types
{
    public class Constants
    {
        /// <summary>
        /// The fisheye modes a video tile is set to (SetFisheyeMode): the original picture, the
        /// dewarped 180/360/90 degree views, angle selection, and the camera's mount (desktop,
        /// ceiling, wall) that the view modes are computed for.
        /// </summary>
        public enum FisheyeType
        {
            Ori = 0,
            WhiteBox180 = 1,
            WhiteBox360 = 2,
            WhiteBox90 = 3,
            AngleSelectionDefault = 4,
            AngleSelection = 5,
            Desktop = 6,
            Ceilling = 7,
            Wall = 8
        }
    }

    /// <summary>
    /// The week-number property that WeeknumberPropertyEventArgs reports as changed.
    /// </summary>
    public enum mcWeeknumberProperty
    {
        BorderColor
    }
}
