/*
 * Keeps the state of the recorded video files (replay files) that the client fetches from the NVR
 * servers, and the pool of downloader controls (DownControl) that fetch them. A replay file is named
 * by its item "server:camera:year:month:day:hour:minute" and lies, without its ".video" extension,
 * at FileManager's path for that item: a download in progress is Downloading, a finished one
 * Downloaded, and a file found on disk without a download of this run is Cached. Files of a local
 * server (the client runs on the NVR) are read where they are and never downloaded.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.CommonLibrary.Biz;
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.Common.Utility
{
    public static class ReplayFileManager
    {
        private const int INITIAL_POOL_SIZE = 4;
        private const string VIDEO_EXTENSION = ".video";
        private static readonly object _gate = new object();
        private static readonly Dictionary<string, DownloadStateType> _fileStatus = new Dictionary<string, DownloadStateType>();
        private static readonly List<DownControl> _downControlPool = new List<DownControl>();
        private static Form _poolOwner;

        /// <summary>
        /// The form that holds the downloader controls, so that their events come on its thread.
        /// </summary>
        public static void SetPoolOwner(Form owner)
        {
            _poolOwner = owner;
        }

        /// <summary>
        /// Replaces the downloader controls by new ones on the pool owner.
        /// </summary>
        public static void InitializeDownControlPool()
        {
            lock (_gate)
            {
                foreach (DownControl dct in _downControlPool)
                {
                    dct.StopDownload();
                    DownControlFactory.DestroyDownControlObject(dct);
                }
                _downControlPool.Clear();
                for (int i = 0; i < INITIAL_POOL_SIZE; i++) _downControlPool.Add(CreateDownControl());
            }
        }

        /// <summary>
        /// A downloader control that is not fetching a file; the pool grows when all are busy.
        /// </summary>
        public static DownControl GetFreeDownControl()
        {
            lock (_gate)
            {
                foreach (DownControl dct in _downControlPool)
                {
                    if (!dct.IsDisposed && (string.IsNullOrEmpty(dct.FileName) || Status(dct.FileName) != DownloadStateType.Downloading))
                        return dct;
                }
                DownControl created = CreateDownControl();
                _downControlPool.Add(created);
                return created;
            }
        }

        private static DownControl CreateDownControl()
        {
            DownControl dct = DownControlFactory.CreateDownControlObject();
            if (_poolOwner != null && !_poolOwner.IsDisposed)
                _poolOwner.Controls.Add(dct);
            else
                dct.CreateControl();
            return dct;
        }

        /// <summary>
        /// The replay file of an item, without extension.
        /// </summary>
        public static string GenerateReplayFileName(string fileItem, int streamNo)
        {
            string fileName = FileManager.GenerateReplayFileName(fileItem, true, streamNo);
            return fileName.EndsWith(VIDEO_EXTENSION) ? fileName.Substring(0, fileName.Length - VIDEO_EXTENSION.Length) : fileName;
        }

        public static string GenerateReplayFilePath(string serverId, int cameraId, int streamNo)
        {
            return FileManager.GenerateReplayFilePath(serverId, cameraId, streamNo);
        }

        public static void AddReplayFileStatus(string fileName)
        {
            lock (_gate) _fileStatus[fileName] = DownloadStateType.Downloading;
        }

        public static void UpdateReplayFileStatus(string fileName)
        {
            lock (_gate) _fileStatus[fileName] = DownloadStateType.Downloaded;
        }

        public static void RemoveReplayFileStatus(string fileName)
        {
            lock (_gate) _fileStatus.Remove(fileName);
        }

        private static DownloadStateType Status(string fileName)
        {
            DownloadStateType status;
            if (_fileStatus.TryGetValue(fileName, out status)) return status;
            return File.Exists(fileName + VIDEO_EXTENSION) ? DownloadStateType.Cached : DownloadStateType.NotDownload;
        }

        /// <summary>
        /// The state of an item's replay file: for a local server InComplete when the file is there,
        /// else NotFind; for a remote one Downloading, Downloaded, Cached or NotDownload.
        /// </summary>
        public static DownloadStateType GetReplayFileStatus(string fileItem, out string fileName, bool isLocal, int streamNo)
        {
            fileName = GenerateReplayFileName(fileItem, streamNo);
            if (isLocal)
                return File.Exists(fileName + VIDEO_EXTENSION) ? DownloadStateType.InComplete : DownloadStateType.NotFind;
            lock (_gate) return Status(fileName);
        }

        /// <summary>
        /// As GetReplayFileStatus, for saving a clip: a complete file, downloaded or found, is Cached.
        /// </summary>
        public static DownloadStateType GetReplayFileStatusForVideoClip(string fileItem, out string fileName, bool isLocal, int streamNo)
        {
            DownloadStateType status = GetReplayFileStatus(fileItem, out fileName, isLocal, streamNo);
            if (status == DownloadStateType.Downloaded || status == DownloadStateType.InComplete) return DownloadStateType.Cached;
            return status;
        }

        public static DownloadStateType GetReplayFileStatus(ReplayType replayType, string fileItem, out string fileName, VIDEO_TYPE videoType, int downIndex,
            DelegateOfTripleIntDateTime downloadingCallBack, DelegateOfDoubleIntString downloadedCallBack,
            DelegateOfDoubleIntReturnBoolean downloadFailureCallBack, DelegateOfDoubleIntString downloadDataReadyCallBack,
            bool isLocal, ViewControl vct, int second)
        {
            return GetReplayFileStatus(replayType, fileItem, out fileName, (int)videoType, downIndex, downloadingCallBack, downloadedCallBack,
                downloadFailureCallBack, downloadDataReadyCallBack, isLocal, vct, second);
        }

        /// <summary>
        /// Makes an item's replay file ready for the tile: a file that is there (local, downloaded or
        /// cached) is loaded into the tile and gives DataReady (local) or Downloaded; one being fetched
        /// gives Downloading; otherwise a free downloader starts fetching it from the given second,
        /// reporting to the callbacks with the view and download indexes, and Downloading is returned.
        /// A local file that is not there is NotFind.
        /// </summary>
        public static DownloadStateType GetReplayFileStatus(ReplayType replayType, string fileItem, out string fileName, int viewIndex, int downIndex,
            DelegateOfTripleIntDateTime downloadingCallBack, DelegateOfDoubleIntString downloadedCallBack,
            DelegateOfDoubleIntReturnBoolean downloadFailureCallBack, DelegateOfDoubleIntString downloadDataReadyCallBack,
            bool isLocal, ViewControl vct, int second)
        {
            int streamNo = vct != null ? vct.GetStreamNo() : 0;
            DownloadStateType status = GetReplayFileStatus(fileItem, out fileName, isLocal, streamNo);
            switch (status)
            {
                case DownloadStateType.NotFind:
                case DownloadStateType.Downloading:
                    return status;
                case DownloadStateType.InComplete:
                    LoadIntoViewControl(vct, fileItem);
                    return DownloadStateType.DataReady;
                case DownloadStateType.Downloaded:
                case DownloadStateType.Cached:
                    LoadIntoViewControl(vct, fileItem);
                    return DownloadStateType.Downloaded;
            }
            StartDownload(replayType, fileItem, viewIndex, downIndex, downloadingCallBack, downloadedCallBack, downloadFailureCallBack,
                downloadDataReadyCallBack, vct, second, streamNo);
            return DownloadStateType.Downloading;
        }

        /// <summary>
        /// Fetches an item's replay file again, whatever is known of it.
        /// </summary>
        public static DownloadStateType StartDownloadFixedFile(ReplayType replayType, string fileItem, out string fileName, int viewIndex, int downIndex,
            DelegateOfTripleIntDateTime downloadingCallBack, DelegateOfDoubleIntString downloadedCallBack,
            DelegateOfDoubleIntReturnBoolean downloadFailureCallBack, DelegateOfDoubleIntString downloadDataReadyCallBack,
            bool isLocal, ViewControl vct, int second)
        {
            int streamNo = vct != null ? vct.GetStreamNo() : 0;
            fileName = GenerateReplayFileName(fileItem, streamNo);
            if (isLocal)
                return File.Exists(fileName + VIDEO_EXTENSION) ? DownloadStateType.DataReady : DownloadStateType.NotFind;
            RemoveReplayFileStatus(fileName);
            StartDownload(replayType, fileItem, viewIndex, downIndex, downloadingCallBack, downloadedCallBack, downloadFailureCallBack,
                downloadDataReadyCallBack, vct, second, streamNo);
            return DownloadStateType.Downloading;
        }

        private static void StartDownload(ReplayType replayType, string fileItem, int viewIndex, int downIndex,
            DelegateOfTripleIntDateTime downloadingCallBack, DelegateOfDoubleIntString downloadedCallBack,
            DelegateOfDoubleIntReturnBoolean downloadFailureCallBack, DelegateOfDoubleIntString downloadDataReadyCallBack,
            ViewControl vct, int second, int streamNo)
        {
            DownControl dct = GetFreeDownControl();
            dct.ReplayType = replayType;
            dct.NeverSyncPlayback = vct != null && vct.NeverSyncPlayback;
            dct.RegisteCallBack(downloadingCallBack, downloadedCallBack, downloadFailureCallBack, downloadDataReadyCallBack);
            if (vct != null) vct.DownControl = dct;
            dct.StartDownload(fileItem, viewIndex, downIndex, second, streamNo);
        }

        /// <summary>
        /// Stops the downloads made for a view.
        /// </summary>
        public static void StopDownload(int viewIndex)
        {
            List<DownControl> stopping = new List<DownControl>();
            lock (_gate)
            {
                foreach (DownControl dct in _downControlPool)
                {
                    if (dct.ViewIndex == viewIndex && !string.IsNullOrEmpty(dct.FileName) && Status(dct.FileName) == DownloadStateType.Downloading)
                        stopping.Add(dct);
                }
            }
            foreach (DownControl dct in stopping) dct.StopDownload();
        }

        /// <summary>
        /// Loads the replay file of an item of the tile's play list into the tile.
        /// </summary>
        private static void LoadIntoViewControl(ViewControl vct, string fileItem)
        {
            if (vct == null) return;
            string[] item = fileItem.Split(SpliterSign.SPLITE_SIGN_COLON);
            int fileIndex = vct.GetFileIndex(item[0], item[1], item[2], item[3], item[4], item[5], item[6]);
            if (fileIndex >= 0) vct.InitializePlayBack(fileIndex);
        }
    }
}
