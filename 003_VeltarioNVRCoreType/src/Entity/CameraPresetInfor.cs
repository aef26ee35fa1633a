/*
 * Pairs a preset index with its name; the index starts at 0 and the name as an empty string.
 */
using System;

namespace Veltario.NVR.CoreType.Entity
{
	//! The PresetInfor class represents the information of preset for the selected preset
	public class CameraPresetInfor
	{
		private int _index;
		private string _presetName = string.Empty;

		//! The Index for PTZ Camera Preset
		public int Index
		{
			get
			{
				return _index;
			}
			set
			{
				_index = value;
			}
		}

		//! The Name of PTZ Camera Preset
		public string PresetName
		{
			get
			{
				return _presetName;
			}
			set
			{
				_presetName = value;
			}
		}
	}
}
