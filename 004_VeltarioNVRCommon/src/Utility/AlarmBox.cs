/*
 * Displays localized alert dialogs and returns the user's choice. Each public Show overload first
 * resolves the message text. That text is a resource key built from a numeric id, optionally
 * formatted with arguments, or literal text. The overload then sets the static caption and icon
 * from the AlarmType, reads the caption through GetMessageTitle, builds a MessageFrom and hands it
 * to ShowDialog. ShowDialog moves the call onto the UI thread when needed, picks an owner window,
 * shows the form modally and disposes it. Because the title is read from static state, that state
 * must be set before GetMessageTitle in every overload.
 */
using System;
using System.Windows.Forms;
using Veltario.NVR.CoreType.Enums;
using Veltario.NVR.Common.Forms;
using Veltario.NVR.CommonLibrary.Utility;
using Veltario.NVR.Common.Biz;
using Veltario.NVR.I18N;

namespace Veltario.NVR.Common.Utility
{
    /// <summary>
    /// All members are static, and the caption and icon settings live in static fields between the
    /// setup step and the title lookup.
    /// </summary>
    public class AlarmBox
    {
        /// <summary>
        /// Holds the resource key of the caption, set per alarm type and read by GetMessageTitle.
        /// It is ThreadStatic, so each thread keeps its own value, while _buttons and _icon are
        /// shared by all threads.
        /// </summary>
        [ThreadStatic]
        private static string _caption = "AB_CAP_WARNING";
        private static MessageBoxButtons _buttons = MessageBoxButtons.OK;
        private static MessageBoxIcon _icon = MessageBoxIcon.Warning;

        #region Public Method

        /// <summary>
        /// Uses the warning caption via ResetVariables and passes AlarmType.WARNING to the form.
        /// </summary>
        public static DialogResult Show(int messageId)
        {
            ResetVariables();
            MessageFrom messageFrom = new MessageFrom(GetMessageContent(messageId), GetMessageTitle(), AlarmType.WARNING);
            return ShowDialog(messageFrom);
        }

        public static DialogResult Show(int messageId, AlarmType alarmType)
        {
            MatchVariables(alarmType);
            MessageFrom messageFrom = new MessageFrom(GetMessageContent(messageId), GetMessageTitle(), alarmType);
            return ShowDialog(messageFrom);
        }

        /// <summary>
        /// Shows literal text with no resource lookup; timer goes to MessageFrom as its fourth
        /// argument.
        /// </summary>
        public static DialogResult Show(string message, int timer, AlarmType alarmType)
        {
            MatchVariables(alarmType);
            MessageFrom messageFrom = new MessageFrom(message, GetMessageTitle(), alarmType, timer);
            return ShowDialog(messageFrom);
        }

        /// <summary>
        /// messageIcon is assigned after MatchVariables so that the alarm type's default icon does
        /// not overwrite it.
        /// </summary>
        public static DialogResult Show(int messageId, AlarmType alarmType, MessageBoxIcon messageIcon)
        {
            MatchVariables(alarmType);
            _icon = messageIcon;
            MessageFrom messageFrom = new MessageFrom(GetMessageContent(messageId), GetMessageTitle(), alarmType);
            return ShowDialog(messageFrom);
        }

        /// <summary>
        /// The resource text is used as a composite format string; string.Format throws
        /// FormatException if it references an index beyond args.
        /// </summary>
        public static DialogResult Show(int messageId, AlarmType alarmType, params object[] args)
        {
            string msg = string.Format(GetMessageContent(messageId), args);
            MatchVariables(alarmType);
            MessageFrom messageFrom = new MessageFrom(msg, GetMessageTitle(), alarmType);
            return ShowDialog(messageFrom);
        }

        public static DialogResult Show(int messageId, int timer, AlarmType alarmType, params object[] args)
        {
            string msg = string.Format(GetMessageContent(messageId), args);
            MatchVariables(alarmType);
            MessageFrom messageFrom = new MessageFrom(msg, GetMessageTitle(), alarmType, timer);
            return ShowDialog(messageFrom);
        }

        public static DialogResult Show(int messageId, int timer, AlarmType alarmType)
        {
            string msg = GetMessageContent(messageId);
            MatchVariables(alarmType);
            MessageFrom messageFrom = new MessageFrom(msg, GetMessageTitle(), alarmType, timer);
            return ShowDialog(messageFrom);
        }

        public static DialogResult Show(string message, AlarmType alarmType)
        {
            MatchVariables(alarmType);
            MessageFrom messageFrom = new MessageFrom(message, GetMessageTitle(), alarmType);
            return ShowDialog(messageFrom);
        }

        /// <summary>
        /// Goes through the owner-aware ShowDialog, which falls back to automatic owner selection
        /// when owner is null.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, int messageId, AlarmType alarmType)
        {
            string msg = GetMessageContent(messageId);
            MatchVariables(alarmType);
            MessageFrom messageFrom = new MessageFrom(msg, GetMessageTitle(), alarmType);
            return ShowDialog(messageFrom, owner);
        }

