/*
 * Holds the choices for a log view query: three bool switches, each paired with a string
 * selection, plus a module, a camera and an account. It also holds the datBegin and datEnd
 * strings, begin and end hour and minute strings, and two more bool switches. Every value is kept
 * as given, with no parsing or checks.
 */
namespace Veltario.NVR.CoreType.Entity 
{
	public class ViewLogQuery
	{
		private bool _ckbSys;
		private bool _ckbEve;
		private bool _ckbOpr;
		private string _cbbSys;
		private string _cbbEve;
		private string _cbbOpr;
		private string _cbbModule;
		/// <summary>
		/// Holds a reference to a CameraInfor, not a copy, so later edits to that camera show
		/// through here.
		/// </summary>
		private CameraInfor _cbbCamera;
		private string _cbbAccount;
		/// <summary>
		/// The date, hour and minute values stay as strings; nothing here checks or combines them.
		/// </summary>
		private string _datBegin;
		private string _datEnd;
		private string _cbbBeginHour;
		private string _cbbBeginMin;
		private string _cbbEndHour;
		private string _cbbEndMin;
		/// <summary>
		/// rdbDate and rdbTime are independent bools; nothing here keeps them mutually exclusive.
		/// </summary>
		private bool _rdbDate;
		private bool _rdbTime;

		public bool ckbSys
		{
			get => _ckbSys;
			set => _ckbSys = value;
		}

		public bool ckbEve
		{
			get => _ckbEve;
			set => _ckbEve = value;
		}

		public bool ckbOpr
		{
			get => _ckbOpr;
			set => _ckbOpr = value;
		}

		public string cbbSys
		{
			get => _cbbSys;
			set => _cbbSys = value;
		}

		public string cbbEve
		{
			get => _cbbEve;
			set => _cbbEve = value;
		}

		public string cbbOpr
		{
			get => _cbbOpr;
			set => _cbbOpr = value;
		}

		public string cbbModule
		{
			get => _cbbModule;
			set => _cbbModule = value;
		}

		public CameraInfor cbbCamera
		{
			get => _cbbCamera;
			set => _cbbCamera = value;
		}

		public string cbbAccount
		{
			get => _cbbAccount;
			set => _cbbAccount = value;
		}

		public string datBegin
		{
			get => _datBegin;
			set => _datBegin = value;
		}

		public string datEnd
		{
			get => _datEnd;
			set => _datEnd = value;
		}

		public string cbbBeginHour
		{
			get => _cbbBeginHour;
			set => _cbbBeginHour = value;
		}

		public string cbbBeginMin
		{
			get => _cbbBeginMin;
			set => _cbbBeginMin = value;
		}

		public string cbbEndHour
		{
			get => _cbbEndHour;
			set => _cbbEndHour = value;
		}

		public string cbbEndMin
		{
			get => _cbbEndMin;
			set => _cbbEndMin = value;
		}

		public bool rdbDate
		{
			get => _rdbDate;
			set => _rdbDate = value;
		}

		public bool rdbTime
		{
			get => _rdbTime;
			set => _rdbTime = value;
		}
	}
}
