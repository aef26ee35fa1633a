/*
 * Bundles everything one download request needs into a single object: the replay type, the view
 * and download indexes, the file item and file name, and four callbacks named for downloading,
 * success, failure and data ready. The constructor stores each argument as given, and the class
 * exposes them through getters only, so the values cannot change after construction.
 */
using Veltario.NVR.CommonLibrary.Biz;
using Veltario.NVR.CoreType.Enums;

namespace Veltario.NVR.Common.Utility
{
    /// <summary>
    /// Declared without an access modifier, so it is internal to its assembly.
    /// </summary>
    class DownloadParameterInfor
    {

        private ReplayType _replayType;
        private int _viewIndex;
        private int _downIndex;
        private string _fileItem;
        private string _fileName;
        /// <summary>
        /// Any of the four callbacks may be null; the constructor passes them through unchecked and
        /// the getters return them unchanged.
        /// </summary>
        private DelegateOfTripleIntDateTime _downloadingCallBack = null;
        /// <summary>
        /// The success and data-ready callbacks share one delegate type, so either could be passed
        /// in the other's slot without a compile error.
        /// </summary>
        private DelegateOfDoubleIntString _downloadSuccessCallBack = null;
        private DelegateOfDoubleIntReturnBoolean _downloadFailureCallBack = null;
        private DelegateOfDoubleIntString _downloadedDataRedayCallBack = null;

        /// <summary>
        /// No argument is validated; null strings and callbacks are kept as they are.
        /// </summary>
        public DownloadParameterInfor(ReplayType replayType, int viewIndex, int downIndex,
            string fileItem, string fileName, DelegateOfTripleIntDateTime downloadingCallBack,
            DelegateOfDoubleIntString downloadSuccessCallBack, DelegateOfDoubleIntReturnBoolean downloadFailureCallBack,
            DelegateOfDoubleIntString downloadedDataRedayCallBack)
        {
            _replayType = replayType;
            _viewIndex = viewIndex;
            _downIndex = downIndex;
            _fileItem = fileItem;
            _fileName = fileName;
            _downloadingCallBack = downloadingCallBack;
            _downloadSuccessCallBack = downloadSuccessCallBack;
            _downloadFailureCallBack = downloadFailureCallBack;
            _downloadedDataRedayCallBack = downloadedDataRedayCallBack;
        }
        
        public ReplayType ReplayType
        {
            get
            {
                return _replayType;
            }
        }

        public int ViewIndex
        {
            get
            {
                return _viewIndex;
            }
        }
        
        public int DownIndex
        {
            get
            {
                return _downIndex;
            }
        }
        
        public string FileItem
        {
            get
            {
                return _fileItem;
            }
        }
        
        public string FileName
        {
            get
            {
                return _fileName;
            }
        }
        
        public DelegateOfTripleIntDateTime DownloadingCallBack
        {
            get
            {
                return _downloadingCallBack;
            }
        }

        public DelegateOfDoubleIntString DownloadSuccessCallBack
        {
            get
            {
                return _downloadSuccessCallBack;
            }
        }

        public DelegateOfDoubleIntReturnBoolean DownloadFailureCallBack
        {
            get
            {
                return _downloadFailureCallBack;
            }
        }

        public DelegateOfDoubleIntString DownloadedDataRedayCallBack
        {
            get
            {
                return _downloadedDataRedayCallBack;
            }
        }
    }

}
