/*
 * Declares the controls of a playback panel: buttons, labels, a trackbar, a cue panel and a speed
 * list box. It also holds playback state (start, end and play times, cue in and out values, a
 * server address and id, a download state) and four download callback fields. Dispose releases the
 * components container before handing off to ModuleBase.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.CommonLibrary.Biz;
namespace Veltario.NVR.Common.Controls
{
    public partial class MediaPlayer : ModuleBase, ILoadLanguage

    {
        private Panel pnlController;
        private CommonLibrary.Controls.PictureButton ptbSave;
        private CommonLibrary.Controls.PictureButton ptbEnable;
        private CommonLibrary.Controls.PictureButton ptbNext;
        private CommonLibrary.Controls.PictureButton ptbPre;

        private CommonLibrary.Controls.PictureButton ptbAsc;
        private CommonLibrary.Controls.PictureButton ptbDesc;
        private CommonLibrary.Controls.PictureButton ptbPlay;
        private CommonLibrary.Controls.CustomLabel lblSpeed;
        private CommonLibrary.Controls.CustomLabel lblTime;
        private CommonLibrary.Controls.EnhancedTrackBar tkbPlay;
        private Panel pnlContainer;
        private CommonLibrary.Controls.PictureButton ptbOut;
        private CommonLibrary.Controls.PictureButton ptbIn;
        private CommonLibrary.Controls.CustomLabel lblStartTime;
        private CommonLibrary.Controls.CustomLabel label4;
        private CommonLibrary.Controls.CustomLabel lblEndTime;
        private CommonLibrary.Controls.CustomLabel label1;
        private CommonLibrary.Controls.PictureButton ptbStop;
        private Panel pnlCue;
        private CommonLibrary.Controls.PictureButton ptbCue;
        private CommonLibrary.Controls.PictureButton ptbCapture;
        private CommonLibrary.Controls.PictureButton ptbBackPlay;
        private CommonLibrary.Controls.CustomLabel lblCue;
        private CommonLibrary.Controls.PictureButton ptbSpeedleft;
        private Panel pnlSpeedList;
        private ListBox ltbSpeed;
        private CommonLibrary.Controls.PictureButton ptbSpeedright;
        private DownControl _dct;

        private CommonLibrary.Controls.PictureButton ptbFrameByFrame;
        private CommonLibrary.Controls.PictureButton ptbFrame;
        /// <summary>
        /// The cue-in and cue-out points are stored as plain ints, separate from the DateTime
        /// fields that hold the start and end times.
        /// </summary>
        private int _cueInValue;
        private int _cueOutValue;
        private ViewControl _vct;
        private CoreType.Enums.DownloadStateType _downloadType;
        private string _serverIp;
        private int _seconds;
        private string _serverId;
        private System.DateTime _endTime;
        private System.DateTime _startTime;
        private System.DateTime _startPlayTime;
        private System.DateTime _eventOcTome;
        private int X;
        private int Y;

        private Event.ViewControlEventHandler _downloading;

        /// <summary>
        /// Download callbacks are kept in fields so they can be handed on or invoked later. Their
        /// delegate types differ, and the failure callback's type is the only one whose name says
        /// it returns a Boolean.
        /// </summary>
        private DelegateOfDoubleIntString _downloadedCallBack;
        private DelegateOfDoubleIntReturnBoolean _downloadFaileCallBack;
        private DelegateOfTripleIntDateTime _downloadingCallBack;
        private DelegateOfDoubleIntString _downloadDataReadyCallBack;

        protected override void Dispose(bool disposing)
        {
            // The components container is released only on an explicit Dispose (disposing is
            // true), not during finalization. The null check covers the case where no container
            // was ever created.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // This call runs on both paths, so ModuleBase's own cleanup is never skipped.
            base.Dispose(disposing);
        }
    }
}
