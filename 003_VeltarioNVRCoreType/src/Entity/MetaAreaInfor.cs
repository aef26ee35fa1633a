/*
 * Holds a rectangle twice: once as XOnBase, YOnBase, WidthOnBase and HeightOnBase against a base
 * size of BaseWidth by BaseHeight, and once as X, Y, Width and Height. It also holds background
 * and border colors and a stored hash value. Nothing here derives one set of values from the
 * other. Clone fills this object from a DIOAreaInfor by matching property names.
 */
using System;
using System.Reflection;

namespace Veltario.NVR.CoreType.Entity
{
	//! The MetaAreaInfor class is used to store meta area information.
	public class MetaAreaInfor
	{
		private float _xOnBase;
		private float _yOnBase;
		private float _widthOnBase;
		private float _heightOnBase;
		private float _x;
		private float _y;
		private float _width;
		private float _height;
		private int _baseWidth;
		private int _baseHeight;
		/// <summary>
		/// Both colors start at -1 rather than 0.
		/// </summary>
		private int _backgroundColor = -1;
		private int _borderColor = -1;
		/// <summary>
		/// This is a plain stored value, separate from object.GetHashCode, which this class does
		/// not override.
		/// </summary>
		private int _hashCode = 0;

		public float XOnBase
		{
			set
			{
				_xOnBase = value;
			}
			get
			{
				return _xOnBase;
			}
		}

		public float YOnBase
		{
			set
			{
				_yOnBase = value;
			}
			get
			{
				return _yOnBase;
			}
		}

		public float WidthOnBase
		{
			set
			{
				_widthOnBase = value;
			}
			get
			{
				return _widthOnBase;
			}
		}

		public float HeightOnBase
		{
			set
			{
				_heightOnBase = value;
			}
			get
			{
				return _heightOnBase;
			}
		}

		public float X
		{
			set
			{
				_x = value;
			}
			get
			{
				return _x;
			}
		}

		public float Y
		{
			set
			{
				_y = value;
			}
			get
			{
				return _y;
			}
		}

		public float Width
		{
			set
			{
				_width = value;
			}
			get
			{
				return _width;
			}
		}

		public float Height
		{
			set
			{
				_height = value;
			}
			get
			{
				return _height;
			}
		}

		public int BackgroundColor
		{
			set
			{
				_backgroundColor = value;
			}
			get
			{
				return _backgroundColor;
			}
		}

		public int BorderColor
		{
			set
			{
				_borderColor = value;
			}
			get
			{
				return _borderColor;
			}
		}

		public int HashCode
		{
			set
			{
				_hashCode = value;
			}
			get
			{
				return _hashCode;
			}
		}

		public int BaseWidth
		{
			set
			{
				_baseWidth = value;
			}
			get
			{
				return _baseWidth;
			}
		}

		public int BaseHeight
		{
			set
			{
				_baseHeight = value;
			}
			get
			{
				return _baseHeight;
			}
		}

		/// <summary>
		/// Reads each public property of the given object and writes it to the same-named property
		/// here; properties this type lacks are skipped. A null argument throws at the first line.
		/// </summary>
		public void Clone(DIOAreaInfor dioAreaInfor)
		{
			Type objType = dioAreaInfor.GetType();
			PropertyInfo[] propertyInfoArray = objType.GetProperties();

			foreach (PropertyInfo propertyInfo in propertyInfoArray)
			{
				string name = propertyInfo.Name;
				object value = propertyInfo.GetValue(dioAreaInfor, null);

				Type currentType = this.GetType();
				PropertyInfo currentPropertyInfo = currentType.GetProperty(name);
				if (currentPropertyInfo != null) currentPropertyInfo.SetValue(this, value, null);
			}
		}
	}
}