        public static DialogResult Show(IWin32Window owner, int messageId, AlarmType alarmType, params object[] args)
        {
            string msg = string.Format(GetMessageContent(messageId), args);
            MatchVariables(alarmType);
            MessageFrom messageFrom = new MessageFrom(msg, GetMessageTitle(), alarmType);
            return ShowDialog(messageFrom, owner);
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Builds the lookup key from "AB_" plus messageId, passed through StringUtil.PadLeft with
        /// width 4 and '0', then resolves it with Adapter.GetValue.
        /// </summary>
        private static string GetMessageContent(int messageId)
        {
            return Adapter.GetValue(string.Format("AB_{0}", StringUtil.PadLeft(messageId, 4, '0')));
        }

        /// <summary>
        /// Relies on _caption already holding the key for the current alarm type.
        /// </summary>
        private static string GetMessageTitle()
        {
            return Adapter.GetValue(_caption);
        }

        /// <summary>
        /// Restores the warning defaults; MatchVariables calls it first so no setting from an
        /// earlier call carries into the next.
        /// </summary>
        private static void ResetVariables()
        {
            _buttons = MessageBoxButtons.OK;
            _icon = MessageBoxIcon.Exclamation;
            _caption = "AB_CAP_WARNING";
        }

        private static void MatchVariables(AlarmType alarmType)
        {
            ResetVariables();

            // Types without a case here, such as WARNING, keep the defaults from ResetVariables;
            // QUESTION is the only case that switches _buttons to YesNo.
            switch (alarmType)
            {
                case AlarmType.ERROR:
                    _icon = MessageBoxIcon.Hand;
                    _caption = "AB_CAP_ERROR";
                    break;
                case AlarmType.NOTIFICATION:
                    _icon = MessageBoxIcon.Asterisk;
                    _caption = "AB_CAP_NOTIFICATION";
                    break;
                case AlarmType.QUESTION:
                    _icon = MessageBoxIcon.Question;
                    _caption = "AB_CAP_QUESTION";
                    _buttons = MessageBoxButtons.YesNo;
                    break;
                case AlarmType.NONE:
                    _icon = MessageBoxIcon.None;
                    _caption = "AB_CAP_NONE";
                    break;
            }
        }

        /// <summary>
        /// Shows mf modally on the UI thread and returns its DialogResult. When called from another
        /// thread, it re-invokes itself through Environments.MainForm.Invoke and returns that
        /// result.
        /// </summary>
        private static DialogResult ShowDialog(MessageFrom mf)
        {
            try
            {
                if (Environments.MainForm != null && Environments.MainForm.InvokeRequired)
                {
                    DelegateOfDialog d = new DelegateOfDialog(ShowDialog);
                    return (DialogResult)Environments.MainForm.Invoke(d, mf);
                }
                else
                {
                    Form frmrelatedto = null;

                    FormCollection frms = Application.OpenForms;
                    // Walks the open forms from the last opened backwards. It takes the first
                    // top-level form as owner, or else the parent of a child form whose parent is
                    // TopMost.
                    for (int i = frms.Count - 1; i >= 0; i--)
                    {
                        Form frm = frms[i];
                        if (frm.TopLevel)
                        {
                            frmrelatedto = frm;
                            Outputer.WriteLine("[Alex.Doe@AlarmBox@ShowDialog]", "{0}, {1}", frm.GetType().Name, frm.TopLevel);
                            break;
                        }
                        else if (frm.ParentForm != null && frm.ParentForm.TopMost)
                        {
                            frmrelatedto = frm.ParentForm;
                            break;
                        }
                    }
                    // With no candidate owner found, the dialog is shown without an owner.
                    if (frmrelatedto != null)
                    {
                        DialogResult dr = mf.ShowDialog(frmrelatedto);
                        if (frmrelatedto.TopMost)
                        {
                            frmrelatedto.TopMost = true;
                        }
                        return dr;
                    }
                    else
                    {
                        return mf.ShowDialog();
                    }
                }
            }
            catch (Exception)
            {
                // Any exception during the invoke or the owner search falls back to showing the
                // dialog without an owner.
                return mf.ShowDialog();
            }
            finally
            {
                // Disposes the form only when the current thread can access it directly.
                if (!mf.InvokeRequired)
                {
                    mf.Dispose();
                }
            }
        }

        /// <summary>
        /// Uses the given owner when present. If the owner is a Control created on another thread,
        /// the whole call re-runs on that thread via Invoke, and the inner call shows and disposes
        /// the form.
        /// </summary>
        private static DialogResult ShowDialog(MessageFrom mf, IWin32Window owner)
        {
            if (owner == null)
            {
                return ShowDialog(mf);
            }
            Control ownerControl = owner as Control;
            if (ownerControl != null && ownerControl.InvokeRequired)
            {
                return (DialogResult)ownerControl.Invoke(new Func<DialogResult>(() => ShowDialog(mf, owner)));
            }
            try
            {
                return mf.ShowDialog(owner);
            }
            finally
            {
                // The finally block disposes the form on this path even when ShowDialog throws.
                mf.Dispose();
            }
        }

        #endregion
    }
}
