/*
 * Carries a pan-tilt-zoom request or state for one camera on one server, and can travel wherever a
 * BaseEntity is expected. It holds an integer action code, the PTZ enabled state, the patrol
 * state, a single preset by index and name, a preset list, a patrol definition and a PresetInfor.
 * Nothing here ties particular members to particular actions, so sender and receiver must agree on
 * which ones are filled.
 */
using System.Collections.Generic;
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.CoreType.Entity
{
    public class CameraPTZInfor : BaseEntity
    {
        private string serverId;

        public string ServerId
        {
            get { return serverId; }
            set { serverId = value; }
        }
        private int cameraId;

        public int CameraId
        {
            get { return cameraId; }
            set { cameraId = value; }
        }
        private int actionType;

        public int ActionType
        {
            get { return actionType; }
            set { actionType = value; }
        }
        private EnabledStateType ptzEnabledStateType;

        public EnabledStateType PtzEnabledStateType
        {
            get { return ptzEnabledStateType; }
            set { ptzEnabledStateType = value; }
        }
        private PatrolStateType patrolStatus;

        public PatrolStateType PatrolStatus
        {
            get { return patrolStatus; }
            set { patrolStatus = value; }
        }
        /// <summary>
        /// PresetIndex and PresetName describe one preset alongside PresetList and PresetInfor, and
        /// nothing here checks that these agree.
        /// </summary>
        private int presetIndex;

        public int PresetIndex
        {
            get { return presetIndex; }
            set { presetIndex = value; }
        }
        private string presetName;

        public string PresetName
        {
            get { return presetName; }
            set { presetName = value; }
        }
        /// <summary>
        /// Starts null, unlike the preset list in CameraPatrolInfor, which starts empty.
        /// </summary>
        private List<CameraPresetInfor> presetList;

        public List<CameraPresetInfor> PresetList
        {
            get { return presetList; }
            set { presetList = value; }
        }

        private CameraPatrolInfor cameraPatrolInfor;
        public CameraPatrolInfor CameraPatrolInfor
        {
            get { return cameraPatrolInfor; }
            set { cameraPatrolInfor = value; }
        }
        private PresetInfor presetInfor;

        public PresetInfor PresetInfor
        {
            get { return presetInfor; }
            set { presetInfor = value; }
        }
    }
}
