/*
 * Holds a reboot schedule: an on/off switch, which days, the hour, and the two flags ClientReboot
 * and WindowsReboot.
 */
namespace Veltario.NVR.CoreType.Entity
{
	public class RebootInfor
	{
		/// <summary>
		/// A new schedule is off and set for every day at hour 0, with both reboot flags false.
		/// </summary>
		private bool _enabled = false;
		private Enums.WeeklyType _dayType = Enums.WeeklyType.Everyday;
		private int _hour = 0;
		private bool _clientReboot = false;
		private bool _windowsReboot = false;

		public RebootInfor()
		{
		}

		public bool Enabled
		{
			set
			{
				_enabled = value;
			}
			get
			{
				return _enabled;
			}
		}

		public Enums.WeeklyType DayType
		{
			set
			{
				_dayType = value;
			}
			get
			{
				return _dayType;
			}
		}

		/// <summary>
		/// Hour is stored as given; no range is enforced here.
		/// </summary>
		public int Hour
		{
			set
			{
				_hour = value;
			}
			get
			{
				return _hour;
			}
		}

		public bool ClientReboot
		{
			set { _clientReboot = value; }
			get { return _clientReboot; }
		}
		public bool WindowsReboot
		{
			set { _windowsReboot = value; }
			get { return _windowsReboot; }
		}
	}
}
