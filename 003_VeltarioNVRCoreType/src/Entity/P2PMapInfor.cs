/*
 * Stores a type string with a key and value pair, all starting null and set freely.
 */
using System;

namespace Veltario.NVR.CoreType.Entity 
{
	//! The P2PMapInfor class is used to store p2p camera id and ip mapping information.
	public class P2PMapInfor
	{
		/// <summary>
		/// No rule here ties Key to Value or checks Type.
		/// </summary>
		private string _type;
		private string _key;
		private string _value;

		public string Type
		{
			set
			{
				_type = value;
			}
			get
			{
				return _type;
			}
		}

		public string Key
		{
			set
			{
				_key = value;
			}
			get
			{
				return _key;
			}
		}

		public string Value
		{
			set
			{
				_value = value;
			}
			get
			{
				return _value;
			}
		}
	}
}
