/*
 * Holds one note tied to a camera and an event: an id, the text, the event and note times, a
 * search type, a label id and a note type.
 */
using System;
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.CoreType.Entity
{
    public class NoteInfor
    {
        private int _noteId = 0;
        public int NoteId
        {
            get { return _noteId; }
            set { _noteId = value; }
        }

        /// <summary>
        /// Built eagerly, so a new note's CameraInfor is never null unless a caller assigns null.
        /// Each NoteInfor allocates its own CameraInfor.
        /// </summary>
        private CameraInfor _cameraInfor = new CameraInfor();

        private string _noteContent;
        public string NoteContent
        {
            get { return _noteContent; }
            set { _noteContent = value; }
        }

        /// <summary>
        /// Starts at DateTime.MinValue, as NoteTime does, until assigned.
        /// </summary>
        private DateTime _eventTime;
        public DateTime EventTime
        {
            get { return _eventTime; }
            set { _eventTime = value; }
        }

        private DateTime _noteTime;
        public DateTime NoteTime
        {
            get { return _noteTime; }
            set { _noteTime = value; }
        }

        private EventSearchType _searchType;
        public EventSearchType SearchType
        {
            get { return _searchType; }
            set { _searchType = value; }
        }

        /// <summary>
        /// Unsigned, unlike NoteId, so it cannot hold a negative value.
        /// </summary>
        private uint _labelId = 0;
        public uint LabelId
        {
            get { return _labelId; }
            set { _labelId = value; }
        }

        private int _noteType;
        public int NoteType
        {
            get
            { return _noteType; }
            set
            { _noteType = value; }
        }
        public CameraInfor CameraInfor
        {
            get { return _cameraInfor; }
            set { _cameraInfor = value; }
        }
    }
}
