/*
 * Bundles the payloads a message may carry: an object name plus separate slots for a generic
 * entity, login details, recorder servers, cameras, a PTZ action, record dates and a camera's
 * record list. Every slot starts null. Nothing here ensures that only one slot is filled or that
 * ObjectName matches the filled slot, so sender and receiver must agree on which to read.
 */
namespace Veltario.NVR.CoreType.Entity
{
    public class MessageAgentInfor
    {
        private string objectName;

        public string ObjectName
        {
            get { return objectName; }
            set { objectName = value; }
        }
        /// <summary>
        /// Typed as the common base, so any derived entity, such as CamerasInfor, CameraPTZInfor or
        /// CameraRecordInfor, can travel here as well as in its own slot.
        /// </summary>
        private BaseEntity baseEntity;

        public BaseEntity BaseEntity
        {
            get { return baseEntity; }
            set { baseEntity = value; }
        }
        private LoginInfor loginInfor;

        public LoginInfor LoginInfor
        {
            get { return loginInfor; }
            set { loginInfor = value; }
        }
        private NVRServersInfor nvrServersInfor;

        public NVRServersInfor NVRServersInfor
        {
            get { return nvrServersInfor; }
            set { nvrServersInfor = value; }
        }
        private CamerasInfor camerasInfor;

        public CamerasInfor CamerasInfor
        {
            get { return camerasInfor; }
            set { camerasInfor = value; }
        }
        private CameraPTZInfor cameraPTZInfor;

        public CameraPTZInfor CameraPTZInfor
        {
            get { return cameraPTZInfor; }
            set { cameraPTZInfor = value; }
        }
        private RecordDateInfor recordDateInfor;

        public RecordDateInfor RecordDateInfor
        {
            get { return recordDateInfor; }
            set { recordDateInfor = value; }
        }
        private CameraRecordInfor cameraRecordInfor;

        public CameraRecordInfor CameraRecordInfor
        {
            get { return cameraRecordInfor; }
            set { cameraRecordInfor = value; }
        }
    }
}
