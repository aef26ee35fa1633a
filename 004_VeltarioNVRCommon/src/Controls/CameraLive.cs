/*
 * Shows one camera's live video in a window of its own, set up from key=value command-line
 * arguments and linked over local TCP to a main console process. The constructor parses the
 * arguments into fields and into the shared Environments state. Load then calls InitProcessWindow,
 * which starts the socket listener thread, reads the account, popup and alarm files and logs in to
 * the servers named in SERVER. Load next borrows Environments.CasualViewControl into vc, builds
 * its context menu and plays the camera, either directly or in a tab when PLAYSOURCE is Emap.
 * Console messages reach CommonReceive on the UI thread, and popups update
 * Environments.CameraAlarmList and the on-screen event text, while a blink thread and
 * tbcPlay_DrawItem share _shiningList to colour tab titles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using AxViewControlLib;
using omnicomLib;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.Common.Forms;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CommonLibrary.Biz;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CommonLibrary.Controls;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.I18N;
using System.Net.Sockets;
using System.IO;
using System.Drawing.Drawing2D;
using Veltario.NVR.Common.Controls;
using System.Runtime.Serialization.Formatters.Binary;

namespace Veltario.NVR.Common.Controls
{
	public class CameraLive : ModuleBase, ILoadLanguage
	{
		#region variable

		/// <summary>
		/// Popup history read from the POPLISTINFORPATH file by File2PopupList and handed as-is to
		/// the alarm management dialog.
		/// </summary>
		private List<PopupInfor> _pooInforList = new List<PopupInfor>();
		private string[] _args;

		#region Instant Playback

		/// <summary>
		/// Borrowed from Environments.CasualViewControl in CameraLive_Load and stays null until
		/// then; SnapShot_Click and InstantPlayBack_Click use it without a null check.
		/// </summary>
		private ViewControl vc = null;
		/// <summary>
		/// Re-entrancy guard for vc_OnDShowCrash, so a second crash event that arrives while the
		/// alarm box is still open returns at once.
		/// </summary>
		private bool _showNoMen = false;
		/// <summary>
		/// Each instant playback item stores its unit in Name (UnitType SECOND or MINUTE) and its
		/// count in Tag; InstantPlayBack_Click and LoadData multiply the two to get a span in
		/// seconds.
		/// </summary>
		private ToolStripMenuItem tmiInstantPlayBackSecond5;
		private ToolStripMenuItem tmiInstantPlayBackSecond20;
		private ToolStripMenuItem tmiInstantPlayBackMinute1;
		private ToolStripMenuItem tmiInstantPlayBackMinute5;
		private ToolStripMenuItem tmiInstantPlayBackMinute15;
		private ToolStripMenuItem tmiInstantPlayBackMinute30;
		private ToolStripMenuItem tmiInstantPlayBackMinute40;

		#endregion Instant Playback

		/// <summary>
		/// Handed to EnhancedTrackBar in the constructor, with the no-frame colour first and the
		/// frame colour second.
		/// </summary>
		private Color FLAG_FRAME = Color.FromArgb(37, 120, 194);
		private Color FLAG_NO_FRAME = Color.FromArgb(55, 55, 55);

		/// <summary>
		/// Filled from the USERNAME and PASSWORD arguments and padded into byte arrays for every
		/// NVR login, both at start-up and on a loginnvr message.
		/// </summary>
		private string _userName = "";
		private string _password = "";
		/// <summary>
		/// SERVER argument: entries are separated by '|', each entry holds six '*' separated fields
		/// (id, ip, socket port, stream port, name, cameras), and cameras are separated by '@' as
		/// id#name. For example, id*ip*9000*9001*Lobby*1#Door@2#Gate gives one server with cameras
		/// 1 and 2.
		/// </summary>
		private string _LoginServers = "";
		/// <summary>
		/// Each of these three paths has every '|' in its argument value turned into a space when
		/// it is parsed.
		/// </summary>
		private string _popInforListPath = "";
		private string _acocuntPath = "";
		private string _cameraAlarmPath = "";
		private int _socketPort = 0;
		/// <summary>
		/// Assigned on the listener thread once the connection is made; FormClosing sends the close
		/// notice through it, then closes it and sets it back to null.
		/// </summary>
		private Socket _socket = null;
		/// <summary>
		/// Aspect-ratio flag that tmiScreenSize_Click flips on each click before passing it to
		/// vc.KeepAspectRatio.
		/// </summary>
		private bool _keeped = false;
		private System.Windows.Forms.Timer tmrDuration;
		/// <summary>
		/// Seconds from DURATIONSECOND; any non-zero value makes Load start tmrDuration, whose tick
		/// closes the window.
		/// </summary>
		private int _durationTime = 0;

		#region public variable

		/// <summary>
		/// Initial camera, from CAMERAID; play and the instant playback request both use it.
		/// </summary>
		public short cameraId;

		/// <summary>
		/// Initial server id, from SERVERID; it is also sent with request 27 in
		/// vc_getInstancePlaybackSecond.
		/// </summary>
		public string nvrID;

		#endregion public variable
		/// <summary>
		/// Set by File2PopupList to the first entry of the loaded list.
		/// </summary>
		private PopupInfor _alarmPopupInfor = null;
		/// <summary>
		/// The value "Emap" switches the window to tab mode in the constructor, in Load and in
		/// ProcessPopup; any other value plays a single camera.
		/// </summary>
		private string _playSource = "";

		private TabControl tbcPlay;
		/// <summary>
		/// Records the last tab index that tbcPlay_SelectedIndexChanged saw as selected.
		/// </summary>
		private int _tabIndex = -1;
		private string _emapCameraList = "";

		/// <summary>
		/// ShiningInfor entries, at most one per TabPage because AddShiningList replaces any
		/// existing one. The blink thread changes them only through BeginInvoke, so every read and
		/// write happens on the UI thread.
		/// </summary>
		private ArrayList _shiningList = new ArrayList();
		/// <summary>
		/// Created only in Emap mode; its loop never ends, so FormClosing stops it with Abort.
		/// </summary>
		private Thread _shiningThread = null;

		#endregion
		#region Constructors

		/// <summary>
		/// Builds the designer controls and the shared pools, then applies the arguments. Window
		/// placement and Emap mode are settled here, but the view itself is started later, in Load.
		/// </summary>
		public CameraLive(params string[] args)
		{

			InitializeComponent();
			FontUtil.InitFont(this);

			//Initialize Image Buffer Pool
			ReplayFileManager.SetPoolOwner(this);
			ReplayFileManager.InitializeDownControlPool();

			_args = args;
			EnhancedTrackBar.InitializeFlagsColors(new Color[] { FLAG_NO_FRAME, FLAG_FRAME });
			Environments.InitialViewControlPool(0, 0, 2);
			Environments.MainForm = this;
			var bFullScreen = false;
			var screenIndex = 0;

			// Only arguments that contain '=' are read, and each is split at its first '=' so a
			// value may itself contain '='. The key is upper-cased and the value keeps its case;
			// unknown keys are ignored. For example, "cameraid=3" sets cameraId to 3.
			if (args != null)
			{
				foreach (var arg in args)
				{
					if (arg.Contains("="))
					{
						var sp = arg.Split(new[] { '=' }, 2);

						var sLeft = sp[0].ToUpper();
						var sRight = sp[1];

						// The password value is masked in the log line; every other value is
						// written as given.
						Outputer.WriteLine("[Alex.Ward@FloatWindow]", "{0} {1}", sLeft, sLeft == "PASSWORD" ? "******" : sRight);
						switch (sLeft)
						{
							case "USERNAME":
								_userName = sRight;
								// Updates a LoginAccount only if one already exists;
								// File2LoginAccountInfor later replaces LoginAccount whenever the
								// account file is present.
								if (Environments.LoginAccount != null)
								{
									Environments.LoginAccount.UserName = _userName;
								}
								break;
							case "PASSWORD":
								_password = sRight;
								if (Environments.LoginAccount != null)
								{
									Environments.LoginAccount.Password = _password;
								}
								break;
							case "SERVER":
								_LoginServers = sRight;
								break;
							case "ACCESS":
								// Enum.Parse throws for a name that AccessServerType does not
								// define, and that exception escapes the constructor.
								Environments.AccessServerType = (AccessServerType)Enum.Parse(typeof(AccessServerType), sRight);
								break;
							case "PORT":
								_socketPort = Convert.ToInt32(sRight);
								break;
							case "DOMAINIP":
								{
									// DOMAINIP and COMMPORT may come in either order, so whichever
									// comes first creates LoginDomain.
									if (Environments.LoginDomain == null)
									{
										Environments.LoginDomain = new DomainInfor();
									}
									Environments.LoginDomain.DomainIp = sRight;
								}
								break;
							case "COMMPORT":
								if (Environments.LoginDomain == null)
								{
									Environments.LoginDomain = new DomainInfor();
								}
								var commPort = Convert.ToInt32(sRight);
								Environments.LoginDomain.CommPort = commPort;
								// A port of 9050 sets Connect2VMS to true and any other port sets
								// it to false, so the last COMMPORT argument decides the flag.
								if (commPort == 9050)
									Environments.Connect2VMS = true;
								else
									Environments.Connect2VMS = false;
								break;
							case "SERVERID":
								nvrID = sRight;
								break;

							case "CAMERAID":
								// Convert.ToInt16 throws for values outside -32768 to 32767 or for
								// text that is not a number.
								cameraId = Convert.ToInt16(sRight);
								break;

							case "CAMERANAME":
								// In Emap mode the constructor overwrites this title with the
								// localized live-view caption further down.
								this.Text = sRight;
								break;
							case "POPLISTINFORPATH":
								_popInforListPath = sRight;
								_popInforListPath = _popInforListPath.Replace("|", " ");
								break;
							case "ACCOUNTPATH":
								_acocuntPath = sRight;
								_acocuntPath = _acocuntPath.Replace("|", " ");
								break;
							case "ALARMLISTPATH":
								_cameraAlarmPath = sRight;
								_cameraAlarmPath = _cameraAlarmPath.Replace("|", " ");
								break;
							case "SERIESNAME":
								Environments.SeriesName = sRight;
								break;
							case "ISLOCKED":
								Environments.IsLocked = Convert.ToBoolean(sRight);
								break;
							case "DURATIONSECOND":
								_durationTime = Convert.ToInt32(sRight);
								break;
							case "FULLSCREEN":
								bFullScreen = Convert.ToBoolean(sRight);
								break;
							case "SCREENINDEX":
								screenIndex = Convert.ToInt32(sRight);
								break;
							case "PLAYSOURCE":
								_playSource = sRight;
								break;
							case "EMAPCAMERALIST":
								_emapCameraList = sRight;
								break;
							default:
								break;
						}
					}
				}
			}


			// A positive SCREENINDEX picks the monitor whose TrimScreenName equals the index text,
			// for example 2 matches a screen trimmed to "2". On the primary screen the form is
			// only shown; on any other it takes that screen's bounds and is maximized. With no
			// match the default centred position stays.
			if (screenIndex > 0)
			{
				var screens = Screen.AllScreens;
				foreach (Screen screen in screens)
				{
					if (Environments.TrimScreenName(screen) == screenIndex.ToString())
					{
						if (screen.Primary)
						{
							Show();
						}
						else
						{
							DesktopBounds = screen.Bounds;
							WindowState = FormWindowState.Maximized;
						}
						break;
					}
				}
			}

			// FULLSCREEN maximizes the window regardless of which screen was picked.
			if (bFullScreen)
			{
				WindowState = FormWindowState.Maximized;
			}

			// In Emap mode the tabs are owner-drawn so that tbcPlay_DrawItem can colour their
			// titles, and the blink thread starts; otherwise the tab strip is hidden and Load
			// docks vc straight onto the form.
			if (_playSource == "Emap")
			{
				tbcPlay.Visible = true;
				Text = Adapter.GetValue("LBL_POPUP_LIVEVIEW");
				tbcPlay.DrawMode = TabDrawMode.OwnerDrawFixed;
				_shiningThread = new Thread(() => Shining());
				_shiningThread.Start();
			}
			else
			{
				tbcPlay.Visible = false;
			}
		}
		#endregion

		public void LoadLanguage()
		{
		}

		private void SnapShot_Click(object sender, EventArgs e)
		{
			vc.SnapShot();
		}

		/// <summary>
		/// Needs the PB_A permission; without it alarm 1106 is shown and nothing plays. A dialog
		/// opens only when vc is in RECONNECT state and carries a CameraInfor. The span is Tag
		/// times 1 for SECOND items or times 60 otherwise, so the 15-minute item asks for 900
		/// seconds back from now; camera id -1 is sent as 0.
		/// </summary>
		private void InstantPlayBack_Click(object sender, EventArgs e)
		{
			if (!Environments.LoginAccount.IsHasPermission(PermissionType.PB_A))
			{
				AlarmBox.Show(1106,
					AlarmType.Critical);
				return;
			}
			if ((vc.CurrentConnectState == ConnectStateType.RECONNECT) && (vc.Tag != null))
			{
				var item = sender as ToolStripMenuItem;

				var factor = item.Name.Contains(UnitType.SECOND.ToString()) ? 1 : 60;
				var cameraInfor = (CameraInfor)vc.Tag;
				MediaPlayer playForm = new MediaPlayer();
				playForm.AsForm();
				DateTime time = DateTime.Now;
				playForm.InitializePlayFile(cameraInfor.Owner.ServerId,
					cameraInfor.CameraId == -1 ? 0 : cameraInfor.CameraId,
					time, Convert.ToInt32(item.Tag) * factor, PlayType.PB_M);
				// The player is modal, so this handler blocks until the user closes it, and the
				// player is disposed right after.
				playForm.ShowDialog(this);
				playForm.Dispose();
				playForm = null;
			}
		}

		private void itemAlarmManagement_Click(object sender, EventArgs e)
		{
			// Rebuilt when it is null, for example when the popup list file held a null list.
			if (_pooInforList == null)
				_pooInforList = new List<PopupInfor>();

			PopupForm1 pf = new PopupForm1(_pooInforList);

			DialogResult ret = pf.ShowDialog(this);
			pf.Dispose();
		}

		private void tmiScreenSize_Click(object sender, EventArgs e)
		{
			_keeped = !_keeped;
			this.vc.KeepAspectRatio(_keeped);
		}

		/// <summary>
		/// Runs once the form is created. It sets up the process link and servers first, then takes
		/// over the shared view control, builds the context menu and starts playback.
		/// </summary>
		private void CameraLive_Load(object sender, EventArgs e)
		{
			SizeChanged += new EventHandler(CameraLive_SizeChanged);
			LocationChanged += new EventHandler(CameraLive_LocationChanged);

			// The window stays on top for the SMR and NVR series and whenever ISLOCKED was true.
			if (Environments.SeriesName == "SMR" ||
				Environments.SeriesName == "NVR")
			{
				this.TopMost = true;
			}

			if (Environments.IsLocked)
			{
				this.TopMost = true;
			}

			// Runs before playback, so the account, alarm list and servers it loads are in place
			// when play looks up the server IP and the camera's alarm history. It also blocks this
			// thread for three seconds.
			InitProcessWindow();

			vc = Environments.CasualViewControl;
			vc.IsCameraLive = true;
			vc.IsInstantPlayBack = false;
			vc.IsVISearchOrEventSearch = false;
			vc.Dock = DockStyle.Fill;
			this.Controls.Add(vc);
			// Child index 0 puts vc in front of the hidden tbcPlay, which was added first by the
			// designer.
			this.Controls.SetChildIndex(vc, 0);
			vc.Focused = false;
			vc.Focused = true;
			vc.PlayType = PlayType.RT_R;
			// The crash handler is only hooked for SMR8000 and SMR6000, and FormClosing unhooks it
			// under the same condition.
			if (Environments.IsSMR8000 || Environments.IsSMR6000)
				vc.OnDShowCrash += new _DViewControlEvents_OnDShowCrashEventHandler(vc_OnDShowCrash);
			vc.getInstancePlaybackSecond += new System.EventHandler(this.vc_getInstancePlaybackSecond);
			// The menu is cleared before the items below are built and appended.
			vc.ClearMenuItem();

			vc.tmiInstantPlayBack = new System.Windows.Forms.ToolStripMenuItem();

			vc.tmiInstantPlayBack.Text = Adapter.GetValue("GF_CONTROL_INSTANT_PLAY");

			tmiInstantPlayBackSecond5 = new System.Windows.Forms.ToolStripMenuItem();
			tmiInstantPlayBackSecond5.Name = UnitType.SECOND.ToString();
			tmiInstantPlayBackSecond5.Text = "5 " + Adapter.GetValue("GF_UNITS_SECOND");
			tmiInstantPlayBackSecond5.Tag = 5;
			tmiInstantPlayBackSecond5.Enabled = true;
			// The 5-second item starts hidden, so only six spans show, from 20 seconds up;
			// LoadData still toggles its Enabled flag.
			tmiInstantPlayBackSecond5.Visible = false;
			tmiInstantPlayBackSecond5.Click += new System.EventHandler(this.InstantPlayBack_Click);

			tmiInstantPlayBackSecond20 = new System.Windows.Forms.ToolStripMenuItem();
			tmiInstantPlayBackSecond20.Name = UnitType.SECOND.ToString();
			tmiInstantPlayBackSecond20.Text = "20 " + Adapter.GetValue("GF_UNITS_SECOND");
			tmiInstantPlayBackSecond20.Tag = 20;
			tmiInstantPlayBackSecond20.Enabled = true;
			tmiInstantPlayBackSecond20.Click += new System.EventHandler(this.InstantPlayBack_Click);

			tmiInstantPlayBackMinute1 = new System.Windows.Forms.ToolStripMenuItem();
			tmiInstantPlayBackMinute1.Name = UnitType.MINUTE.ToString();
			tmiInstantPlayBackMinute1.Text = "1 " + Adapter.GetValue("GF_UNITS_MINUTE");
			tmiInstantPlayBackMinute1.Tag = 1;
			tmiInstantPlayBackMinute1.Enabled = true;
			tmiInstantPlayBackMinute1.Click += new System.EventHandler(this.InstantPlayBack_Click);

			tmiInstantPlayBackMinute5 = new System.Windows.Forms.ToolStripMenuItem();
			tmiInstantPlayBackMinute5.Name = UnitType.MINUTE.ToString();
			tmiInstantPlayBackMinute5.Text = "5 " + Adapter.GetValue("GF_UNITS_MINUTE");
			tmiInstantPlayBackMinute5.Tag = 5;
			tmiInstantPlayBackMinute5.Enabled = true;
			tmiInstantPlayBackMinute5.Click += new System.EventHandler(this.InstantPlayBack_Click);

			tmiInstantPlayBackMinute15 = new System.Windows.Forms.ToolStripMenuItem();
			tmiInstantPlayBackMinute15.Name = UnitType.MINUTE.ToString();
			tmiInstantPlayBackMinute15.Text = "15 " + Adapter.GetValue("GF_UNITS_MINUTE");
			tmiInstantPlayBackMinute15.Tag = 15;
			tmiInstantPlayBackMinute15.Enabled = true;
			tmiInstantPlayBackMinute15.Click += new System.EventHandler(this.InstantPlayBack_Click);

			tmiInstantPlayBackMinute30 = new System.Windows.Forms.ToolStripMenuItem();
			tmiInstantPlayBackMinute30.Name = UnitType.MINUTE.ToString();
			tmiInstantPlayBackMinute30.Text = "30 " + Adapter.GetValue("GF_UNITS_MINUTE");
			tmiInstantPlayBackMinute30.Tag = 30;
			tmiInstantPlayBackMinute30.Enabled = true;
			tmiInstantPlayBackMinute30.Click += new System.EventHandler(this.InstantPlayBack_Click);

			// This item shows and carries 45 minutes, so InstantPlayBack_Click requests 45 * 60 =
			// 2700 seconds.
			tmiInstantPlayBackMinute40 = new System.Windows.Forms.ToolStripMenuItem();
			tmiInstantPlayBackMinute40.Name = UnitType.MINUTE.ToString();
			tmiInstantPlayBackMinute40.Text = "45 " + Adapter.GetValue("GF_UNITS_MINUTE");
			tmiInstantPlayBackMinute40.Tag = 45;
			tmiInstantPlayBackMinute40.Enabled = true;
			tmiInstantPlayBackMinute40.Click += new System.EventHandler(this.InstantPlayBack_Click);

			// The order added here is the order LoadData walks when it enables spans.
			vc.tmiInstantPlayBack.DropDownItems.Add(tmiInstantPlayBackSecond5);
			vc.tmiInstantPlayBack.DropDownItems.Add(tmiInstantPlayBackSecond20);
			vc.tmiInstantPlayBack.DropDownItems.Add(tmiInstantPlayBackMinute1);
			vc.tmiInstantPlayBack.DropDownItems.Add(tmiInstantPlayBackMinute5);
			vc.tmiInstantPlayBack.DropDownItems.Add(tmiInstantPlayBackMinute15);
			vc.tmiInstantPlayBack.DropDownItems.Add(tmiInstantPlayBackMinute30);
			vc.tmiInstantPlayBack.DropDownItems.Add(tmiInstantPlayBackMinute40);
			vc._cms.Items.Add(vc.tmiInstantPlayBack);

			vc.itemSnapShot = new System.Windows.Forms.ToolStripMenuItem();
			vc.itemSnapShot.Name = "SnapShot";
			vc.itemSnapShot.Text = Adapter.GetValue("GF_CONTROL_SNAPSHOT");
			vc.itemSnapShot.Click += new System.EventHandler(this.SnapShot_Click);
			vc._cms.Items.Add(vc.itemSnapShot);

			vc.itemAlarmManagement = new System.Windows.Forms.ToolStripMenuItem();
			vc.itemAlarmManagement.Name = "Alarm Management";
			vc.itemAlarmManagement.Text = Adapter.GetValue("LI_CONTROL_ALARM_MANAGEMENT");
			vc.itemAlarmManagement.Click += new System.EventHandler(this.itemAlarmManagement_Click);
			vc._cms.Items.Add(vc.itemAlarmManagement);

			vc.tmiScreenSize = new System.Windows.Forms.ToolStripMenuItem();
			vc.tmiScreenSize.Name = "AspectRatio";
			vc.tmiScreenSize.Text = Adapter.GetValue("LI_TSP_FIT_SIZE");
			vc.tmiScreenSize.Click += new System.EventHandler(this.tmiScreenSize_Click);
			vc._cms.Items.Add(vc.tmiScreenSize);

			// Emap mode starts the camera in the first tab; the other mode plays it directly in
			// the docked vc.
			if (_playSource == "Emap")
			{
				PlayCameraInTabControl(nvrID, cameraId);
			}
			else
			{
				play(cameraId, nvrID);
			}

			if (_durationTime != 0)
			{
				// Seconds are turned into milliseconds, for example 30 becomes 30000, and the
				// first tick closes the form.
				tmrDuration.Interval = _durationTime * 1000;
				TimerUtil.Start(tmrDuration);
			}
		}

		/// <summary>
		/// Both moving and resizing the form call vc.LocationFloatForm, and the null check covers
		/// events that fire before Load assigns vc.
		/// </summary>
		private void CameraLive_LocationChanged(object sender, EventArgs e)
		{
			if (vc != null)
			{
				vc.LocationFloatForm();
			}
		}

		private void CameraLive_SizeChanged(object sender, EventArgs e)
		{
			if (vc != null)
			{
				vc.LocationFloatForm();
			}
		}

		/// <summary>
		/// Asks, through a static SendRequest found by reflection in the DLL_IRONHIDE assembly, for
		/// request 27 with nvrID and cameraId. The reply comes back through LoadData with did 27.
		/// </summary>
		private void vc_getInstancePlaybackSecond(object sender, EventArgs e)
		{
			string dllIronHide = Environments.DLL_IRONHIDE;
			string ClassName = "Veltario.NVR.IronHide.Dispatcher";
			string methodName = "SendRequest";
			Type[] paramsType = new Type[] { typeof(Veltario.NVR.OptimusPrime.Base.BizFormBase), typeof(Int32), typeof(string), typeof(bool), typeof(Object[]) };

			ReflectionUtil.InvokeStaticMethod(dllIronHide, ClassName, methodName, paramsType, new Object[] { this, 27, nvrID, false, new Object[] { cameraId } });
		}

		/// <summary>
		/// Sets Environments.NoMem, shows alarm 2301 and closes this window; the flag drops only
		/// after the alarm box returns.
		/// </summary>
		private void vc_OnDShowCrash(object sender, _DViewControlEvents_OnDShowCrashEvent e)
		{
			if (_showNoMen)
				return;
			_showNoMen = true;
			Environments.NoMem = true;
			AlarmBox.Show(2301);

			_showNoMen = false;
			this.Close();
		}


		/// <summary>
		/// Starts live preview of the camera on the server IP found for nvrID. The alarm key is the
		/// server id followed by the camera number, for example "S1" and 5 give "S15". If history
		/// exists, its last entry, which is the newest since ProcessPopup appends, sets the
		/// on-screen event text.
		/// </summary>
		private void play(short cameraId, string nvrID)
		{
			string serverIp = Environments.GetServerIp(nvrID);
			vc.InitializeLiveViewForPreview(serverIp, Convert.ToInt32(cameraId), true, nvrID);
			if (Environments.CameraAlarmList.ContainsKey(nvrID + cameraId))
			{
				List<PopupInfor> poolist = Environments.CameraAlarmList[nvrID + cameraId];
				if (poolist != null && poolist.Count > 0)
				{
					PopupInfor info = poolist[poolist.Count - 1];

					ShowEventStr(nvrID, cameraId, TypeLanguage(info.EventType, info.SubType));
				}
			}
		}

		/// <summary>
		/// Uses three separate try blocks so that a failure in one step, such as the socket send,
		/// does not skip unhooking the menus or stopping the blink thread.
		/// </summary>
		private void CameraLive_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				if (_socket != null)
				{
					string message = "CloseCameraLiveForm=" + Process.GetCurrentProcess().Id;
					// Tells the console this process is going away by sending "CloseForm=" and the
					// process id before the socket is closed.
					SendMessageToMainConsole(_socket, "CloseForm=" + Process.GetCurrentProcess().Id);
					_socket.Close();
					_socket = null;
				}
			}
			catch (Exception ex)
			{
				Outputer.WriteLine("[Alex.Ward@FloatWindow]", ex);
			}

			try
			{
				// Removes every handler that Load added, under the same conditions, and disposes
				// the menu items this form created.
				TimerUtil.Stop(tmrDuration);
				tmrDuration.Dispose();

				if (Environments.IsSMR8000 || Environments.IsSMR6000)
					vc.OnDShowCrash -= new _DViewControlEvents_OnDShowCrashEventHandler(vc_OnDShowCrash);
				vc.getInstancePlaybackSecond -= new System.EventHandler(this.vc_getInstancePlaybackSecond);

				tmiInstantPlayBackSecond5.Click -= new System.EventHandler(this.InstantPlayBack_Click);
				tmiInstantPlayBackSecond20.Click -= new System.EventHandler(this.InstantPlayBack_Click);
				tmiInstantPlayBackMinute1.Click -= new System.EventHandler(this.InstantPlayBack_Click);
				tmiInstantPlayBackMinute5.Click -= new System.EventHandler(this.InstantPlayBack_Click);
				tmiInstantPlayBackMinute15.Click -= new System.EventHandler(this.InstantPlayBack_Click);
				tmiInstantPlayBackMinute30.Click -= new System.EventHandler(this.InstantPlayBack_Click);
				tmiInstantPlayBackMinute40.Click -= new System.EventHandler(this.InstantPlayBack_Click);
				vc.itemSnapShot.Click -= new System.EventHandler(this.SnapShot_Click);
				vc.itemAlarmManagement.Click -= new System.EventHandler(this.itemAlarmManagement_Click);
				vc.tmiScreenSize.Click -= new System.EventHandler(this.tmiScreenSize_Click);


				tmiInstantPlayBackSecond5.Dispose();
				tmiInstantPlayBackSecond20.Dispose();
				tmiInstantPlayBackMinute1.Dispose();
				tmiInstantPlayBackMinute5.Dispose();
				tmiInstantPlayBackMinute15.Dispose();
				tmiInstantPlayBackMinute30.Dispose();
				tmiInstantPlayBackMinute40.Dispose();
				tmiInstantPlayBackSecond5 = null;
				tmiInstantPlayBackSecond20 = null;
				tmiInstantPlayBackMinute1 = null;
				tmiInstantPlayBackMinute5 = null;
				tmiInstantPlayBackMinute15 = null;
				tmiInstantPlayBackMinute30 = null;
				tmiInstantPlayBackMinute40 = null;


				vc.ClearMenuItem();
				vc.IsCameraLive = false;
				vc.Focused = false;
				// ClosedForLiveview makes the player teardown run once even if vc was already
				// closed elsewhere.
				if (!vc.ClosedForLiveview)
				{
					vc.UnInitPlayer();
					vc.Refresh();
					vc.Close();
					vc.CloseFloatForm();
					vc.ClosedForLiveview = true;
				}
				// Clears IsUsed and detaches vc from this form's controls.
				vc.IsUsed = false;
				this.Controls.Remove(vc);
			}
			catch (Exception ex)
			{
				Outputer.WriteLog("[Alex.Ward-Emap] ", ex);
			}

			try
			{
				// Abort is the only way out of the endless Shining loop; any exception is ignored
				// and the reference is cleared in finally.
				if (_shiningThread != null)
				{
					_shiningThread.Abort();
				}
			}
			catch
			{

			}
			finally
			{
				_shiningThread = null;
			}
		}

		private void closeBtn_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void button1_Click(object sender, EventArgs e)
		{
		}


		/// <summary>
		/// did 27 carries the recorded seconds available. Each span is enabled only if it fits, so
		/// with 100 seconds the 5 s, 20 s and 1 min (60 s) items are enabled and 5 min (300 s) and
		/// longer are not. The parent item is enabled if at least one span fits. did 11160 stores a
		/// popup without showing it.
		/// </summary>
		public override void LoadData(int did, object data)
		{
			switch (did)
			{
				case 27:
					int lastDate = Convert.ToInt32(data);

					bool isHasUnit = false;

					if (vc.tmiInstantPlayBack != null)
					{
						foreach (ToolStripMenuItem menuItem in vc.tmiInstantPlayBack.DropDownItems)
						{
							var factor = menuItem.Name.Contains(UnitType.SECOND.ToString()) ? 1 : 60;
							var time = factor * Convert.ToInt32(menuItem.Tag);

							if (time <= lastDate)
							{
								menuItem.Enabled = true;
								isHasUnit = true;
							}
							else
							{
								menuItem.Enabled = false;
							}
						}
						vc.tmiInstantPlayBack.Enabled = isHasUnit;
					}

					break;
				case 11160:
					ProcessPopup(data, true);
					break;
			}
		}

		/// <summary>
		/// Keeps at most six popups per server+camera key: once a list holds six, the oldest entry
		/// is removed before the new one is appended. When message is false, which is the case for
		/// console-delivered popups, Emap mode also brings the camera's tab forward and the event
		/// text is shown.
		/// </summary>
		private void ProcessPopup(object data, bool message)
		{
			if (data is PopupInfor)
			{
				PopupInfor info = (PopupInfor)data;
				Outputer.WriteLog("[Sam.Lee]@CameraLive Event:SubType", info.EventType + ":" + info.SubType);
				if (Environments.CameraAlarmList.ContainsKey(info.ServerId + info.CameraId))
				{
					if (Environments.CameraAlarmList[info.ServerId + info.CameraId].Count >= 6)
					{
						Environments.CameraAlarmList[info.ServerId + info.CameraId].RemoveAt(0);
					}
					Environments.CameraAlarmList[info.ServerId + info.CameraId].Add(info);
				}
				else
				{
					List<PopupInfor> poolist = new List<PopupInfor>();
					poolist.Add(info);
					Environments.CameraAlarmList.Add(info.ServerId + info.CameraId, poolist);
				}
				if (!message)
				{
					if (_playSource == "Emap")
					{
						string cameraListPara = info.ServerId + "," + info.CameraId;
						Outputer.WriteLine("[Alex.Ward@FloatWindow]", "Popup Emap {0}", cameraListPara);
						PlayCameraInTabControl(info.ServerId, info.CameraId);
					}
					ShowEventStr(info.ServerId, info.CameraId, TypeLanguage(info.EventType, info.SubType));
				}
			}
		}

		/// <summary>
		/// When vc carries a CameraInfor, the text shows only if that camera's server and id match;
		/// when vc has no CameraInfor, the text is always shown.
		/// </summary>
		private void ShowEventStr(string serverId, int cameraId, string eventStr)
		{
			if (vc != null)
			{
				if (vc.Tag != null && vc.Tag is CameraInfor)
				{
					CameraInfor info = vc.Tag as CameraInfor;
					if (info.Owner.ServerId == serverId && info.CameraId == cameraId)
					{
						vc.ShowEventOSDInfor(eventStr);
					}
				}
				else
				{
					vc.ShowEventOSDInfor(eventStr);
				}
			}
		}

		/// <summary>
		/// An existing tab for the camera blinks red unless it is already selected. A new tab is
		/// created only if the camera is known. Once four tabs exist, the oldest one (index 0) and
		/// its blink entry are dropped first, so the control never holds more than four. The first
		/// tab is selected and played at once; later tabs blink until the user picks them.
		/// </summary>
		private void PlayCameraInTabControl(string serverId, int cameraId)
		{
			bool isIn = false;

			foreach (TabPage page in tbcPlay.TabPages)
			{
				var camera = page.Tag as CameraInfor;
				if (camera != null)
				{
					if (camera.Owner.ServerId == serverId && camera.CameraId == cameraId)
					{
						if (page != tbcPlay.SelectedTab)
						{
							AddShiningList(page, Color.Red, true);
						}
						isIn = true;
						break;
					}
				}
			}

			if (!isIn)
			{
				if (tbcPlay.TabPages.Count <= 4)
				{
					var cameraInfor = Environments.GetCamera(serverId, cameraId);
					Outputer.WriteLine("[Alex.Ward@FloatWindow]", "cameraInfor = {0}", cameraInfor == null ? "" : cameraInfor.ToString());
					if (cameraInfor != null)
					{
						if (tbcPlay.TabPages.Count >= 4)
						{
							TabPage page = tbcPlay.TabPages[0];
							RemoveShiningList(page);
							tbcPlay.TabPages.Remove(page);
						}

						var tabPage = new TabPage(cameraInfor.CameraName);
						tabPage.BackColor = Color.Black;
						tabPage.Tag = cameraInfor;
						tbcPlay.TabPages.Add(tabPage);
						// vc is taken off the form so that tbcPlay_SelectedIndexChanged can place
						// it on a tab page.
						if (this.Controls.Contains(vc))
							this.Controls.Remove(vc);

						int index = tbcPlay.TabPages.IndexOf(tabPage);
						if (index != -1 && tbcPlay.TabPages.Count == 1)
						{
							AddShiningList(tabPage, Color.Black, false);
							tbcPlay.SelectedIndex = index;
							// The handler is called directly so that vc is moved onto the new page
							// and the camera starts playing.
							tbcPlay_SelectedIndexChanged(tbcPlay, new EventArgs());
						}
						else
						{
							AddShiningList(tabPage, Color.Red, true);
						}
					}
				}
			}
		}


		/// <summary>
		/// Any existing entry for the page is removed before a new one is appended, so each page
		/// has one state. Shining true blinks red and black; false with Black gives a steady title.
		/// </summary>
		private void AddShiningList(TabPage page, Color color, bool shining)
		{
			for (int i = 0; i < _shiningList.Count; i++)
			{
				var mShining = (ShiningInfor)_shiningList[i];
				if (mShining.TabPage == page)
				{
					_shiningList.Remove(mShining);
					break;
				}
			}
			ShiningInfor shiningInfor = new ShiningInfor();
			shiningInfor.TabPage = page;
			shiningInfor.Color = color;
			shiningInfor.Shining = shining;
			_shiningList.Add(shiningInfor);
		}

		private void RemoveShiningList(TabPage page)
		{
			for (int i = 0; i < _shiningList.Count; i++)
			{
				var mShining = (ShiningInfor)_shiningList[i];
				if (mShining.TabPage == page)
				{
					_shiningList.Remove(mShining);
					break;
				}
			}
		}

		/// <summary>
		/// Adding vc to the selected page's controls moves it from the page it was on, so a single
		/// view follows the selected tab and switches to that tab's camera. The page is then marked
		/// steady black, which stops its blinking.
		/// </summary>
		private void tbcPlay_SelectedIndexChanged(object sender, EventArgs e)
		{
			int index = tbcPlay.SelectedIndex;
			if (index >= 0)
			{
				_tabIndex = index;
				var page = tbcPlay.SelectedTab;
				page.Controls.Add(vc);
				page.Controls.SetChildIndex(vc, 0);
				var cameraInfor = page.Tag as CameraInfor;
				if (cameraInfor != null)
				{
					play((short)cameraInfor.CameraId, cameraInfor.Owner.ServerId);
				}
			}

			var mPage = tbcPlay.TabPages[index];
			AddShiningList(mPage, Color.Black, false);
		}

		/// <summary>
		/// The listener starts first so the console link comes up while the files are read. The
		/// account, popup list and alarm list files are then read in that order, and each is
		/// deleted after reading. Every server in SERVER is then parsed; one that is not yet logged
		/// in is connected directly to its IP, or through the domain IP with its socket port. It is
		/// logged in with the padded credentials, marked online whatever error code comes back, and
		/// registered.
		/// </summary>
		private void InitProcessWindow()
		{
			Thread listener = new Thread(() =>
			{
				ListenerProcessMessage();
			});
			listener.Start();

			// Registers this form for module id 11160, so popups sent to that id arrive through
			// LoadData.
			Environments.AddSendModule(11160, this);

			File2LoginAccountInfor();
			File2PopupList();
			File2CameraAlarmList();
			System.Threading.Thread.Sleep(3000);

			if (!string.IsNullOrEmpty(_LoginServers))
			{
				string[] logins = _LoginServers.Split(new char[] { '|' });
				foreach (string login in logins)
				{
					string[] loginParams = login.Split(new char[] { '*' });
					string serverId = loginParams[0];
					string serverIp = loginParams[1];
					int socketPort = Convert.ToInt32(loginParams[2]);
					int streamPort = Convert.ToInt32(loginParams[3]);
					string serverName = loginParams[4];
					string allcamera = loginParams[5];
					ServerInfor server = new ServerInfor();
					server.ServerId = serverId;
					server.ServerIp = serverIp;
					server.ServerName = serverName;
					server.StreamPort = streamPort;
					server.OmnicomPort = socketPort;
					string[] cameras = allcamera.Split(new char[] { '@' });
					foreach (string camera in cameras)
					{
						CameraInfor cameraInfor = new CameraInfor();
						cameraInfor.Owner = server;
						cameraInfor.CameraId = Convert.ToInt32(camera.Split(new char[] { '#' })[0]);
						cameraInfor.CameraName = camera.Split(new char[] { '#' })[1];
						server.Cameras.Add(cameraInfor);
					}

					if (Environments.GetLoginServer(serverId) == null)
					{
						Environments.MainHandle = this.Handle;
						nvrServer nvr = null;
						// Direct access connects to the server's own IP; any other access type
						// goes through LoginDomain, so DOMAINIP must have been given for that
						// path.
						if (Environments.AccessServerType == AccessServerType.DIRECT)
							nvr = ConnectFactory.CreateConnect(serverIp, Environments.MainHandle);
						else
							nvr = ConnectFactory.CreateConnect(Environments.LoginDomain.DomainIp, Environments.MainHandle, socketPort);
						uint error = 0;
						int ipAddress = ConvertDataTypeUtil.IpToInts(serverIp);
						byte[] userName = StringUtil.PadEnd(_userName);
						byte[] password = StringUtil.PadEnd(_password);
						unsafe
						{
							// The byte arrays are pinned with fixed so that their addresses stay
							// valid while Login reads them; the addresses are passed as uint.
							fixed (byte* pUserName = userName, pPassword = password)
							{
								if (nvr != null)
								{
									nvr.Login(out error, (uint)pUserName, (uint)pPassword);
									Outputer.WriteLine("[Alex.Ward@FloatWindow]", "Login NVR {0}", error);
									server.ServerConnect = nvr;
								}

							}
						}

						server.Onlined = true;
						Environments.AddLoginServer(server, false);
					}

					if (Environments.GetServerInfor(serverId) == null)
					{
						Environments.AddServer(server);
					}
				}
			}
		}

		#region Process Window Communication


		private void ListenerProcessMessage()
		{
			try
			{
				Outputer.WriteLine("[Alex.Ward@FloatWindow]", "Process FloatWindow Create Client Socket");
				_socket = SocketFactory.CreateSocketObject("127.0.0.1", _socketPort, 1, System.Net.Sockets.ProtocolType.Tcp);
				Outputer.WriteLine("[Alex.Ward@FloatWindow]", "Process FloatWindow Create Client Socket Ret {0}", _socket);
				Outputer.WriteLine("[Alex.Ward@FloatWindow]", "Process FloatWindow Client Socket Send Process Id {0}", Process.GetCurrentProcess().Id.ToString());
				string message = "ProcessId=" + Process.GetCurrentProcess().Id.ToString();
				message = StringUtil.PadLeft(message, 512, '\0');
				SocketUtil.SendData(_socket, message);
				while (true)
				{
					Outputer.WriteLine("[Alex.Ward@FloatWindow]", "Process FloatWindow Client Socket Listener Message");
					byte[] data = SocketUtil.ReceiveData(_socket, 512);
					string rMessage = ConvertDataTypeUtil.ArrayToString(data);
					Outputer.WriteLine("[Alex.Ward@FloatWindow]", "Process FloatWindow Client Socket Recieve {0}", rMessage);
					CommonReceive(rMessage);
				}
			}
			catch (Exception ex)
			{
				Outputer.WriteLine("[Alex.Ward@FloatWindow]", ex);
			}

		}

		/// <summary>
		/// The listener thread calls this, so it re-enters itself through Invoke, which waits, so
		/// messages are handled one at a time on the UI thread. Messages are matched by substring
		/// in the order written, except Locked and UnLocked, which must equal the whole string.
		/// </summary>
		private void CommonReceive(string message)
		{
			if (this.InvokeRequired)
			{
				var d = new DelegateOfString(CommonReceive);
				Invoke(d, message);
			}
			else
			{
				try
				{
					// logoutnvr=serverId stops the view only if it shows that server, but destroys
					// the connections of all login servers.
					if (message.Contains("logoutnvr"))
					{
						string serverId = message.Split(new char[] { '=' })[1];
						if (vc != null)
						{
							if (vc.ServerIdForProcessFloat == serverId)
							{
								vc.UninitializeLiveView(false);
								vc.CurrentConnectState = ConnectStateType.DISCONNECT;
							}
						}
						foreach (ServerInfor server in Environments.LoginServers)
						{
							if (server.ServerConnect != null)
								ConnectFactory.DestroyConnect(server.ServerConnect);
						}
					}
					else if (message.Contains("loginnvr"))
					{
						string serverId = message.Split(new char[] { '=' })[1];
						if (vc != null)
						{
							if (vc.ServerIdForProcessFloat == serverId)
							{
								vc.UninitializeLiveView(false);
								if (vc.ServerIdForProcessFloat == null || vc.ServerIdForProcessFloat == "" || vc.CameraIdForProcessFloat == -1)
								{
									vc.CurrentConnectState = ConnectStateType.NO_VIEW;
								}
								else
								{
									vc.InitializeLiveView(vc.ServerIpForProcessFloat, vc.StreamPortForProcessFloat, vc.CameraIdForProcessFloat);
								}
							}
						}
						foreach (ServerInfor server in Environments.LoginServers)
						{

							if (server.ServerConnect != null)
								ConnectFactory.DestroyConnect(server.ServerConnect);
							Environments.MainHandle = this.Handle;
							nvrServer nvr = null;
							if (Environments.AccessServerType == AccessServerType.DIRECT)
								nvr = ConnectFactory.CreateConnect(server.ServerIp, Environments.MainHandle);
							else
								nvr = ConnectFactory.CreateConnect(Environments.LoginDomain.DomainIp, Environments.MainHandle, server.OmnicomPort);
							if (nvr == null)
								continue;
							int ipAddress = ConvertDataTypeUtil.IpToInts(server.ServerIp);
							byte[] userName = StringUtil.PadEnd(_userName);
							byte[] password = StringUtil.PadEnd(_password);
							unsafe
							{
								fixed (byte* pUserName = userName, pPassword = password)
								{
									uint error = 0;
									nvr.Login(out error, (uint)pUserName, (uint)pPassword);
									Outputer.WriteLine("[Alex.Ward@FloatWindow]", "Login NVR {0}", error);
									server.ServerConnect = nvr;

								}
							}
						}
					}
					else if (message.Contains("cameradelete"))
					{
						//cameradelete=serverId|cameraId
						string data = message.Split(new char[] { '=' })[1];
						// Both the server and the camera must match before the view is stopped and
						// cleared to NO_VIEW.
						string serverId = data.Split(new char[] { '|' })[0];
						int cameraId = Convert.ToInt32(data.Split(new char[] { '|' })[1]);
						if (vc != null)
						{
							if (vc.ServerIdForProcessFloat == serverId)
							{
								if (vc.CameraIdForProcessFloat == cameraId)
								{
									vc.UninitializeLiveView(false);
									vc.CurrentConnectState = ConnectStateType.NO_VIEW;
								}
							}
						}
					}
					else if (message.Contains("Active"))
					{
						// Turning TopMost on and straight off brings the window to the front
						// without leaving it pinned on top.
						this.WindowState = System.Windows.Forms.FormWindowState.Normal;
						this.Activate();
						this.TopMost = true;
						this.TopMost = false;
					}
					else if (message == "Locked")
					{
						// Locking only affects the VMS and CMS series: the minimize and maximize
						// boxes are removed and the window is brought forward.
						if (Environments.SeriesName == "VMS" || Environments.SeriesName == "CMS")
						{
							this.MaximizeBox = false;
							this.MinimizeBox = false;
							this.TopMost = true;
							this.Activate();
							this.TopMost = false;
						}
					}
					else if (message == "UnLocked")
					{
						if (Environments.SeriesName == "VMS" || Environments.SeriesName == "CMS")
						{
							this.MaximizeBox = true;
							this.MinimizeBox = true;
							this.TopMost = false;
						}
					}
					else if (message.Contains("PopupInforPath"))
					{
						Outputer.WriteLine("[Alex.Ward@FloatWindow]", "Popup message {0}", message);
						// The popup file is read and deleted, then passed with message false so
						// that it is both stored and displayed.
						string fileName = message.Split(new char[] { '=' })[1];
						PopupInfor _popinfor = File2PopupInfor(fileName);
						Outputer.WriteLine("[Alex.Ward@FloatWindow]", "Popup FileName {0} {1}", fileName, _popinfor == null ? "" : _popinfor.ToString());
						if (_popinfor != null)
						{
							ProcessPopup(_popinfor, false);
						}
					}
				}
				catch (Exception ex)
				{
					Outputer.WriteLog("[Alex.Ward@FloatWindow]", ex);
				}
			}
		}

		/// <summary>
		/// Pads the message to 512 characters like the listener does and writes it to _socket;
		/// errors are logged and never rethrown.
		/// </summary>
		private void SendMessageToMainConsole(Socket socket, string message)
		{
			try
			{
				Outputer.WriteLine("[Alex.Ward@FloatWindow]", "Send Message {0} to MainConsole Start", message);
				message = StringUtil.PadLeft(message, 512, '\0');
				SocketUtil.SendData(_socket, message);
				Outputer.WriteLine("[Alex.Ward@FloatWindow]", "Send Message {0} to MainConsole End", message);
			}
			catch (Exception ex)
			{
				Outputer.WriteLine("[Alex.Ward@FloatWindow]", ex);
			}
		}

		#endregion

		#region File

		/// <summary>
		/// Returns the deserialized popup, or null when the file is missing or cannot be read. Once
		/// the file existed, it is deleted after the attempt whether or not reading worked.
		/// </summary>
		private PopupInfor File2PopupInfor(string tempDataPath)
		{
			PopupInfor _popupInfor = null;
			if (File.Exists(tempDataPath))
			{
				FileStream fs = null;
				try
				{
					fs = new FileStream(tempDataPath,
											FileMode.Open,
											FileAccess.Read,
											FileShare.Read);
					BinaryFormatter binFmt = new BinaryFormatter();
					_popupInfor = (PopupInfor)binFmt.Deserialize(fs);
				}
				catch (Exception ex)
				{
					Outputer.WriteLog("[Alex.Ward@CameraLive]", ex);
				}
				finally
				{
					if (fs != null)
					{
						fs.Close();
						fs.Dispose();
						fs = null;
					}
				}

				if (File.Exists(tempDataPath))
				{
					File.Delete(tempDataPath);
				}
			}
			return _popupInfor;
		}

		/// <summary>
		/// Replaces _pooInforList with the file's list and keeps its first entry; the file is
		/// deleted after the attempt even when deserialization fails.
		/// </summary>
		private void File2PopupList()
		{
			string fileName = _popInforListPath;
			if (!File.Exists(fileName))
				return;
			FileStream fs = null;
			try
			{
				fs = new FileStream(fileName,
										 FileMode.Open,
										 FileAccess.Read,
										 FileShare.Read);
				BinaryFormatter binFmt = new BinaryFormatter();
				_pooInforList = (List<PopupInfor>)binFmt.Deserialize(fs);
				if (_pooInforList != null && _pooInforList.Count > 0)
				{
					_alarmPopupInfor = _pooInforList[0];
				}
			}
			catch (Exception ex)
			{
				Outputer.WriteLog("[Alex.Ward@CameraLive]", ex);
			}
			finally
			{
				if (fs != null)
				{
					fs.Close();
					fs.Dispose();
					fs = null;
				}
			}

			if (File.Exists(fileName))
			{
				File.Delete(fileName);
			}
		}

		/// <summary>
		/// Replaces Environments.LoginAccount with the stored account; the _userName and _password
		/// fields used for NVR logins stay as the arguments set them. The file is deleted in
		/// finally.
		/// </summary>
		private void File2LoginAccountInfor()
		{
			string filePath = string.Empty;
			filePath = _acocuntPath;
			if (!File.Exists(filePath))
				return;
			FileStream fs = null;
			AccountInfor _accountInfor = null;
			try
			{
				fs = new FileStream(filePath,
										 FileMode.Open,
										 FileAccess.Read,
										 FileShare.Read);
				BinaryFormatter binFmt = new BinaryFormatter();
				_accountInfor = (AccountInfor)binFmt.Deserialize(fs);
				Environments.LoginAccount = _accountInfor;
			}
			catch (Exception ex)
			{
				Outputer.WriteLog("[Alex.Ward@CameraLive]", ex);
			}
			finally
			{
				if (fs != null)
				{
					fs.Close();
					fs.Dispose();
					fs = null;
				}
				if (File.Exists(filePath)) File.Delete(filePath);
			}
		}

		/// <summary>
		/// Loads the XML dictionary that play and ProcessPopup index by server id plus camera id,
		/// replacing Environments.CameraAlarmList; the file is deleted in finally.
		/// </summary>
		private void File2CameraAlarmList()
		{
			string filePath = string.Empty;
			filePath = _cameraAlarmPath;
			if (!File.Exists(filePath))
				return;
			FileStream fs = null;
			XmlSerializerDictionary<string, List<PopupInfor>> _cameraAlarmList = null;
			try
			{
				fs = new FileStream(filePath,
										 FileMode.Open,
										 FileAccess.Read,
										 FileShare.Read);
				XmlSerializer s = new XmlSerializer(typeof(XmlSerializerDictionary<string, List<PopupInfor>>));
				_cameraAlarmList = (XmlSerializerDictionary<string, List<PopupInfor>>)s.Deserialize(fs);
				Environments.CameraAlarmList = _cameraAlarmList;
			}
			catch (Exception ex)
			{
				Outputer.WriteLog("[Alex.Ward@CameraLive]", ex);
			}
			finally
			{
				if (fs != null)
				{
					fs.Close();
					fs.Dispose();
					fs = null;
				}
				if (File.Exists(filePath)) File.Delete(filePath);
			}
		}

		#endregion

		/// <summary>
		/// Every 800 ms it posts work to the UI thread, so _shiningList is only touched there.
		/// Blinking entries flip between red and black, steady ones are forced to black, and
		/// Refresh repaints the tabs through tbcPlay_DrawItem. An exception from BeginInvoke, for
		/// example before the window handle exists, is logged and the loop goes on.
		/// </summary>
		private void Shining()
		{
			while (true)
			{
				try
				{
					this.BeginInvoke(new MethodInvoker(() =>
					{
					if (_shiningList.Count > 0)
					{
						for (int i = 0; i < _shiningList.Count; i++)
						{
							var shining = (ShiningInfor)_shiningList[i];
							if (shining.Shining)
							{
								if (shining.Color == Color.Red)
								{
									shining.Color = Color.Black;
								}
								else
								{
									shining.Color = Color.Red;
								}
							}
							else
							{
								if (shining.Color != Color.Black)
								{
									shining.Color = Color.Black;
								}
							}
						}
						tbcPlay.Refresh();
					}
					}));
				}
				catch (Exception ex)
				{
					Outputer.WriteLog("[Alex.Ward@CameraLive@Shining]", ex);
				}
				Thread.Sleep(800);
			}
		}

		/// <summary>
		/// Type 0 picks a localized text from viType 0 to 10, types 1 to 5 map on their own, and
		/// any other value returns an empty string. For example, type 2 gives the sensor-input text
		/// and type 0 with viType 7 gives the virtual-fence text.
		/// </summary>
		private string TypeLanguage(int type, int viType)
		{
			string eveType = "";
			if (type == 0)//vi call back
			{
				switch (viType)
				{
					case 0:
						eveType = Adapter.GetValue("GF_EVE_CAMERA_MOTION");
						break;
					case 1:
						eveType = Adapter.GetValue("GF_EVE_GENERAL_MOTION");
						break;
					case 2:
						eveType = Adapter.GetValue("GF_EVE_FOREIGN_OBJECT");
						break;
					case 3:
						eveType = Adapter.GetValue("GF_EVE_FORBIDEN_AREA");
						break;
					case 4:
						eveType = Adapter.GetValue("GF_EVE_INTRUSION_DETECTION");
						break;
					case 5:
						eveType = Adapter.GetValue("GF_EVE_MISSING_OBJECT");
						break;
					case 6:
						eveType = Adapter.GetValue("GF_EVE_TEMPERING_DETECTION");
						break;
					case 7:
						eveType = Adapter.GetValue("GF_EVE_VIRTUAL_FENCE");
						break;
					case 8:
						eveType = Adapter.GetValue("GF_EVE_COUNTING");
						break;
					case 9:
						eveType = Adapter.GetValue("GF_EVE_GOING_OUT_DETECTION");
						break;
					case 10:
						eveType = Adapter.GetValue("GF_EVE_TAILGATING_DETECTION");
						break;
				}
			}
			else
			{
				switch (type)
				{
					case 1:
						eveType = Adapter.GetValue("GF_EVE_CAMERA_VIDEO_LOSS");
						break;
					case 2:
						eveType = Adapter.GetValue("GF_EVE_SENSOR_INPUT");
						break;
					case 3:
						eveType = Adapter.GetValue("GF_EVE_CLOCK_ALARM");
						break;
					case 4:
						eveType = Adapter.GetValue("GF_EVE_DISK_ERROR");
						break;
					case 5:
						eveType = Adapter.GetValue("AL_LBL_RAID_FAILURE");
						break;
				}
			}

			return eveType;
		}

		private void tmrDuration_Tick(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Messages with id NVRMessage go to a static Process(ref Message) that is loaded by
		/// reflection from DLL_IRONHIDE on every such message; they are not passed to base.WndProc.
		/// All other messages take the normal path.
		/// </summary>
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			int NVRMessage = 0x0401;
			if (m.Msg == NVRMessage)
			{
				#region Receive GPIO Message From NVR
				Assembly assembly = Assembly.LoadFile(Environments.DLL_IRONHIDE);

				Type theType = assembly.GetType("Veltario.NVR.IronHide.Receiver");

				MethodInfo methodInfo = theType.GetMethod("Process", new Type[] { typeof(System.Windows.Forms.Message).MakeByRefType() });

				methodInfo.Invoke(null, new object[] { m });

				#endregion
			}
			else
			{
				base.WndProc(ref m);
			}
		}

		/// <summary>
		/// A title is drawn in its entry's colour only for tabs that have a _shiningList entry; a
		/// tab with no entry gets no text.
		/// </summary>
		private void tbcPlay_DrawItem(object sender, DrawItemEventArgs e)
		{
			try
			{
				TabPage currentTab = this.tbcPlay.TabPages[e.Index];

				for (int i = 0; i < _shiningList.Count; i++)
				{
					var shining = (ShiningInfor)_shiningList[i];
					if (shining.TabPage == currentTab)
					{
						using (Pen TextBrush = new Pen(shining.Color))
						{
							e.Graphics.DrawString(currentTab.Text, this.Font, TextBrush.Brush, e.Bounds);
						}
						break;
					}
				}
			}
			catch (Exception ex)
			{
				Outputer.WriteLog("[Alex.Ward@CameraLive@tbcPlay_DrawItem]", ex);
			}
		}

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Disposes the designer container, which owns tmrDuration, then the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer setup: tmrDuration is created inside components so that Dispose releases it,
		/// and tbcPlay and the form's Load and FormClosing handlers are wired here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CameraLive));
			this.tmrDuration = new System.Windows.Forms.Timer(this.components);
			this.tbcPlay = new System.Windows.Forms.TabControl();
			this.SuspendLayout();
			// 
			// tmrDuration
			// 
			this.tmrDuration.Tick += new System.EventHandler(this.tmrDuration_Tick);
			// 
			// tbcPlay
			// 
			this.tbcPlay.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbcPlay.Location = new System.Drawing.Point(0, 0);
			this.tbcPlay.Name = "tbcPlay";
			this.tbcPlay.SelectedIndex = 0;
			this.tbcPlay.Size = new System.Drawing.Size(642, 496);
			this.tbcPlay.TabIndex = 0;
			this.tbcPlay.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tbcPlay_DrawItem);
			this.tbcPlay.SelectedIndexChanged += new System.EventHandler(this.tbcPlay_SelectedIndexChanged);
			// 
			// CameraLive
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(642, 496);
			this.Controls.Add(this.tbcPlay);
			this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MinimumSize = new System.Drawing.Size(650, 530);
			this.Name = "CameraLive";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Camera Live";
			this.Load += new System.EventHandler(this.CameraLive_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CameraLive_FormClosing);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
