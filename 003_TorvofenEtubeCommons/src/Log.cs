/*
 * Turns calls into static events, one event per log kind (application, operation, communication,
 * warning, operation check, exception), so subscribers decide where entries go. Each method builds
 * a LogEventArgs through the matching factory and raises the event with a null sender; with no
 * subscriber, nothing is built or raised. The control helpers turn radio button, check box and
 * combo box changes into operation entries, naming the control by a title they find from a nearby
 * label or from the parent container.
 */
namespace Torvofen.EtubeCommons
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    /// <summary>
    /// ログ出力メソッドを含むクラスです。
    /// </summary>
    public class Log
    {
        /// <summary>
        /// アプリケーションのイベントを発行するタイミングで通知を受けるためのイベントです。
        /// </summary>
        public static event EventHandler<LogEventArgs> ApplicationLogged;

        /// <summary>
        /// ユーザの操作を通知するためのイベントです。
        /// </summary>
        public static event EventHandler<LogEventArgs> OperationLogged;

        public static event EventHandler<LogEventArgs> CommunicationLogged;

        public static event EventHandler<LogEventArgs> WarningLogged;

        public static event EventHandler<LogEventArgs> OperationCheckLogged;

        public static event EventHandler<LogEventArgs> ExceptionLogged;

        public static void ApplicationLog(string msg)
        {
            ApplicationLog(msg, false);
        }

        /// <summary>
        /// fwUupdate is passed unchanged to the event arguments; the overload without it passes
        /// false.
        /// </summary>
        public static void ApplicationLog(string msg, bool fwUupdate)
        {
            if (ApplicationLogged != null) {
                ApplicationLogged(null, LogEventArgs.CreateApplicationArgs(msg, fwUupdate));
            }
        }

        /// <summary>
        /// Passes an extra false argument to the factory that ApplicationLog does not pass.
        /// </summary>
        public static void PlainApplicationLog(string plainText)
        {
            if (ApplicationLogged != null)
            {
                ApplicationLogged(null, LogEventArgs.CreateApplicationArgs(plainText, false, false));
            }
        }

        public static void OperationLog(string msg)
        {
            // Uses a fixed application name as the target text.
            OperationLog("E-tube Project", msg);
        }

        public static void OperationLog(Control target, string msg)
        {
            // The target text comes from EtubeCommon.GetLogOccurrenceSiteText for the given
            // control.
            OperationLog(EtubeCommon.GetLogOccurrenceSiteText(target), msg);
        }

        public static void OperationLog(string target, string msg)
        {
            if (OperationLogged != null)
            {
                OperationLogged(null, LogEventArgs.CreateOperationArgs(target, msg));
            }
        }

        public static void PlainOperationLog(string plainText)
        {
            if (OperationLogged != null)
            {
                // The target is null here; the cast picks the string overload of the factory.
                OperationLogged(null, LogEventArgs.CreateOperationArgs((string)null, plainText, false));
            }
        }

        public static void CommunicationLog(string target, string msg)
        {
            if (CommunicationLogged != null)
            {
                CommunicationLogged(null, LogEventArgs.CreateCommunicationArgs(target, msg));
            }
        }

        public static void PlainCommunicationLog(string plainText)
        {
            if (CommunicationLogged != null)
            {
                CommunicationLogged(null, LogEventArgs.CreateCommunicationArgs((string)null, plainText, false));
            }
        }


        public static void WarningLog(string msg)
        {
            if (WarningLogged != null)
            {
                WarningLogged(null, LogEventArgs.CreateWarningArgs(msg));
            }
        }

        public static void OperationCheckLog(string target, string msg)
        {
            if (OperationCheckLogged != null)
            {
                OperationCheckLogged(null, LogEventArgs.CreateOperationCheckArgs(target, msg));
            }
        }

        public static void ExceptionLog(Exception ex)
        {
            // Reads the handler once into a local, so the null check and the call use the same
            // delegate even if a subscriber is removed in between.
            EventHandler<LogEventArgs> eh = ExceptionLogged;
            if (eh != null)
            {
                eh(null, LogEventArgs.CreateExceptionArgs(ex));
            }
        }

        public static void ExceptionLog(string exceptionKind, Exception ex)
        {
            EventHandler<LogEventArgs> eh = ExceptionLogged;
            if (eh != null)
            {
                eh(null, LogEventArgs.CreateExceptionArgs(exceptionKind, ex));
            }
        }

        public static void ExceptionLog(string exceptionKind, string message)
        {
            EventHandler<LogEventArgs> eh = ExceptionLogged;
            if (eh != null)
            {
                eh(null, LogEventArgs.CreateExceptionArgs(exceptionKind, message));
            }
        }

        /// <summary>
        /// Logs only when the button becomes checked; unchecking writes nothing. With title "Mode"
        /// and text "Auto", the entry reads "Select 'Mode' =&gt; 'Auto'." after both parts go
        /// through SanitizeControlText.
        /// </summary>
        public static void RadioButtonCheckedChangedLog(RadioButton rbn)
        {
            if (rbn != null)
            {
                String title = GetTitleText(rbn);
                if (rbn.Checked)
                {
                    if (!String.IsNullOrEmpty(title))
                    {
                        OperationLog(rbn, string.Format("Select '{0}' => '{1}'.", EtubeCommon.SanitizeControlText(title), EtubeCommon.SanitizeControlText(rbn.Text)));
                    }
                    else
                    {
                        OperationLog(rbn, string.Format("Select '{0}'.", EtubeCommon.SanitizeControlText(rbn.Text)));
                    }
                }
            }

        }

        /// <summary>
        /// Logs both states. The unchecked form reverses the order, for example "Uncheck 'Beep' of
        /// 'Sound'." for text "Beep" under title "Sound".
        /// </summary>
        public static void CheckBoxCheckedChangedLog(CheckBox chk)
        {
            if (chk != null)
            {
                String title = GetTitleText(chk);
                if (chk.Checked)
                {
                    if (!String.IsNullOrEmpty(title))
                    {
                        OperationLog(chk, string.Format("Check '{0}' => '{1}'.", EtubeCommon.SanitizeControlText(title), EtubeCommon.SanitizeControlText(chk.Text)));
                    }
                    else
                    {
                        OperationLog(chk, string.Format("Check '{0}'.", EtubeCommon.SanitizeControlText(chk.Text)));
                    }

                }
                else
                {
                    if (!String.IsNullOrEmpty(title))
                    {
                        OperationLog(chk, string.Format("Uncheck '{0}' of '{1}'.", EtubeCommon.SanitizeControlText(chk.Text), EtubeCommon.SanitizeControlText(title)));
                    }
                    else
                    {
                        OperationLog(chk, string.Format("Uncheck '{0}'.", EtubeCommon.SanitizeControlText(chk.Text)));
                    }
                }
            }
        }

        public static void ComboBoxSelectedIndexChangedLog(ComboBox cb)
        {
            if (cb != null)
            {
                // An empty combo box text writes no entry at all, even when a title exists.
                if (!String.IsNullOrEmpty(cb.Text))
                {
                    String title = GetTitleText(cb);
                    if (!String.IsNullOrEmpty(title))
                    {
                        OperationLog(cb, string.Format("Select '{0}' => '{1}'.", EtubeCommon.SanitizeControlText(title), EtubeCommon.SanitizeControlText(cb.Text)));
                    }
                    else
                    {
                        OperationLog(cb, string.Format("Select '{0}'.", EtubeCommon.SanitizeControlText(cb.Text)));
                    }
                }

            }
        }



        /// <summary>
        /// Walks back through the siblings, ordered by TabIndex, from the one just before the
        /// control. The first Label that ends left of the control and whose band from Top minus
        /// Height to Top plus Height holds the control's Top gives the title. For a label with Top
        /// 10 and Height 20, that band is any Top strictly between -10 and 30. The walk stops at
        /// the first sibling of another type, so a run of same-type controls shares the label
        /// before it.
        /// </summary>
        private static String GetTitleText(Control control)
        {
            String text = String.Empty;
            if (control != null)
            {
                Control parent = control.Parent;
                if (parent != null)
                {
                    Type crType = control.GetType();
                    List<Control> crtls = GetSubControlsInOrderTabIndex(parent);
                    // Matches by TabIndex, so the first sibling with an equal TabIndex is taken;
                    // with no match the index is -1 and the loop is skipped.
                    int index = crtls.FindIndex(x => control.TabIndex == x.TabIndex);
                    for (int i = index - 1; 0 <= i; i--)
                    {
                        if (crtls[i] is Label &&
                            crtls[i].Right < control.Left &&
                            (crtls[i].Top - crtls[i].Height) < control.Top && control.Top < (crtls[i].Top + crtls[i].Height))
                        {
                            text = crtls[i].Text;
                            break;
                        }
                        if (crtls[i].GetType() != crType)
                        {
                            break;
                        }
                    }
                    // With no label found, a parent with its own text supplies the title unless it
                    // is a Form or an ILogOccurrenceSite, which leave the title empty. A parent
                    // without text is searched the same way among its own siblings.
                    if (String.IsNullOrEmpty(text))
                    {
                        if (!String.IsNullOrEmpty(parent.Text))
                        {
                            if (!(parent is ILogOccurrenceSite) && !(parent is Form))
                            {
                                text = parent.Text;
                            }
                        }
                        else
                        {
                            text = GetTitleText(parent);
                        }
                    }
                }
            }
            return text;
        }

        private static List<Control> GetSubControlsInOrderTabIndex(Control control)
        {
            List<Control> ret = new List<Control>();
            foreach (Control cr in control.Controls)
            {
                ret.Add(cr);
            }
            // TabIndex cannot be negative, so the subtraction cannot overflow; the order of equal
            // TabIndex values is not fixed by List.Sort.
            ret.Sort((a, b) => a.TabIndex - b.TabIndex);
            return ret;
        }
    }
}
