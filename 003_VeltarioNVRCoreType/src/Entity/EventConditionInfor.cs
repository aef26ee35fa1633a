/*
 * Collects an event search: cameras, selected days, begin and end times kept as strings, a label
 * index and event types. Event types enter only through AddEventSearchType, which keeps both a
 * combined bitwise value and an ordered list.
 */
using System;
using System.Collections.Generic;

namespace Veltario.NVR.CoreType.Entity
{
	public class EventConditionInfor : SearchConditionInfor
	{
		private List<CameraInfor> _cameraInfors = new List<CameraInfor>();
		private List<DateTime>    _selectedDays = new List<DateTime>();
		private string _beginTime;
		private string _endTime;
		private uint _labelIndex;
		private List<Enums.EventSearchType> _eventTypes = new List<Enums.EventSearchType>();
		/// <summary>
		/// Starts at the enum's zero value, so with no types added the combined value is zero.
		/// </summary>
		private Enums.EventSearchType _eventType;

		public List<CameraInfor> CameraInfors
		{
			set
			{
				_cameraInfors = value;
			}
			get
			{
				return _cameraInfors;
			}
		}

		public List<DateTime> SelectedDays
		{
			set
			{
				_selectedDays = value;
			}
			get
			{
				return _selectedDays;
			}
		}

		public uint LabelIndex
		{
			set
			{
				_labelIndex = value;
			}
			get
			{
				return _labelIndex;
			}
		}

		public string BeginTime
		{
			set
			{
				_beginTime = value;
			}
			get
			{
				return _beginTime;
			}
		}

		public string EndTime
		{
			set
			{
				_endTime = value;
			}
			get
			{
				return _endTime;
			}
		}

		public Enums.EventSearchType EventSearchType
		{
			get
			{
				return _eventType;
			}
		}

		public List<Enums.EventSearchType> EventSearchTypes
		{
			get
			{
				return _eventTypes;
			}
		}

		/// <summary>
		/// Each call ORs the type into the combined value and appends it to the list. Adding A
		/// twice leaves the combined value at A while the list holds A, A. Edits made directly to
		/// the returned list do not change the combined value.
		/// </summary>
		public void AddEventSearchType(Enums.EventSearchType eventSearchType)
		{
			_eventType = _eventType | eventSearchType;
			_eventTypes.Add(eventSearchType);
		}
	}
}
