/*
 * Keeps the view, sequence, server and camera data held in the static members of Environments in
 * step with the user's ViewConfig.xml or TVWallViewConfig.xml file. Deleting a view or sequence
 * first edits the XML file through XmlUtil, then removes the entry from the in-memory list, raises
 * the matching deleted event and starts the config update. InitializeViewConfigForAssignList
 * rebuilds the given view and sequence lists from a file, drops views the licence or the login
 * account does not allow, and reorders the views by type in its finally block before it may raise
 * the load event. Lookup methods search _allServers or _loginServers by id or IP, and send-module
 * methods map a did number to a BizFormBase form. The remaining methods unpack downloaded zip
 * files or the DIO area file and raise a success or failure event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.CommonLibrary.Entity;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CoreType.PO;
using Veltario.NVR.I18N;
using Veltario.NVR.OptimusPrime.Base;

namespace Veltario.NVR.Common.Biz
{
    static public partial class Environments
    {
		#region View Functions
		
		/// <summary>
		/// Blanks every cell in the Views section that shows the given camera on the given server.
		/// Each cell keeps its node and id, so the layout positions stay. Returns without change
		/// when the file does not exist.
		/// </summary>
		private static void DeleteCameraInViewConfig(string viewConfig, int cameraId, string serverId)
		{
            if (File.Exists(viewConfig) == false) return;

            // The nodes must be read before DeleteNode removes the section, because this list is
            // the only copy that gets written back.
            List<XmlNodeInfor> allViewNodes = XmlUtil.GetAllNodes(viewConfig, "Views");
			XmlUtil.DeleteNode(viewConfig,"Views");
			for (int i=0;i<allViewNodes.Count;i++)
			{
				for (int j=0;j<allViewNodes[i].ChildNodes.Count;j++)
				{
					
					// Both cameraId, compared as the decimal text of the number, and nid must
					// match, so the same camera id on another server is left alone. For example,
					// camera 3 matches "3" but not "03".
					if (allViewNodes[i].ChildNodes[j].Properties["cameraId"] == cameraId.ToString() && 
						allViewNodes[i].ChildNodes[j].Properties["nid"] == serverId)
					{
						allViewNodes[i].ChildNodes[j].Properties["cameraId"] = "";
						allViewNodes[i].ChildNodes[j].Properties["nid"] = "";
						allViewNodes[i].ChildNodes[j].Properties["nvrname"] = "";
						allViewNodes[i].ChildNodes[j].Properties["url"] = "";
						allViewNodes[i].ChildNodes[j].Properties["image"] = "";
					}
				}

			}
			// The edited nodes are appended back under "Views" in the order they were read.
			for (int i=0;i<allViewNodes.Count;i++)
			{
				XmlNodeInfor viewNode = new XmlNodeInfor();
				viewNode = allViewNodes[i];
				XmlUtil.AddNode(viewConfig, "Views", viewNode);
			}
		}

		/// <summary>
		/// Chooses the file and the list by PlayType: TVWALL uses TVWallViewConfig.xml and
		/// _tvWallViews, and every other play type uses ViewConfig.xml and _views.
		/// </summary>
		public static void DeleteView(ViewInfor view)
		{
			List<ViewInfor> viewList = _views;
			String viewConfig = FileManager.GetUserConfigFileName("ViewConfig.xml");
			if (view.PlayType == PlayType.TVWALL)
			{
				viewConfig = FileManager.GetUserConfigFileName("TVWallViewConfig.xml");
				viewList = _tvWallViews;
			}

			// Both element names, "view" and "View", are deleted, so the entry goes whichever
			// casing the file uses.
			XmlUtil.DeleteNode(viewConfig, "view",
				new KeyValuePair<string, string>("id", view.ViewId.ToString()));
			XmlUtil.DeleteNode(viewConfig, "View",
				new KeyValuePair<string, string>("id", view.ViewId.ToString()));

			//Backup sequence to temp variable and remove old node.
			//then add node to file.
			XmlNodeInfor sequenceNode = XmlUtil.GetNode(viewConfig, "Sequences");
            XmlUtil.DeleteNode(viewConfig, "Sequences");

            // When the file has no Sequences node, nothing is added back.
            if (sequenceNode != null)
            {
                for (int i = 0; i < sequenceNode.ChildNodes.Count; i++)
                {
                    XmlNodeInfor tmpSeqNode = new XmlNodeInfor();
                    tmpSeqNode.NodeName = sequenceNode.ChildNodes[i].NodeName;
                    // The attribute set of the node that was read is reused as-is for the rebuilt
                    // sequence element.
                    tmpSeqNode.Properties = sequenceNode.ChildNodes[i].Properties;
                    for (int j = 0; j < sequenceNode.ChildNodes[i].ChildNodes.Count; j++)
                    {
						XmlNodeInfor sqSubNodeInfor = new XmlNodeInfor();
						sqSubNodeInfor.NodeName = sequenceNode.ChildNodes[i].ChildNodes[j].NodeName;
						sqSubNodeInfor.NodeValue = sequenceNode.ChildNodes[i].ChildNodes[j].NodeValue;
						// Only id and interval are copied from each sequence entry; any other
						// attribute on those children is not written back.
						sqSubNodeInfor.Properties.Add("id", sequenceNode.ChildNodes[i].ChildNodes[j].Properties["id"]);
						sqSubNodeInfor.Properties.Add("interval", sequenceNode.ChildNodes[i].ChildNodes[j].Properties["interval"]);
						// The index is renumbered from the entry's position. For example, entries
						// stored with index 0, 2 and 5 are written back as 0, 1 and 2.
						sqSubNodeInfor.Properties.Add("index", j.ToString());
						tmpSeqNode.ChildNodes.Add(sqSubNodeInfor);
                    }
                    XmlUtil.AddNode(viewConfig, "Sequences", tmpSeqNode);
                }
            }

			// Scans the top-level nodes for "loacuser" entries, which hold a comma-separated
			// userview list and a default view id.
			List<XmlNodeInfor> root = XmlUtil.GetAllNodes(viewConfig, "root");
			for (int i = 0; i < root.Count; i++)
			{
				XmlNodeInfor Child = root[i];
				if (Child.NodeName == "loacuser")
				{
					string userViews = Child.Properties["userview"];

					// Contains is a plain text test on the whole string. The split loop below
					// removes only the entries exactly equal to the id: removing 12 from "3,12,7"
					// gives "3,7".
					if (userViews.Contains(view.ViewId.ToString()))
					{
						string newUserView = "";
						string[] allViews = userViews.Split(',');
						for (int j = 0; j < allViews.Length; j++)
						{
							if (allViews[j] != view.ViewId.ToString())
							{
								if (j != allViews.Length - 1)
									newUserView += allViews[j] + ",";
								else
									newUserView += allViews[j];
							}
						}
						// When the removed id was last, the loop leaves a trailing comma that is
						// trimmed here. For example, removing 12 from "3,7,12" builds "3,7," and
						// then "3,7".
						newUserView = newUserView.TrimEnd(',');
						Child.Properties["userview"] = newUserView;
						XmlUtil.UpdateNode(viewConfig, "loacuser", new KeyValuePair<string, string>("userview", Child.Properties["userview"]));

						string defaultView = Child.Properties["default"];
						// When the deleted view was the user's default, the first remaining view
						// becomes the default. An empty list splits into one empty element, so the
						// default becomes "".
						if (defaultView == view.ViewId.ToString())
						{
							string[] allUserViews = newUserView.Split(',');
							if (allUserViews.Length > 0)
								Child.Properties["default"] = allUserViews[0];
							else
								Child.Properties["default"] = "";
							XmlUtil.UpdateNode(viewConfig, "loacuser", new KeyValuePair<string, string>("default", Child.Properties["default"]));
						}
					}
				}
			}

			// Removes only the first entry with the same ViewId. Its old position is stored in
			// view.Index before OnViewDeleted, so listeners know where it was.
			for (int index = 0; index < viewList.Count; index++)
			{
				ViewInfor v = viewList[index];
                if (v.ViewId == view.ViewId)
                {
                    viewList.RemoveAt(index);

                    view.Index = index;
                    OnViewDeleted(view);

                    break;
                }
			}

            // Live views are saved through StartUpdateViewConfig and TVWALL views through
            // StartUpdateTVWallViewConfig. Any other play type is changed only by the XmlUtil
            // edits above.
            if (view.PlayType == PlayType.Live)
            {
                StartUpdateViewConfig();
            }
            else if (view.PlayType == PlayType.TVWALL)
            {
                StartUpdateTVWallViewConfig();
            }
		}

		/// <summary>
		/// Works only on ViewConfig.xml and _sequences. StartUpdateViewConfig runs even when no
		/// in-memory sequence matched the id.
		/// </summary>
		public static void DeleteSequence(ViewSequenceInfor sequence)
		{
			string viewConfig = FileManager.GetUserConfigFileName("ViewConfig.xml");
			XmlUtil.DeleteNode(viewConfig, "Sequence",
				new KeyValuePair<string, string>("id", sequence.SequenceId.ToString()));

            for (int index = 0; index < _sequences.Count; index++)
			{
                ViewSequenceInfor v = _sequences[index];
				if (v.SequenceId == sequence.SequenceId)
				{
                    _sequences.RemoveAt(index);
					OnSequenceDeleted(sequence);
					break;
				}
			}
			StartUpdateViewConfig();
		}

		#endregion

		#region Get ConnetList Functions

		/// <summary>
		/// Returns the connection of the first logged-in server with that id, or null when that
		/// server is not in _loginServers.
		/// </summary>
		public static omnicomLib.nvrServer GetConnectById(string serverId)
		{
			foreach (ServerInfor m in _loginServers)
			{
				if(m.ServerId == serverId)
					return m.ServerConnect;
			}
			return null;
		}
		#endregion

		#region Get Server Infomation

        /// <summary>
        /// Searches _allServers, not only the logged-in servers, and returns null when no server
        /// matches.
        /// </summary>
        public static ServerInfor GetServerInfor(string serverId)
        {
            ServerInfor infoItem = _allServers.Find(delegate(ServerInfor s) { return s.ServerId == serverId; });
            return infoItem;
		}

		/// <summary>
		/// An empty id returns string.Empty without a search, and so does an unknown id.
		/// </summary>
		public static string GetServerIp(string serverId)
		{
			string serverIp = string.Empty;
			if (serverId != string.Empty)
			{
				ServerInfor info = _allServers.Find(delegate(ServerInfor s) { return s.ServerId == serverId; });
				if (info != null)
					serverIp = info.ServerIp;
			}
			return serverIp;
		}

		/// <summary>
		/// Reverse lookup by IP over _allServers. The first match wins, and string.Empty is
		/// returned when nothing matches.
		/// </summary>
		public static string GetServerId(string serverIp)
		{
			ServerInfor info = _allServers.Find(delegate(ServerInfor s) { return s.ServerIp == serverIp; });
			if(info != null)
			{
				return info.ServerId;
			}
			else
			{
				return string.Empty;
			}
		}


		/// <summary>
		/// Same as GetServerIp, but it searches only _loginServers.
		/// </summary>
		public static string GetLoginServerIp(string serverId)
		{
			string serverIp = string.Empty;
			if (serverId != string.Empty)
			{
				ServerInfor info = _loginServers.Find(delegate(ServerInfor s) { return s.ServerId == serverId; });
				if (info != null)
					serverIp = info.ServerIp;
			}
			return serverIp;
		}

		public static ServerInfor GetLoginServer(string serverId)
		{
			ServerInfor info = _loginServers.Find(delegate(ServerInfor s) { return s.ServerId == serverId; });
			return info;
		}

		/// <summary>
		/// Returns null, not an empty list, when the server is not logged in. The list returned is
		/// the server's own Cameras list, so changes to it change the server.
		/// </summary>
		public static List<CameraInfor> GetCameraList(string serverId)
		{
			ServerInfor info = _loginServers.Find(delegate(ServerInfor s) { return s.ServerId == serverId; });
			if (info != null)
				return info.Cameras;
			return null;
		}

        public static List<IODeviceInfor> GetIODeviceList(string serverId)
        {
            ServerInfor info = _loginServers.Find(delegate(ServerInfor s) { return s.ServerId == serverId; });
            if (info != null)
                return info.IODevices;
            return null;
        }

        /// <summary>
        /// An empty serverId or a cameraId of -1 means no device and gives null. A found device
        /// gets its Owner from _allServers through GetServerInfor.
        /// </summary>
        public static IODeviceInfor GetIODevice(string serverId, int cameraId)
        {
            IODeviceInfor camera = null;
            if (serverId != string.Empty && cameraId != -1)
            {
                List<IODeviceInfor> cameraList = GetIODeviceList(serverId);
                if (cameraList != null)
                {
                    camera = cameraList.Find(delegate(IODeviceInfor cInfor) { return (cInfor.CameraId == cameraId); });
                    if (camera != null) camera.Owner = GetServerInfor(serverId);
                }
            }
            return camera;
        }

		/// <summary>
		/// Same rules as GetIODevice. For example, GetCamera("", 5) returns null without searching.
		/// </summary>
		public static CameraInfor GetCamera(string serverId, int cameraId)
		{
			CameraInfor camera = null;
			if (serverId != string.Empty && cameraId != -1)
			{
				List<CameraInfor> cameraList = GetCameraList(serverId);
				if (cameraList != null)
				{
					camera = cameraList.Find(delegate(CameraInfor cInfor) { return (cInfor.CameraId == cameraId); });
					if (camera != null) camera.Owner = GetServerInfor(serverId);
				}
			}
			return camera;
		}

		/// <summary>
		/// Returns null when GetCamera finds no camera.
		/// </summary>
		public static string GetCameraName(string serverId, int cameraId)
		{
            CameraInfor info = GetCamera(serverId, cameraId);
			if (info != null)
			{
				return info.CameraName;
			}
			else
			{
				return null;
			}
		}
		#endregion

		#region Send Command

		/// <summary>
		/// Adds or replaces, so each did keeps at most one form and a later call overwrites the
		/// earlier one.
		/// </summary>
		public static void AddSendModule(int did, BizFormBase sender)
		{
			if (!_sendModules.ContainsKey(did))
				_sendModules.Add(did, sender);
			else
				_sendModules[did] = sender;
		}

        /// <summary>
        /// The server must be logged in, because its Cameras list is used directly. The Owner is
        /// set and the camera is added before OnCameraAdded fires.
        /// </summary>
        public static void AddCamera(string serverId, CameraInfor camera)
        {
            ServerInfor server = GetLoginServer(serverId);
            camera.Owner = server;
            server.Cameras.Add(camera);
            if (camera != null)
            {
                OnCameraAdded(camera);
            }
        }
        /// <summary>
        /// Every camera gets the server as its Owner before the whole list is appended. An empty
        /// list adds nothing and raises no event.
        /// </summary>
        public static void BatchAddCamera(string serverId, List<CameraInfor> cameras)
        {
            ServerInfor server = GetLoginServer(serverId);
            for (int i = 0; i < cameras.Count; i++)
            {
                cameras[i].Owner = server;
            }
            server.Cameras.AddRange(cameras);
            if (cameras.Count > 0)
            {
                OnCameraBatchAdded(cameras);
            }
        }
		/// <summary>
		/// Returns null when no form is registered for the did.
		/// </summary>
		public static BizFormBase GetSendModule(int did)
		{
			BizFormBase module = null;
			_sendModules.TryGetValue(did, out module);
            return module;
		}

		#endregion

		#region Remove Form

		/// <summary>
		/// A did listed in _ignoreDid is never removed. A form for which CheckIsRemoveSendModule
		/// returns false also stays registered.
		/// </summary>
		public static void RemoveSendModule(int did)
		{
			if (!_ignoreDid.Contains(did))
			{
				if (_sendModules.ContainsKey(did))
				{
                    if (_sendModules.ContainsKey(did))
                    {
                        var o = _sendModules[did];
                        if (!CheckIsRemoveSendModule(o)) return;
                    }
					_sendModules.Remove(did);
				}
			}
		}

		/// <summary>
		/// The keys are collected first and removed in a second loop, because removing from a
		/// Dictionary while enumerating it throws. The method then clears SendModule and the static
		/// Sender property, read by reflection, when they hold this form.
		/// </summary>
		public static void RemoveSendModule(BizFormBase bizFormBase)
		{
			List<int> removeids = new List<int>();

			foreach (var item in _sendModules)
			{
				if (item.Value == bizFormBase)
					removeids.Add(item.Key);
			}

			foreach (var removeid in removeids)
			{
				if (_sendModules.ContainsKey(removeid))
					_sendModules.Remove(removeid);
			}

			if (SendModule == bizFormBase)
				SendModule = null;

			var ss = ReflectionUtil.GetStaticProperty(DLL_IRONHIDE, CLASS_RECIEVER, "Sender");
			// ReferenceEquals compares identity, so the property is cleared only when it holds
			// this same form instance.
			if (ReferenceEquals(ss, bizFormBase))
			{
				ReflectionUtil.SetStaticProperty(DLL_IRONHIDE, CLASS_RECIEVER, "Sender", null);
			}
		}

        /// <summary>
        /// Returns false, which keeps the form registered, for a type named PopupForm1 or a full
        /// type name containing the CameraListForm path.
        /// </summary>
        private static bool CheckIsRemoveSendModule(object o)
        {
            if (o.GetType().Name == "PopupForm1")
                return false;
            else if (o.GetType().FullName.Contains("Veltario.NVR.Modules.CameraManager.Forms.CameraListForm"))
                return false;

            return true;
        }

		/// <summary>
		/// Removes did 40 regardless of _ignoreDid or the type checks. Removing a missing key does
		/// nothing.
		/// </summary>
		public static void RemoveSendModuleForGetRule()
		{
			_sendModules.Remove(40);
		}
		#endregion

        /// <summary>
        /// Falls back to LiveStreamPort for an empty id or a server that is not logged in. The cast
        /// to short keeps only the low 16 bits, so 40000 becomes -25536.
        /// </summary>
        public static short GetServerStreamPort(string serverId)
        {
            short streamPort = LiveStreamPort;
            if (serverId != string.Empty)
            {
                ServerInfor server = GetLoginServer(serverId);
                if(server != null)
                    streamPort = (short)server.StreamPort;
            }
            return streamPort;
        }

		#region View Configuration

        /// <summary>
        /// Loads the Live view set from ViewConfig.xml into the shared _sequences, _views and
        /// _accountViews and asks for the load event. The overload below lets the caller suppress
        /// the event.
        /// </summary>
        public static bool InitializeViewConfig()
        {
            return InitializeViewConfigForAssignList(_sequences, _views, _accountViews, PlayType.Live, FileManager.GetUserConfigFileName("ViewConfig.xml"), true);
        }

        public static bool InitializeViewConfig(bool throwLoadViewEvent)
        {
            return InitializeViewConfigForAssignList(_sequences, _views, _accountViews, PlayType.Live, FileManager.GetUserConfigFileName("ViewConfig.xml"), throwLoadViewEvent);
        }

		/// <summary>
		/// Returns true only when the file exists and was read without an exception. The lists are
		/// rebuilt in place, so callers that hold references to them see the new contents.
		/// </summary>
		public static bool InitializeViewConfigForAssignList(List<ViewSequenceInfor> seuqenceList, List<ViewInfor> viewList, Dictionary<string, List<string>> accountViews, PlayType playType, string filePath, bool throwLoadViewEvent)
		{
			bool result = false;
			try
			{
				// The lists are cleared before the file check, so a missing file leaves them empty
				// and returns false.
				viewList.Clear();
                seuqenceList.Clear();
				if (accountViews != null) accountViews.Clear();
				if (File.Exists(filePath))
				{
					try
					{
						if (playType == PlayType.Live)
						{
							// For Live, the view with id 12345 is checked. If it has exactly 9
							// button cells, buttons 9 up to DivisionNum-1 are added with empty
							// attributes and the view is rewritten as 6x6 (36 cells), or 4x4 (16
							// cells) when IsSMR5000 is set. A view that already has more buttons
							// is not changed again.
							XmlNodeInfor viewNode = XmlUtil.GetNode(filePath, "view", new KeyValuePair<string, string>("id", 12345.ToString()));
							int cameraCount = 0;
							if(viewNode != null)
							{
								foreach (XmlNodeInfor node in viewNode.ChildNodes)
								{
									if (node.NodeName == "button")
									{
										cameraCount++;
									}
								}
							}

							if (cameraCount == 9)
							{
								int DivisionNum = 36;
								string sStyle = "6x6";

								if(IsSMR5000)
								{
									DivisionNum = 16;
									sStyle = "4x4";
								}

								for (int j = 9; j < DivisionNum; j++)
								{
									XmlNodeInfor button = new XmlNodeInfor();
									button.NodeName = "button";
									button.Properties.Add("id", j.ToString());
									button.Properties.Add("cameraId", "");
									button.Properties.Add("nid", "");
									button.Properties.Add("nvrname", "");
									button.Properties.Add("url", "");
									button.Properties.Add("image", "");
									viewNode.ChildNodes.Add(button);
								}
								viewNode.Properties["style"] = sStyle;
								viewNode.Properties["division"] = DivisionNum.ToString();
								XmlUtil.UpdateNode(filePath, "view", new KeyValuePair<string, string>("id", 12345.ToString()), viewNode);

								StartUpdateViewConfig();
							}
						}
					}
					catch (Exception ex)
					{
						// A failure here is only logged, and loading continues with the file as it
						// is.
						Outputer.WriteLog("Alex.Morgan@InitializeViewConfigForAssignList@ChangeDefaultView", ex);
						
					}
					
					// All nodes are read after the possible update above, so the added buttons are
					// included.
					List<XmlNodeInfor> allNodes = XmlUtil.GetAllNodes(filePath);


					bool isExistDefaultAudioCamera = false;
					foreach (var xmlNodeInfor in allNodes)
					{
					    switch (xmlNodeInfor.NodeName)
					    {
					        case "Views":
					            foreach (XmlNodeInfor viewNode in xmlNodeInfor.ChildNodes)
					            {
					                ViewInfor view = CreateViewInfor(viewNode);

                                    // Views whose type needs a function for which IsHaveFunction
                                    // returns false are skipped. This leaves them out of viewList,
                                    // so sequences below cannot find them either.
                                    if (view.ViewType == ViewType.Sequence && IsHaveFunction(ModuleFunctionType.Sequence) == false)
                                    {
                                        continue;
                                    }
                                    else if (view.ViewType == ViewType.VideoWall && IsHaveFunction(ModuleFunctionType.TVWall) == false)
                                    {
                                        continue;
                                    }
                                    else if (view.ViewType == ViewType.ThirdPartWall && IsHaveFunction(ModuleFunctionType.ThirdPartWall) == false)
                                    {
                                        continue;
                                    }

					                viewList.Add(view);

					                // Only records whether any Live view contains the default
					                // audio camera. The break just ends this view's cell loop once
					                // the camera is found.
					                foreach (ViewCellInfor cell in view.ViewCells)
					                {
                                        if (playType == PlayType.Live)
                                        {
                                            if (cell.CameraId == DefaultAudioCameraId && cell.ServerId == DefaultAudioServerId)
                                            {
                                                if (!isExistDefaultAudioCamera)
                                                {
                                                    isExistDefaultAudioCamera = true;
                                                    break;
                                                }
                                            }
                                        }
					                }
					            }
					            break;
					        case "Sequences":
					            // Sequence entries are resolved against viewList as it stands, so
					            // an entry whose view was skipped, or whose Views node comes later
					            // in the file, is dropped.
					            foreach (XmlNodeInfor viewSeuqenceNode in xmlNodeInfor.ChildNodes)
					            {
					                ViewSequenceInfor viewSeuqence = new ViewSequenceInfor();
					                viewSeuqence.SequenceId = Convert.ToInt64(viewSeuqenceNode.Properties["id"]);
					                viewSeuqence.SequenceName = viewSeuqenceNode.Properties["name"];

					                foreach (XmlNodeInfor viewNode in viewSeuqenceNode.ChildNodes)
					                {
					                    long id = Convert.ToInt64(viewNode.Properties["id"]);
					                    ViewInfor view = viewList.Find(delegate(ViewInfor v) { return v.ViewId == id; });

					                    if (view != null)
					                    {
					                        // Each sequence entry gets a clone, so setting its
					                        // Interval and Index leaves the shared view unchanged.
					                        ViewInfor siqenceView = (ViewInfor) view.Clone();
					                        siqenceView.Interval = Convert.ToInt32(viewNode.Properties["interval"]);
					                        siqenceView.Index = Convert.ToInt32(viewNode.Properties["index"]);
					                        viewSeuqence.Views.Add(siqenceView);
					                    }
					                }

					                seuqenceList.Add(viewSeuqence);
					            }
					            break;
					        case "loacuser":
					            // Only the first loacuser node for a name is kept; later nodes
					            // with the same name are ignored.
					            if (accountViews != null)
					            {
					                string[] sViewId = xmlNodeInfor.Properties["userview"].Split(',');
					                List<string> lViewId = new List<string>();
					                lViewId.AddRange(sViewId);
					                if (!_accountViews.ContainsKey(xmlNodeInfor.Properties["name"]))
					                    _accountViews.Add(xmlNodeInfor.Properties["name"], lViewId);
					            }
					            break;
					    }
					}
					// Clears _defaultAudioServerId when no loaded view contains that camera.
					// Outside Live the flag is never set, so it is cleared every time.
					if(!isExistDefaultAudioCamera)
					{
						_defaultAudioServerId = string.Empty;
					}

					// For Surveillance_B_2G the account group is forced to GF_AGP_ADMIN, so the
					// filter below keeps every view.
					if (ProductType == ProductType.Surveillance_B_2G)
						_loginAccount.Group = "GF_AGP_ADMIN";

					if (playType == PlayType.Live)
					{
						// Other groups keep only the view ids that GetAccountViews returns. The
						// index moves on only when a view is kept. For example, views 1, 2 and 3
						// with "1" and "3" allowed leave 1 and 3, and each sequence's views are
						// filtered the same way.
						if (_loginAccount.Group != "GF_AGP_ADMIN" && _loginAccount.Group != "GF_AGP_POWER_USER")
						{
							List<string> viewIds = GetAccountViews();
							int index = 0; ;
							while (index < viewList.Count)
							{
								ViewInfor v = viewList[index];
								if (viewIds.Contains(v.ViewId.ToString()))
									index++;
								else
									viewList.RemoveAt(index);
							}

							foreach (ViewSequenceInfor x in seuqenceList)
							{
								ViewSequenceInfor sequence = x;
								index = 0;
								while (index < sequence.Views.Count)
								{
									ViewInfor v = sequence.Views[index];
									if (viewIds.Contains(v.ViewId.ToString()))
										index++;
									else
										sequence.Views.RemoveAt(index);
								}
							}
						}
					}
					Outputer.WriteLog("[Alex.Morgan@Environments]", "Throw LoadViewConfigSuccess Event");
					result = true;
				}
				else
				{
					Outputer.WriteLog("[Alex.Morgan@Environments]", "Throw LoadViewConfigFailure Event");
					result = false;
				}
			}
			catch (Exception exception)
			{
				Outputer.WriteLog("[Alex.Morgan@Environments]", exception);
			}
			finally
			{

				// The finally block runs even after an exception or a missing file. It groups the
				// views by type and keeps their relative order within each group; AddViewToList
				// inserts single views in the same order.
				List<ViewInfor> normalViewList = new List<ViewInfor>();
				List<ViewInfor> tVWallViewList = new List<ViewInfor>();
				List<ViewInfor> thirdPartWallViewList = new List<ViewInfor>();
				List<ViewInfor> sequenceList = new List<ViewInfor>();
				List<ViewInfor> mapList = new List<ViewInfor>();
				List<ViewInfor> otherList = new List<ViewInfor>();

				foreach (ViewInfor v in viewList)
				{
					if (v.ViewType == ViewType.Normal)
					{
						normalViewList.Add(v);
					}
					else if (v.ViewType == ViewType.ThirdPartWall)
					{
						thirdPartWallViewList.Add(v);
					}
					else if (v.ViewType == ViewType.VideoWall)
					{
						tVWallViewList.Add(v);
					}
					else if (v.ViewType == ViewType.Sequence)
					{
						sequenceList.Add(v);
					}
					else if (v.ViewType == ViewType.Map)
					{
						mapList.Add(v);
					}
                    else
                    {
                        otherList.Add(v);
                    }
				}
				viewList.Clear();

				viewList.AddRange(normalViewList.ToArray());
				viewList.AddRange(thirdPartWallViewList.ToArray());
				viewList.AddRange(tVWallViewList.ToArray());
				viewList.AddRange(sequenceList.ToArray());
				viewList.AddRange(mapList.ToArray());
				viewList.AddRange(otherList.ToArray());



				
				//Throw event after all data already assigned.
				if (throwLoadViewEvent)
				{
					// The event fires only when requested and SeriesName is not "NVR", after all
					// lists have their final contents.
					if(SeriesName != "NVR")
						OnLoadViewConfigSuccess(playType);
				}

			}
			return result;
		}

		/// <summary>
		/// id, name, style and division are read without a key check. type, interval, the map
		/// attributes, stream and PnpAreaInfor are read only when present.
		/// </summary>
		public static ViewInfor CreateViewInfor(XmlNodeInfor viewNode)
		{
			ViewInfor view = new ViewInfor();
			view.ViewId = Convert.ToInt64(viewNode.Properties["id"]);
			view.ViewName = viewNode.Properties["name"];

			//Assign default view multi language name when view configure file does not update.
			if (view.ViewId == 12345L || view.ViewId == 123456L)
			{
				view.ViewName = Adapter.GetValue("GF_CONTROL_DEFAULT");
			}
			view.Style = viewNode.Properties["style"];
			view.DivisionNum = Convert.ToInt32(viewNode.Properties["division"]);
			if (viewNode.Properties.ContainsKey("type"))
			{
				// Enum.Parse takes a member name or a numeric text; an unknown name throws
				// ArgumentException.
				view.ViewType = (ViewType)Enum.Parse(typeof(ViewType), viewNode.Properties["type"]);
			}
			if (view.ViewType == ViewType.Sequence)
			{

				if (viewNode.Properties.ContainsKey("interval"))
				{
					view.Interval = Convert.ToInt32(viewNode.Properties["interval"]);
				}
				else
				{
					// A sequence view without an interval attribute gets 30.
					view.Interval = 30;
				}
			}
			if (view.ViewType == ViewType.Map)
			{
				if (viewNode.Properties.ContainsKey("monitors"))
				{
					string sMonitorList = viewNode.Properties["monitors"];
					// The comma-separated monitors attribute replaces the whole MonitorList.
					string[] sMonitors = sMonitorList.Split(',');
					view.MonitorList.Clear();
					view.MonitorList.AddRange(sMonitors);
				}
				if (viewNode.Properties.ContainsKey("RowCount"))
				{
					view.RowCount = Convert.ToInt32(viewNode.Properties["RowCount"]);
				}
				if (viewNode.Properties.ContainsKey("ColumnCount"))
				{
					view.ColumnCount = Convert.ToInt32(viewNode.Properties["ColumnCount"]);
				}
                if (viewNode.Properties.ContainsKey("VideoStationID"))
                {
                    view.VideoStationID = viewNode.Properties["VideoStationID"];
                }
			}

			foreach (XmlNodeInfor cellNode in viewNode.ChildNodes)
			{
				ViewCellInfor cell = new ViewCellInfor();
				cell.Index = Convert.ToInt32(cellNode.Properties["id"]);
				cell.ServerId = cellNode.Properties["nid"];
				cell.URL = cellNode.Properties["url"];
				cell.Path = cellNode.Properties["image"];
				if (cellNode.Properties.ContainsKey("stream"))
				{
					cell.Stream = Convert.ToInt32(cellNode.Properties["stream"]);
				}
				string cameraId = cellNode.Properties["cameraId"];
				// An empty cameraId leaves CameraId at its default value. Cells blanked by
				// DeleteCameraInViewConfig take this path.
				if (cameraId != "") cell.CameraId = Convert.ToInt32(cameraId);

                if (cellNode.Properties.ContainsKey("PnpAreaInfor"))
                {
                    cell.PnpAreaInfor = cellNode.Properties["PnpAreaInfor"];
                }


				view.ViewCells.Add(cell);
			}
			return view;

		}

		#endregion

		#region View Styles

		/// <summary>
		/// Returns the first style whose name matches exactly, or null when none does.
		/// </summary>
		public static ViewStyleInfor GetViewStyle(string style, List<ViewStyleInfor> styleList)
		{
			return styleList.Find(delegate(ViewStyleInfor s) { return s.Style == style; });
		}

		public static int GetViewStyleDivisionNum(string style)
		{
			ViewStyleInfor viewStyle = GetViewStyle(style, _divisionStyleList);
			// An unknown style gives 0.
			return viewStyle == null ? 0 : viewStyle.DisisionNum;
		}

		/// <summary>
		/// Keeps the order InitializeViewConfigForAssignList sorts the views in: normal, third-party wall,
		/// video wall, sequence, map, then the others.
		/// </summary>
		private static void AddViewToList(List<ViewInfor> viewList, ViewInfor view)
		{
			// The rank is the type's position in this list, and any type not listed ranks after
			// all of them. For example, Map ranks 4 and any other type ranks 5.
			List<ViewType> order = new List<ViewType>(new ViewType[] { ViewType.Normal, ViewType.ThirdPartWall, ViewType.VideoWall, ViewType.Sequence, ViewType.Map });
			int rank = order.Contains(view.ViewType) ? order.IndexOf(view.ViewType) : order.Count;
			// Inserts before the first view of a higher rank, so the new view follows the views of
			// its own rank. Adding a VideoWall to [Normal, Normal, Map] inserts it at index 2.
			int index = viewList.FindIndex(delegate(ViewInfor v) { return (order.Contains(v.ViewType) ? order.IndexOf(v.ViewType) : order.Count) > rank; });
			if (index < 0)
				viewList.Add(view);
			else
				viewList.Insert(index, view);
		}

		#endregion

		#region Files From Domain

		/// <summary>
		/// Unzips into the Images folder under UserConfigPath. Success raises OnCameraIconChanged
		/// and failure goes through CameraIconDownloadFailure.
		/// </summary>
		public static void InitializeCameraIcons(string zipFilePath)
		{
			if (ZipUtil.UnZipFile(zipFilePath, FileManager.UserConfigPath + @"Images"))
				OnCameraIconChanged(new EventArgs());
			else
				CameraIconDownloadFailure();
		}

		public static void CameraIconDownloadFailure()
		{
			OnDownloadCameraIconFailure(new EventArgs());
		}

		/// <summary>
		/// On a Success result, EmapUtil unzips the files and the path of XmlEmap.xml is reported.
		/// Any other result code is passed on to OnDownloadEmapFailure.
		/// </summary>
		public static void InitializeEmapFiles(string zipFilePath, int result)
		{
			if (result == (int)DownloadFileResult.Success)
			{
				EmapUtil.unzipFile();
				OnDownloadEmapSuccess(FileManager.GetUserConfigFileName("XmlEmap.xml"));
			}
			else
				OnDownloadEmapFailure(result);
		}

		/// <summary>
		/// On a Success result, PlugImageUtil unzips the files and its image folder is reported.
		/// Any other result code is passed on to OnDownloadPlugimageFailure.
		/// </summary>
		public static void InitializePlugInFiles(string zipFilePath, int result)
		{
			if (result == (int)DownloadFileResult.Success)
			{
				PlugImageUtil.unzipFile();
				OnDownloadPlugimageSuccess(PlugImageUtil.GetPlugImageDir());
			}
			else
				OnDownloadPlugimageFailure(result);
		}

		/// <summary>
		/// Gives each camera of the logged-in servers the DIO areas of DIOAreaConfig.xml that name it.
		/// </summary>
		public static void InitDIOAreaInCameraInfor()
		{
			// A missing or unreadable file leaves areas empty, so every camera gets an empty list
			// and the update event still fires.
			string fileName = FileManager.GetUserConfigFileName("DIOAreaConfig.xml");
			List<DIOAreaInfor> areas = new List<DIOAreaInfor>();
			try
			{
				if (File.Exists(fileName))
				{
					using (FileStream stream = File.OpenRead(fileName))
						areas = (List<DIOAreaInfor>)new XmlSerializer(typeof(List<DIOAreaInfor>)).Deserialize(stream);
				}
			}
			catch (Exception ex)
			{
				Outputer.WriteLog("[Environments@InitDIOAreaInCameraInfor]", ex);
			}
			foreach (ServerInfor server in _loginServers)
			{
				foreach (CameraInfor camera in server.Cameras)
				{
					// FindAll builds a new list for each camera, matching both the server id and
					// the camera id.
					camera.DioAreaList = areas.FindAll(delegate(DIOAreaInfor a) { return a.ServerId == server.ServerId && a.CameraId == camera.CameraId; });
				}
			}
			OnUpdateDIOArea(new EventArgs());
		}

		#endregion
	}
}
