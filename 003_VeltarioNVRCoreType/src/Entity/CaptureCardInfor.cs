/*
 * Identifies a capture card by id and mode id. It is serializable, and ToString shows only the
 * card id, so controls list cards by number.
 */
using System;

namespace Veltario.NVR.CoreType.Entity
{
    [Serializable]
    public class CaptureCardInfor
    {
        private int _cardId;
        private int _modeId;

        public int CardId
        {
            get { return _cardId; }
            set { _cardId = value; }
        }

        public int ModeId
        {
            get { return _modeId; }
            set { _modeId = value; }
        }

        public override string ToString()
        {
            return _cardId.ToString();
        }
    }
}
