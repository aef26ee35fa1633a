/*
 * Describes an e-map node: a name, display name and picture name, child e-maps forming a tree, a
 * cid and a server id. It also holds a display color with a shining flag and count, and event
 * fields for type, occur time, camera name and sub type.
 */
using System;
using System.Collections.Generic;

using System.Drawing;

namespace Veltario.NVR.CoreType.Entity
{
	public class EmapInfor
	{
		private string name;
		private string displayName;
		private string picName;
		/// <summary>
		/// Starts empty, so each node begins as a leaf. Nodes nest by adding EmapInfor objects
		/// here, and nothing here checks for cycles.
		/// </summary>
		private List<EmapInfor> childEmapList = new List<EmapInfor>();
		private string cid;
		private string serverId;

		/// <summary>
		/// Color is a struct, so it starts as Color.Empty until set.
		/// </summary>
		private Color			   color;
		/// <summary>
		/// The shining flag starts true, while the count starts at 0.
		/// </summary>
		private bool			   shiningFlag = true;
		private int				   shingCount;

		private int _eventType;
		/// <summary>
		/// Defaults to DateTime.MinValue until an occur time is set.
		/// </summary>
		private DateTime _occurTime;
		private string _cameraName;
		private int _subType;

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				this.name = value;
			}
		}

		public string DisplayName
		{
			get
			{
				return displayName;
			}
			set
			{
				this.displayName = value;
			}
		}

		public string PicName
		{
			get
			{
				return picName;
			}
			set
			{
				this.picName = value;
			}
		}

		public List<EmapInfor> ChildEmapList
		{
			get
			{
				return childEmapList;
			}
			set
			{
				this.childEmapList = value;
			}
		}

		public string Cid
		{
			get
			{
				return cid;
			}
			set
			{
				this.cid = value;
			}
		}


		public string ServerId
		{
			get
			{
				return serverId;
			}
			set
			{
				this.serverId = value;
			}
		}

		public Color Color
		{
			get
			{
				return color;
			}
			set
			{
				this.color = value;
			}
		}

		public bool ShiningFlag
		{
			get
			{
				return shiningFlag;
			}
			set
			{
				this.shiningFlag = value;
			}
		}

		public int ShingCount
		{
			get
			{
				return shingCount;
			}
			set
			{
				this.shingCount = value;
			}
		}

		public int EventType
		{
			get
			{
				return _eventType;
			}
			set
			{
				_eventType = value;
			}
		}

		public DateTime OccurTime
		{
			get
			{
				return _occurTime;
			}
			set
			{
				_occurTime = value;
			}
		}

		public string CameraName
		{
			get
			{
				return _cameraName;
			}
			set
			{
				_cameraName = value;
			}
		}

		public int SubType
		{
			get
			{
				return _subType;
			}
			set
			{
				_subType = value;
			}
		}
	}
}
