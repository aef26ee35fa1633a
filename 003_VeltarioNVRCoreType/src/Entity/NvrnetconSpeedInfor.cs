/*
 * Holds two recorder network names and a speed value as plain settable properties. Nothing relates
 * the two names to each other or fixes the speed's unit.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class NvrnetconSpeedInfor
    {
        private string nvrnetName1;

        public string NvrnetName1
        {
            get { return nvrnetName1; }
            set { nvrnetName1 = value; }
        }
        private string nvrnetName2;

        public string NvrnetName2
        {
            get { return nvrnetName2; }
            set { nvrnetName2 = value; }
        }

        private int nvrnetSpeed;

        public int NvrnetSpeed
        {
            get { return nvrnetSpeed; }
            set { nvrnetSpeed = value; }
        }
    }
}
