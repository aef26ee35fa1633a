/*
 * Keeps the in-memory server, camera, view and sequence lists of the static Environments class in
 * step with the per-user XML config files, and raises change events after edits. Sequence and view
 * methods first write nodes into ViewConfig.xml or TVWallViewConfig.xml through XmlUtil, then swap
 * the matching entry in _sequences, _views or _tvWallViews, then raise an event, and many of them
 * call StartUpdateViewConfig or StartUpdateTVWallViewConfig afterwards. Server methods work on two
 * lists: _allServers for known servers and _loginServers for logged-in ones, and a domain logout
 * clears both. Camera removal can reset the default audio channel in SystemConfig.xml and hands
 * both view files to DeleteCameraInViewConfig.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using Veltario.NVR.CoreType;
using Veltario.NVR.CoreType.Entity;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.CoreType.PO;
using Veltario.NVR.CommonLibrary;
using Veltario.NVR.CommonLibrary.Entity;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.Common.Utility;
using Veltario.NVR.Common.Event;

namespace Veltario.NVR.Common.Biz
{
    public static partial class Environments
    {
        #region 公用方法

        /// <summary>
        /// Rebuilds the whole sequence set. It deletes the "Sequences" node from ViewConfig.xml and
        /// writes one "Sequence" node per entry with its "View" children. It then raises
        /// OnSequenceDeleted for each sequence in SequenceList whose id is missing from the new
        /// list. That check runs before _sequences is cleared and refilled, so the order of these
        /// steps matters. With an empty list no AddNode call runs, so no Sequence node is written
        /// back.
        /// </summary>
        public static void UpdateSequenceList(List<ViewSequenceInfor> listViewSeq)
        {
            string fileName = FileManager.GetUserConfigFileName("ViewConfig.xml");
            XmlUtil.DeleteNode(fileName, "Sequences");
            foreach (ViewSequenceInfor viewSeq in listViewSeq)
            {
                ViewSequenceInfor sequence = viewSeq;
                XmlNodeInfor sequenceNode = new XmlNodeInfor();
                sequenceNode.NodeName = "Sequence";
                sequenceNode.Properties.Add("id", sequence.SequenceId.ToString());
                sequenceNode.Properties.Add("name", sequence.SequenceName);
                List<XmlNodeInfor> childs = sequenceNode.ChildNodes;

                // Each view gets an "index" attribute taken from its position in the list, not
                // from its stored Index.
                for (int i = 0; i < sequence.Views.Count; i++)
                {
                    XmlNodeInfor item = new XmlNodeInfor();
                    item.NodeName = "View";
                    item.NodeValue = sequence.Views[i].ViewName;
                    item.Properties.Add("id", sequence.Views[i].ViewId.ToString());
                    item.Properties.Add("interval", sequence.Views[i].Interval.ToString());
                    item.Properties.Add("index", i.ToString());
                    childs.Add(item);
                    // The view object's own Index is overwritten to match the position just
                    // written. For example, views A, B and C are stored with indexes 0, 1 and 2
                    // both in the file and in memory, whatever their Index held before.
                    sequence.Views[i].Index = i;
                }
                XmlUtil.AddNode(fileName, "Sequences", sequenceNode);
            }
            #region 判斷事件
            // An old sequence counts as deleted only when no entry in the new list has its
            // SequenceId. For example, old ids {1,2,3} and new ids {1,3} raise OnSequenceDeleted
            // once, for 2. The inner loop has no break, but that does not change the result.
            foreach(var s in SequenceList)
            {
                bool isExist = false;
                for (int i = 0; i < listViewSeq.Count; i++)
                {
                    if (s.SequenceId == listViewSeq[i].SequenceId)
                    {
                        isExist = true;
                    }
                }
                if(!isExist)
                {
                    OnSequenceDeleted(s);
                }
            }
            #endregion
            // ViewSequenceInfor is a reference type, since the "as" cast below requires one. So
            // _sequences ends up holding the very objects the caller passed in, not copies. The
            // cast itself never changes the value, because the element type already matches.
            _sequences.Clear();
            foreach (ViewSequenceInfor s in listViewSeq)
            {
                ViewSequenceInfor sequence = s as ViewSequenceInfor;
                _sequences.Add(sequence);

            }
            // The list update event fires only after the file and _sequences both hold the new
            // set, so handlers that read either see the new state.
            OnSequenceListUpdate(listViewSeq);
            StartUpdateViewConfig();
        }

        /// <summary>
        /// Appends one sequence to the "Sequences" node and to _sequences, then raises
        /// OnSequenceAdded. Nothing checks whether a sequence with the same id already exists, in
        /// the file or in memory.
        /// </summary>
        public static void AddSequence(ViewSequenceInfor sequenceInfor)
        {
            string fileName = FileManager.GetUserConfigFileName("ViewConfig.xml");
            XmlNodeInfor sequenceNode = new XmlNodeInfor();
            sequenceNode.NodeName = "Sequence";
            sequenceNode.Properties.Add("id", sequenceInfor.SequenceId.ToString());
            sequenceNode.Properties.Add("name", sequenceInfor.SequenceName);
            List<XmlNodeInfor> childs = sequenceNode.ChildNodes;

            for (int i = 0; i < sequenceInfor.Views.Count; i++)
            {
                XmlNodeInfor item = new XmlNodeInfor();
                item.NodeName = "View";
                item.Properties.Add("id", sequenceInfor.Views[i].ViewId.ToString());
                item.Properties.Add("interval", sequenceInfor.Views[i].Interval.ToString());
                // Unlike UpdateSequenceList and UpdateSequence, this writes each view's stored
                // Index rather than renumbering by position. Whatever order the caller set is
                // kept.
                item.Properties.Add("index", sequenceInfor.Views[i].Index.ToString());
                item.NodeValue = sequenceInfor.Views[i].ViewName;
                childs.Add(item);
            }
            XmlUtil.AddNode(fileName, "Sequences", sequenceNode);
            _sequences.Add(sequenceInfor);
            OnSequenceAdded(sequenceInfor);
            StartUpdateViewConfig();
        }
        /// <summary>
        /// Linear scan of the logged-in servers using ordinal string equality on ServerId; false
        /// when no logged-in server has that id.
        /// </summary>
        public static bool IsLogin(string serverId)
        {
            foreach (var server in _loginServers)
            {
                if (server.ServerId == serverId)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The result of Remove is ignored, so OnLogoutNVRServer is raised even when the object was
        /// not in the login list.
        /// </summary>
        public static void RemoveLoginServer(ServerInfor serverInfor)
        {
            _loginServers.Remove(serverInfor);
            OnLogoutNVRServer(serverInfor);
        }

        /// <summary>
        /// Does nothing unless a domain is logged in. The domain logout is invoked by reflection on
        /// the static "LogoutDomainServer" method, with the domain and account as arguments.
        /// isLogoutNVR only decides whether each logged-in server's connection is destroyed. Both
        /// server lists are cleared and the logout event is raised either way. _loginAccount is
        /// left as it is.
        /// </summary>
        public static void RemoveLoginDomain(bool isLogoutNVR)
        {
            if (_loginDomain != null)
            {
                ReflectionUtil.InvokeStaticMethod(
                    DLL_DOMAIN_UTILITY,
                    CLASS_DOMAIN_UTIL,
                    "LogoutDomainServer", new object[] { _loginDomain, _loginAccount });
                // Clearing _loginDomain right after the logout call makes a second call a no-op,
                // because of the null check above.
                _loginDomain = null;
                if (isLogoutNVR)
                {
                    foreach (ServerInfor server in _loginServers)
                    {
                        ConnectFactory.DestroyConnect(server.ServerConnect);
                    }
                }
                _loginServers.Clear();
                _allServers.Clear();
                OnLogoutDomainServer(new EventArgs());
            }
        }
        /// <summary>
        /// Behaves like the overload called with true: the domain logout is followed by destroying
        /// every logged-in server's connection.
        /// </summary>
        public static void RemoveLoginDomain()
        {
            if (_loginDomain != null)
            {
                ReflectionUtil.InvokeStaticMethod(
                    DLL_DOMAIN_UTILITY,
                    CLASS_DOMAIN_UTIL,
                    "LogoutDomainServer", new object[] { _loginDomain, _loginAccount });
                _loginDomain = null;
                foreach (ServerInfor server in _loginServers)
                {
                    ConnectFactory.DestroyConnect(server.ServerConnect);
                }
                _loginServers.Clear();
                _allServers.Clear();
                OnLogoutDomainServer(new EventArgs());
            }
        }
        /// <summary>
        /// Variant used on close: the remote domain logout is sent only when the product type is
        /// MonitorCenter. Every other product type just drops local state and connections. It
        /// raises OnLogoutDomainServerForClose rather than OnLogoutDomainServer.
        /// </summary>
        public static void RemoveLoginDomainForClose()
        {
            if (_loginDomain != null)
            {
                if (Environments.ProductType == Veltario.NVR.CoreType.Enums.ProductType.MonitorCenter)
                {
                    ReflectionUtil.InvokeStaticMethod(
                   DLL_DOMAIN_UTILITY,
                   CLASS_DOMAIN_UTIL,
                   "LogoutDomainServer", new object[] { _loginDomain, _loginAccount });
                }
                _loginDomain = null;
                foreach (ServerInfor server in _loginServers)
                {
                    ConnectFactory.DestroyConnect(server.ServerConnect);
                }
                _loginServers.Clear();
                _allServers.Clear();
                OnLogoutDomainServerForClose(new EventArgs());
            }
        }
        /// <summary>
        /// Finds the first logged-in server with this id and delegates to
        /// RemoveLoginServer(ServerInfor), which removes it and raises the logout event.
        /// </summary>
        public static void RemoveLoginServer(string serverId)
        {
            foreach (ServerInfor loginServer in _loginServers)
            {
                if (loginServer.ServerId == serverId)
                {
                    Outputer.WriteLine("[ALEX.ROE@Environments]",
                                       "RemoveServerId -> {0} LoginServerId -> {1}",
                                       serverId,
                                       loginServer.ServerId);
                    RemoveLoginServer(loginServer);
                    // The break is needed: the delegated call removes an item from _loginServers
                    // while this loop is enumerating it, so the enumeration must not continue.
                    break;
                }
            }
        }

        /// <summary>
        /// Only empties the login list. Unlike the other removal paths, no connection is destroyed
        /// and no event is raised.
        /// </summary>
        public static void RemoveAllLoginServer()
        {
            _loginServers.Clear();
        }

        /// <summary>
        /// Removes the first server with this id from _allServers only and raises OnServerRemoved.
        /// The break ends enumeration right after the list changes. _loginServers is not touched.
        /// </summary>
        public static void RemoveServer(string serverId)
        {
            foreach (var serverInfor in _allServers)
            {
                if (serverInfor.ServerId == serverId)
                {
                    _allServers.Remove(serverInfor);
                    OnServerRemoved(serverInfor);
                    break;
                }
            }
        }

        /// <summary>
        /// Replaces the first logged-in entry with a matching ServerId by the given object.
        /// _allServers is unchanged, no event is raised, and nothing happens when no id matches.
        /// </summary>
        public static void UpdateServerInfor(ServerInfor serverInfor)
        {
            for (int i = 0; i < _loginServers.Count; i++)
            {
                if (_loginServers[i].ServerId == serverInfor.ServerId)
                {
                    _loginServers[i] = serverInfor;
                    break;
                }
            }
        }

        /// <summary>
        /// Renames every matching server in both lists, but OnServerUpdated is raised only for
        /// matches in the login list. A server that is known but not logged in is renamed silently.
        /// </summary>
        public static void UpdateServerInfor(string serverId, string serverName)
        {
            for (int i = 0; i < _allServers.Count; i++)
            {
                ServerInfor serverInfor = _allServers[i];
                if (serverInfor.ServerId == serverId)
                {
                    serverInfor.ServerName = serverName;
                }
            }

            for (int i = 0; i < _loginServers.Count; i++)
            {
                ServerInfor serverInfor = _loginServers[i];
                if (serverInfor.ServerId == serverId)
                {
                    serverInfor.ServerName = serverName;
                    OnServerUpdated(serverInfor);
                }
            }
        }

        /// <summary>
        /// Going offline first drops the server from the login list. Going online does not add it
        /// back. In both cases the entry found by GetServerInfor gets the new Onlined flag and
        /// OnServerOnlineStatusChanged is raised, provided it exists.
        /// </summary>
        public static void UpdateServerInfor(string serverId, bool isOnline)
        {
            if (!isOnline)
            {
                ServerInfor onlineServerInfor = GetLoginServer(serverId);
                if (onlineServerInfor != null)
                    _loginServers.Remove(onlineServerInfor);
            }
            ServerInfor serverInfor = GetServerInfor(serverId);
            if (serverInfor != null)
            {
                serverInfor.Onlined = isOnline;
                OnServerOnlineStatusChanged(serverInfor);
            }
        }

        /// <summary>
        /// Replaces the camera list contents in place, so code holding that list object sees the
        /// new cameras. Only the first logged-in server with the id is changed, and no event is
        /// raised.
        /// </summary>
        public static void UpdateCameraInfor(string serverId, List<CameraInfor> cameraInfors)
        {
            for (int i = 0; i < _loginServers.Count; i++)
            {
                if (_loginServers[i].ServerId == serverId)
                {
                    _loginServers[i].Cameras.Clear();
                    _loginServers[i].Cameras.AddRange(cameraInfors);
                    break;
                }
            }
        }
        /// <summary>
        /// Same in-place replacement as UpdateCameraInfor, applied to the server's IODevices list.
        /// </summary>
        public static void UpdateIODeviceInfor(string serverId, List<IODeviceInfor> cameraInfors)
        {
            for (int i = 0; i < _loginServers.Count; i++)
            {
                if (_loginServers[i].ServerId == serverId)
                {
                    _loginServers[i].IODevices.Clear();
                    _loginServers[i].IODevices.AddRange(cameraInfors);
                    break;
                }
            }
        }

        /// <summary>
        /// Renames a camera on the logged-in server with this id and raises OnCameraUpdated. The
        /// return ends both loops at the first camera match, so at most one camera is renamed.
        /// </summary>
        public static void UpdateCameraInfor(string serverId, int cameraId, string newName)
        {
            foreach (ServerInfor loginServer in _loginServers)
            {
                if (loginServer.ServerId == serverId)
                {
                    foreach (CameraInfor camera in loginServer.Cameras)
                    {
                        if (camera.CameraId == cameraId)
                        {
                            camera.CameraName = newName;
                            OnCameraUpdated(camera);
                            return;
                        }      
                    }
                }
            }
        }

        /// <summary>
        /// Swaps the whole camera object at its current position, keeping the list order. It
        /// returns silently if the server is not logged in or has no camera with that id.
        /// </summary>
        public static void UpdateCameraInfor(string serverId, CameraInfor cameraInfor)
        {
            ServerInfor serverInfor = GetLoginServer(serverId);
            if (serverInfor == null) return;
            for (int i = 0; i < serverInfor.Cameras.Count; i++)
            {
                CameraInfor camera = serverInfor.Cameras[i];
                if (camera.CameraId == cameraInfor.CameraId)
                {
                    serverInfor.Cameras[i] = cameraInfor;
                    OnCameraUpdated(cameraInfor);
                    break;
                }
            }
        }

        /// <summary>
        /// Writes a complete view, cells included. The play type chooses both the file and the
        /// in-memory list: TVWall uses TVWallViewConfig.xml and _tvWallViews, and anything else
        /// uses ViewConfig.xml and _views. Every list entry with the same ViewId is replaced, since
        /// the loop has no break. Any exception is caught and logged, so a failure in the XML step
        /// can leave the list already changed while the file is not.
        /// </summary>
        public static void UpdateView(ViewInfor view, PlayType playType)
        {
            try
            {
                string fileName = FileManager.GetUserConfigFileName("ViewConfig.xml");
                List<ViewInfor> lstView = _views;

                if (playType == PlayType.TVWall)
                {
                    fileName = FileManager.GetUserConfigFileName("TVWallViewConfig.xml");
                    lstView = _tvWallViews;
                }
                for (int i = 0; i < lstView.Count; i++)
                {
                    ViewInfor item = lstView[i];
                    if (item.ViewId == view.ViewId)
                    {
                        lstView[i] = view;
                    }
                }

                KeyValuePair<string, string> prKeyValue
                    = new KeyValuePair<string, string>("id", view.ViewId.ToString());

                // The existing node is looked up before the new one is built, so the later step
                // can choose between AddNode and RelplaceNode.
                XmlNodeInfor node = XmlUtil.GetNode(fileName, "view", prKeyValue);

                XmlNodeInfor viewNode = new XmlNodeInfor();
                viewNode.NodeName = "view";
                viewNode.Properties.Add("id", view.ViewId.ToString());
                viewNode.Properties.Add("name", view.ViewName);
                viewNode.Properties.Add("style", view.Style);
                // "division" records the number of cells when there are any, and otherwise
                // DivisionNum. For example, 9 cells with DivisionNum 4 store "9".
                if (view.ViewCells != null && view.ViewCells.Count != 0)
                    viewNode.Properties.Add("division", view.ViewCells.Count.ToString());
                else
                    viewNode.Properties.Add("division", view.DivisionNum.ToString());
                viewNode.Properties.Add("type", view.ViewType.ToString());
                viewNode.Properties.Add("interval", view.Interval.ToString());
                List<string> MonitorList = view.MonitorList;
                // Monitor ids are joined with commas and the trailing comma is cut. For example,
                // ["1","2"] becomes "1,2", and an empty list stays "".
                string strMonitors = "";
                foreach (string str in MonitorList)
                {
                    strMonitors = strMonitors + str + ",";
                }
                if (!string.IsNullOrEmpty(strMonitors))
                    strMonitors = strMonitors.Substring(0, strMonitors.Length - 1);
                viewNode.Properties.Add("monitors", strMonitors);
                viewNode.Properties.Add("RowCount", view.RowCount.ToString());
                viewNode.Properties.Add("ColumnCount", view.ColumnCount.ToString());
                viewNode.Properties.Add("VideoStationID", view.VideoStationID);

                if (view.ViewCells != null && view.ViewCells.Count != 0)
                {
                    foreach (ViewCellInfor v_InFor in view.ViewCells)
                    {
                        // A null cell still takes a tile slot: it becomes a blank button whose id
                        // is the number of buttons already added. For example, with cells [c0,
                        // null], the null one gets id "1".
                        if (v_InFor == null)
                        {
                            XmlNodeInfor itemNode = new XmlNodeInfor();
                            itemNode.NodeName = "button";
                            itemNode.Properties.Add("id", viewNode.ChildNodes.Count.ToString());
                            itemNode.Properties.Add("cameraId", "");
                            itemNode.Properties.Add("nid", "");
                            itemNode.Properties.Add("nvrname", "");
                            itemNode.Properties.Add("url", "");
                            itemNode.Properties.Add("image", "");
                            itemNode.Properties.Add("stream", "-1");    // an empty tile's stream, which the view's reader takes as a number
                            itemNode.Properties.Add("PnpAreaInfor", "");
                            viewNode.ChildNodes.Add(itemNode);
                            continue;
                        }

                        XmlNodeInfor buttonNode = new XmlNodeInfor();
                        buttonNode.NodeName = "button";
                        // Non-null cells use their own Index as the id, not their position in the
                        // list.
                        buttonNode.Properties.Add("id", v_InFor.Index.ToString());
                        if (v_InFor.CameraId == -1)
                            buttonNode.Properties.Add("cameraId", "");
                        else
                            buttonNode.Properties.Add("cameraId", v_InFor.CameraId.ToString());
                        buttonNode.Properties.Add("nid", v_InFor.ServerId);
                        // When the cell has a ServerId but that server is not logged in, no
                        // "nvrname" attribute is written at all, rather than an empty one.
                        if (!string.IsNullOrEmpty(v_InFor.ServerId))
                        {
                            if (GetLoginServer(v_InFor.ServerId) != null)
                                buttonNode.Properties.Add("nvrname", GetLoginServer(v_InFor.ServerId).ServerName);
                        }
                        else
                        {
                            buttonNode.Properties.Add("nvrname", "");
                        }
                        buttonNode.Properties.Add("url", v_InFor.URL);
                        buttonNode.Properties.Add("image", v_InFor.Path);
                        buttonNode.Properties.Add("stream", v_InFor.Stream.ToString());
                        buttonNode.Properties.Add("PnpAreaInfor", v_InFor.PnpAreaInfor);
                        viewNode.ChildNodes.Add(buttonNode);
                    }
                }
                // PlayType is set before the file write and the event, so handlers see it. It also
                // decides which refresh runs below.
                view.PlayType = playType;
                if (node == null)
                {
                    XmlUtil.AddNode(fileName, "Views", viewNode);
                }
                else
                {
                    XmlUtil.RelplaceNode(fileName, "view", prKeyValue, viewNode);
                }

                OnViewUpdated(new ViewUpdateEventArgs(view,view,"",""));
                // The follow-up config refresh happens only for the MonitorCenter product type.
                if (ProductType == ProductType.MonitorCenter)
                {
                    if (view.PlayType == PlayType.NVR)
                    {
                        StartUpdateViewConfig();
                    }
                    else if (view.PlayType == PlayType.TVWall)
                    {
                        StartUpdateTVWallViewConfig();
                    }
                }

            }
            catch (Exception exp)
            {
                Outputer.WriteLog("[Sam.Poe@UpdateView]", exp);
            }
        }

        /// <summary>
        /// Cell update for the normal (non-TV-wall) view set.
        /// </summary>
        public static void UpdateView(ViewInfor view, ViewCellInfor cell)
        {
            UpdateView(view, cell, PlayType.NVR);
        }

        /// <summary>
        /// Updates one tile of a view. If the view has no node yet, it creates one with DivisionNum
        /// buttons in which only the button at cell.Index is filled. Otherwise it edits the
        /// matching button of the stored node. Then the in-memory view is patched through
        /// view.UpdateView(cell), put back at the same list position, and OnViewUpdated is raised
        /// with the cell index.
        /// </summary>
        public static void UpdateView(ViewInfor view, ViewCellInfor cell, PlayType playType)
        {
            KeyValuePair<string, string> prKeyValue
                   = new KeyValuePair<string, string>("id", view.ViewId.ToString());
            string fileName = FileManager.GetUserConfigFileName("ViewConfig.xml");
            List<ViewInfor> lstView = _views;
            List<ViewSequenceInfor> sequences = _sequences;

            if (playType == PlayType.TVWall)
            {
                fileName = FileManager.GetUserConfigFileName("TVWallViewConfig.xml");
                lstView = _tvWallViews;
                sequences = _tvWallSequences;
            }

            XmlNodeInfor viewResult = XmlUtil.GetNode(fileName, "view", prKeyValue);
            XmlNodeInfor viewNode = new XmlNodeInfor();
            viewNode.NodeName = "view";
            viewNode.Properties.Add("id", view.ViewId.ToString());
            viewNode.Properties.Add("name", view.ViewName);
            viewNode.Properties.Add("style", view.Style);
            viewNode.Properties.Add("division", view.DivisionNum.ToString());
            viewNode.Properties.Add("type", view.ViewType.ToString());
            viewNode.Properties.Add("interval", view.Interval.ToString());
            List<string> MonitorList = view.MonitorList;
            string strMonitors = "";
            foreach (string str in MonitorList)
            {
                strMonitors = strMonitors + str + ",";
            }
            if (!string.IsNullOrEmpty(strMonitors))
                strMonitors = strMonitors.Substring(0, strMonitors.Length - 1);
            viewNode.Properties.Add("monitors", strMonitors);
            viewNode.Properties.Add("RowCount", view.RowCount.ToString());
            viewNode.Properties.Add("ColumnCount", view.ColumnCount.ToString());
            viewNode.Properties.Add("VideoStationID", view.VideoStationID);
            // New node path: for example, DivisionNum 4 and cell.Index 2 give buttons "0" to "3",
            // with only "2" holding the camera. If cell.Index is outside 0..DivisionNum-1, every
            // button is blank. No "stream" attribute is written on this path.
            if (viewResult == null)
            {
                List<XmlNodeInfor> childNodes = viewNode.ChildNodes;
                for (int i = 0; i < view.DivisionNum; i++)
                {
                    XmlNodeInfor node = new XmlNodeInfor();
                    node.NodeName = "button";
                    if (i == cell.Index)
                    {
                        node.Properties.Add("id", i.ToString());
                        if (cell.CameraId == -1)
                            node.Properties.Add("cameraId", "");
                        else
                            node.Properties.Add("cameraId", cell.CameraId.ToString());
                        node.Properties.Add("nid", cell.ServerId);
                        if (!string.IsNullOrEmpty(cell.ServerId) && GetLoginServer(cell.ServerId) != null)
                            node.Properties.Add("nvrname", GetLoginServer(cell.ServerId).ServerName);
                        else
                            node.Properties.Add("nvrname", "");
                        node.Properties.Add("url", cell.URL);
                        node.Properties.Add("image", cell.Path);
                        childNodes.Add(node);
                    }
                    else
                    {
                        node.Properties.Add("id", i.ToString());
                        node.Properties.Add("cameraId", "");
                        node.Properties.Add("nid", "");
                        node.Properties.Add("nvrname", "");
                        node.Properties.Add("url", "");
                        node.Properties.Add("image", "");
                        childNodes.Add(node);
                    }
                    // The attribute is added after the node joined childNodes. That still reaches
                    // the written node, because the list holds the same object.
                    node.Properties.Add("PnpAreaInfor", i == cell.Index ? cell.PnpAreaInfor : "");
                }
                XmlUtil.AddNode(fileName, "Views", viewNode);
            }
            else
            {
                XmlNodeInfor newNode = XmlUtil.GetNode(fileName, "view", new KeyValuePair<string, string>("id", view.ViewId.ToString()));
                List<XmlNodeInfor> ll = newNode.ChildNodes;
                for (int j = 0; j < ll.Count; j++)
                {
                    // Buttons are matched by comparing the stored "id" text with cell.Index as
                    // text. For example, Index 3 matches "3" but not "03".
                    if (ll[j].Properties["id"] == cell.Index.ToString())
                    {
                        if (cell.CameraId == -1)
                            ll[j].Properties["cameraId"] = "";
                        else
                            ll[j].Properties["cameraId"] = cell.CameraId.ToString();
                        ll[j].Properties["nid"] = cell.ServerId;
                        if (string.IsNullOrEmpty(cell.ServerId))
                            ll[j].Properties["nvrname"] = "";
                        else
                        {
                            // If the cell's server is not logged in, "nvrname" keeps whatever
                            // value the file already had.
                            if (GetLoginServer(cell.ServerId) != null)
                            {
                                ll[j].Properties["nvrname"] = GetLoginServer(cell.ServerId).ServerName;
                            }
                        }
                        ll[j].Properties["url"] = cell.URL;
                        ll[j].Properties["image"] = cell.Path;
                        // Buttons written before "stream" and "PnpAreaInfor" were stored lack
                        // those attributes. These branches add them when missing instead of
                        // assigning through the indexer.
                        if(ll[j].Properties.ContainsKey("stream"))
                        {
                            ll[j].Properties["stream"] = cell.Stream.ToString();
                        }
                        else
                        {
                            ll[j].AddProperty("stream", cell.Stream.ToString());
                        }
                        if (ll[j].Properties.ContainsKey("PnpAreaInfor"))
                        {
                            ll[j].Properties["PnpAreaInfor"] = cell.PnpAreaInfor;
                        }
                        else
                        {
                            ll[j].AddProperty("PnpAreaInfor", cell.PnpAreaInfor);
                        }
                    }
                }
                XmlUtil.UpdateNode(fileName, "view", new KeyValuePair<string, string>("id", view.ViewId.ToString()), newNode);
            }

            // The in-memory swap, the PlayType update and the event happen only when the view is
            // already in the chosen list. A view that was only written to the file raises no
            // OnViewUpdated.
            for (int i = 0; i < lstView.Count; i++)
            {
                ViewInfor item = lstView[i];
                if (item.ViewId == view.ViewId)
                {
                    view.UpdateView(cell);
                    lstView.RemoveAt(i);
                    lstView.Insert(i, view);
                    view.PlayType = playType;
                    OnViewUpdated(new ViewUpdateEventArgs(view, cell.Index, "", ""));
                    break;
                }
            }

            if (ProductType == ProductType.MonitorCenter)
            {
                if (playType == PlayType.NVR)
                {
                    StartUpdateViewConfig();
                }
                else if (view.PlayType == PlayType.TVWall)
                {
                    StartUpdateTVWallViewConfig();
                }
            }
        }

        /// <summary>
        /// Renames a view. Here the file and list are chosen by view.PlayType rather than by a
        /// parameter. XmlUtil.UpdateNode gets a node carrying only the new "name" for the "view"
        /// element. The "View" elements keyed by the same id, which are the entries that sequences
        /// write with the view id, get the new name as their text.
        /// </summary>
        public static void UpdateView(ViewInfor view, string oldViewName, string wideName)
        {
            string fileName = FileManager.GetUserConfigFileName("ViewConfig.xml");
            List<ViewInfor> lstView = _views;
            if (view.PlayType == PlayType.TVWall)
            {
                fileName = FileManager.GetUserConfigFileName("TVWallViewConfig.xml");
                lstView = _tvWallViews;
            }

            XmlNodeInfor viewNode = new XmlNodeInfor();
            XmlNodeInfor sequence = new XmlNodeInfor();
            KeyValuePair<string, string> prKeyValue
                = new KeyValuePair<string, string>("id", view.ViewId.ToString());

            viewNode.Properties.Add("name", view.ViewName);

            sequence.NodeName = "View";
            sequence.NodeValue = view.ViewName;

            XmlUtil.UpdateNode(fileName, "view", prKeyValue, viewNode);

            XmlUtil.UpdateNode(fileName, "View", prKeyValue, sequence);

            // The list entry is replaced at the same position. The event carries the new name, the
            // old name and wideName, so handlers can match on either name.
            for (int i = 0; i < lstView.Count; i++)
            {
                ViewInfor item = lstView[i];
                if (item.ViewId == view.ViewId)
                {
                    lstView.RemoveAt(i);
                    lstView.Insert(i, view);
                    OnViewUpdated(new ViewUpdateEventArgs(view, view.ViewName, oldViewName, wideName));
                    break;
                }
            }

            if (ProductType == ProductType.MonitorCenter)
            {
                if (view.PlayType == PlayType.NVR)
                {
                    StartUpdateViewConfig();
                }
                else if (view.PlayType == PlayType.TVWall)
                {
                    StartUpdateTVWallViewConfig();
                }
            }
        }

        /// <summary>
        /// Replaces one sequence. Its old "Sequence" node is deleted by id and a rebuilt one is
        /// appended, so in the file it moves to the end of "Sequences". Views are renumbered by
        /// position, as in UpdateSequenceList. The file is rewritten even when the id is not in
        /// _sequences, but OnSequenceUpdated is raised only when it is.
        /// </summary>
        public static void UpdateSequence(ViewSequenceInfor sequence)
        {
            string fileName = FileManager.GetUserConfigFileName("ViewConfig.xml");
            XmlUtil.DeleteNode(fileName, "Sequence",
                 new KeyValuePair<string, string>("id",
                                                  sequence.SequenceId.ToString()));
            XmlNodeInfor sequenceNode = new XmlNodeInfor();
            sequenceNode.NodeName = "Sequence";
            sequenceNode.Properties.Add("id", sequence.SequenceId.ToString());
            sequenceNode.Properties.Add("name", sequence.SequenceName);
            List<XmlNodeInfor> childs = sequenceNode.ChildNodes;
            for (int i = 0; i < sequence.Views.Count; i++)
            {
                XmlNodeInfor item = new XmlNodeInfor();
                item.NodeName = "View";
                item.NodeValue = sequence.Views[i].ViewName;
                item.Properties.Add("id", sequence.Views[i].ViewId.ToString());
                item.Properties.Add("interval", sequence.Views[i].Interval.ToString());
                item.Properties.Add("index", i.ToString());
                childs.Add(item);
                sequence.Views[i].Index = i;
            }
            XmlUtil.AddNode(fileName, "Sequences", sequenceNode);
            // The old entry is removed and the new one appended, so memory order changes too. For
            // example, updating 2 in [1,2,3] gives [1,3,2].
            for (int i = 0; i < _sequences.Count; i++)
            {
                ViewSequenceInfor tempSequence = _sequences[i];
                if (sequence.SequenceId == tempSequence.SequenceId)
                {
                    _sequences.RemoveAt(i);
                    _sequences.Add(sequence);
                    OnSequenceUpdated(sequence);
                    break;
                }
            }

            StartUpdateViewConfig();
        }

        /// <summary>
        /// 当domain管理者退出domain时，删除viewconfig里与该domain下的server关联的view
        /// </summary>
        /// <param name="serverId">serverid</param>
        public static void NVRExitDomainDeleteView(string serverId, PlayType playType)
        {
            // If the chosen view file does not exist, the method returns before touching either
            // file, so the default audio channel is also left unchanged.
            string systemFileName = FileManager.GetUserConfigFileName("SystemConfig.xml");
            string viewFileName = "";
            if (playType == PlayType.NVR)
                viewFileName = FileManager.GetUserConfigFileName("ViewConfig.xml");
            else if (playType == PlayType.TVWall)
                viewFileName = FileManager.GetUserConfigFileName("TVWallViewConfig.xml"); 
            
            if (!File.Exists(viewFileName))
                return;
            bool isUpdate = false;

            //刪除audio channel設定
            XmlNodeInfor DefultChannelNode = XmlUtil.GetNode(systemFileName, "Default-Channel");
            // The default audio channel is cleared whenever it points at the departing server,
            // whatever camera it names. cameraId is reset to "-1" and serverId to empty.
            if (serverId == DefaultAudioServerId )
            {
                DefultChannelNode.Properties["serverId"] = string.Empty;
                DefultChannelNode.Properties["cameraId"] = "-1";
                XmlUtil.UpdateNode(systemFileName, "Default-Channel", DefultChannelNode);
            }

            // All view nodes are read, the whole "Views" node is deleted, and every view is added
            // back after editing. The file is rewritten even when no tile matched. isUpdate only
            // decides whether the refresh runs.
            List<XmlNodeInfor> listView = XmlUtil.GetAllNodes(viewFileName, "Views");
            XmlUtil.DeleteNode(viewFileName, "Views");
            for (int i = 0; i < listView.Count; i++)
            {
                for (int j = 0; j < listView[i].ChildNodes.Count; j++)
                {
                    // A tile on the departing server loses its cameraId, nid, nvrname, url and
                    // image, while its "stream" and "PnpAreaInfor" stay. For example, with tiles
                    // on servers "A" and "B" and serverId "A", only the first tile is blanked.
                    if (listView[i].ChildNodes[j].Properties["nid"] == serverId)
                    {
                        listView[i].ChildNodes[j].Properties["cameraId"] = "";
                        listView[i].ChildNodes[j].Properties["nid"] = "";
                        listView[i].ChildNodes[j].Properties["nvrname"] = "";
                        listView[i].ChildNodes[j].Properties["url"] = "";
                        listView[i].ChildNodes[j].Properties["image"] = "";
                        isUpdate = true;
                    }
                }
            }
            for (int k = 0; k < listView.Count; k++)
            {
                XmlNodeInfor node = new XmlNodeInfor();
                node = listView[k];
                XmlUtil.AddNode(viewFileName, "Views", node);
            }

            if (isUpdate)
            {
                if (playType == PlayType.NVR)
                    StartUpdateViewConfig();
                else if (playType == PlayType.TVWall)
                    StartUpdateTVWallViewConfig();
            }
        }
        #region 当camera状态改变/移除时

        /// <summary>
        /// Removes one camera. The default audio channel is reset only when both its server id and
        /// camera id match. The view files are cleaned and the camera removed only when it is found
        /// on a logged-in server. Otherwise only the audio reset can have happened. Exceptions are
        /// logged and not rethrown.
        /// </summary>
        public static void DeleteCamera(string serverId, int cameraId)
        {
            try
            {
                string systemFileName = FileManager.GetUserConfigFileName("SystemConfig.xml");
                string viewFileName = FileManager.GetUserConfigFileName("ViewConfig.xml");
                string tvWallFileName = FileManager.GetUserConfigFileName("TVWallViewConfig.xml");
                //刪除鏡頭時audio資訊也要修改
                XmlNodeInfor DefultChannelNode = XmlUtil.GetNode(systemFileName, "Default-Channel");
                if (serverId == DefaultAudioServerId && cameraId == DefaultAudioCameraId)
                {
                    DefultChannelNode.Properties["serverId"] = string.Empty;
                    DefultChannelNode.Properties["cameraId"] = "-1";
                    XmlUtil.UpdateNode(systemFileName, "Default-Channel", DefultChannelNode);                   
                }
                foreach (ServerInfor server in _loginServers)
                {
                    foreach(CameraInfor camera in server.Cameras)
                    {
                        // The match uses the camera's Owner.ServerId rather than the id of the
                        // server being scanned.
                        if (camera.CameraId == cameraId && camera.Owner.ServerId == serverId)
                        {
                            DeleteCameraInViewConfig(viewFileName, cameraId, serverId);
                            DeleteCameraInViewConfig(tvWallFileName, cameraId, serverId);
                            ///在鏡頭被刪除時移除所有與之相關的view也移除相對應的事件私訊或處理
                            server.Cameras.Remove(camera);
                            OnCameraDeleted(camera);
                            if (ProductType == ProductType.MonitorCenter)
                            {
                                StartUpdateViewConfig();
                                if (EnableTVWall)
                                    StartUpdateTVWallViewConfig();
                            }
                            // Returning right after server.Cameras.Remove ends both loops, so
                            // enumeration never continues over the changed camera list. At most
                            // one camera is removed per call.
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Sam.Poe@Environments]", ex);
            }
        }

        /// <summary>
        /// Only passes both view files to DeleteCameraInViewConfig. The in-memory camera lists, the
        /// audio setting, events and config refresh are not touched. Exceptions are logged.
        /// </summary>
        public static void DeleteCameraForVideoStation(string serverId, int cameraId)
        {
            try
            {
                string systemFileName = FileManager.GetUserConfigFileName("SystemConfig.xml");
                string viewFileName = FileManager.GetUserConfigFileName("ViewConfig.xml");
                string tvWallFileName = FileManager.GetUserConfigFileName("TVWallViewConfig.xml");
            
                DeleteCameraInViewConfig(viewFileName, cameraId, serverId);
                DeleteCameraInViewConfig(tvWallFileName, cameraId, serverId);
            }
            catch (Exception ex)
            {
                Outputer.WriteLog("[Sam.Poe@Environments]", ex);
            }
        }
        #endregion
        #endregion
    }
}
