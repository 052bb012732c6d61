/*
 * Gives each control on one target form its own keyboard access key, written as an ampersand in
 * the control text. SetTargetForm must run first, because it creates the lists that the other
 * methods read and change. SetAllMnemonic works in a fixed order: extra high-priority controls,
 * then buttons, check boxes, radio buttons and input labels found on the form, then extra
 * low-priority controls. Each control without a key gets the first free letter or digit of its own
 * text, else of its registered English text, else of the fixed A–Z, 1–9, 0 list, added in
 * parentheses. All state is static and shared, and used characters are tracked so that no two
 * controls share one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Torvofen.EtubeCommons
{
    /// <summary>
    /// Mnemonic processing class.
    /// </summary>
    public static class MnemonicControl
    {
        /// <summary>
        /// AlphabetNumber character.
        /// </summary>
        private static List<string> MnemonicStrList = new List<string>(
            new string[]
            {
                "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z",
                "1", "2", "3", "4", "5", "6", "7", "8", "9", "0"
            });
        /// <summary>
        /// Add a mnemonic list.
        /// </summary>
        private static List<AppendedItem> AppendedStrList = null;

        /// <summary>
        /// Prohibition of use mnemonic list.
        /// </summary>
        private static List<string> ProhibitionStrList = new List<string>();

        /// <summary>
        /// English list.
        /// </summary>
        private static List<EnglishItem> EnglishStrList = null;
        /// <summary>
        /// Target form.
        /// </summary>
        private static Control TargetForm = null;

        /// <summary>
        /// The Control with the highest priority.
        /// </summary>
        private static List<Control> ExtraHighPriorityControlList = new List<Control>();
        /// <summary>
        /// The Control with the lowest priority.
        /// </summary>
        private static List<Control> ExtraLowPriorityControlList = new List<Control>();
        /// <summary>
        /// Controls excluded from Mnemonic processing.
        /// </summary>
        private static List<Control> ExtraNonPriorityControlList = new List<Control>();

        /// <summary>
        /// Form to be subject to Mnemonic processing is set.
        /// </summary>
        /// <param name="form">Form to be subject to Mnemonic processing.</param>
        public static void SetTargetForm(Control form)
        {
            // Replacing both lists forgets every earlier assignment and English text, while the
            // prohibited characters and the excluded controls stay in force.
            TargetForm = form;
            AppendedStrList = new List<AppendedItem>();
            EnglishStrList = new List<EnglishItem>();
            ClearExtraHighControls();
            ClearExtraLowControls();
        }

        /// <summary>
        /// Set the highest priority control.
        /// </summary>
        /// <param name="ctrl">Highest priority control.</param>
        public static void AddExtraHighPriorityControl(Control ctrl)
        {
            ExtraHighPriorityControlList.Add(ctrl);
        }
        /// <summary>
        /// Set the lowest priority control.
        /// </summary>
        /// <param name="ctrl">Lowest priority control.</param>
        public static void AddExtraLowPriorityControl(Control ctrl)
        {
            ExtraLowPriorityControlList.Add(ctrl);
        }
        /// <summary>
        /// Set the control that excludes Mnemonic processing.
        /// </summary>
        /// <param name="ctrl">Control excluded from Mnemonic processing.</param>
        public static void AddExtraNonPriorityControl(Control ctrl)
        {
            ExtraNonPriorityControlList.Add(ctrl);
        }

        /// <summary>
        /// Clear the the highest priority control.
        /// </summary>
        public static void ClearExtraHighControls()
        {
            ExtraHighPriorityControlList.Clear();
        }
        /// <summary>
        /// Clear the lowest priority control.
        /// </summary>
        public static void ClearExtraLowControls()
        {
            ExtraLowPriorityControlList.Clear();
        }
        /// <summary>
        /// Clear the control that excludes Mnemonic processing.
        /// </summary>
        public static void ClearExtraNonControls()
        {
            ExtraNonPriorityControlList.Clear();
        }


        /// <summary>
        /// All Mnemonic information that has been set is cleared.
        /// </summary>
        public static void ClearControls()
        {
            // Every entry before index i belongs to a kept control, so RemoveAll only takes out
            // entries at i or later; i-- makes the loop look again at whatever entry moved into
            // slot i.
            for (int i = 0; i < AppendedStrList.Count; i++)
            {
                if (ExtraHighPriorityControlList.Contains(AppendedStrList[i].control) || ExtraLowPriorityControlList.Contains(AppendedStrList[i].control))
                {
                    continue;
                }
                Control target = AppendedStrList[i].control;
                EnglishStrList.RemoveAll(c => c.control == target);
                AppendedStrList.RemoveAll(c => c.control == target);
                i--;
            }
        }
        /// <summary>
        /// Prohibition Mnemonic character is set
        /// </summary>
        /// <param name="str">Prohibition Mnemonic character.</param>
        public static void AddProhibitionStr(string str)
        {
            // Only the key character found in str is stored; a string without one adds nothing.
            string mnemonic = EtubeCommon.GetMnemonic(str);
            if (mnemonic != null)
            {
                ProhibitionStrList.Add(mnemonic);
            }
        }
        /// <summary>
        /// Prohibition Mnemonic character is deleted.
        /// </summary>
        public static void DelProhibitionStr()
        {
            ProhibitionStrList = new List<string>();
        }

        /// <summary>
        /// Add appended item.
        /// </summary>
        /// <param name="control">Target control.</param>
        public static void AddAppendedStrList(Control control)
        {
            // Reserves the character already present in a control's text, so that no other control
            // gets it later.
            string mnemonic = EtubeCommon.GetMnemonic(control.Text);
            if (mnemonic != null)
            {
                AppendedItem appendedItem = new AppendedItem();
                appendedItem.control = control;
                appendedItem.mnemonic = mnemonic;
                AppendedStrList.Add(appendedItem);
            }
        }
        /// <summary>
        /// Remove appended item.
        /// </summary>
        /// <param name="control">Target control.</param>
        public static void RemoveAppendedStrList(Control control)
        {
            string mnemonic = EtubeCommon.GetMnemonic(control.Text);
            if (mnemonic != null)
            {
                AppendedItem appendedItem = new AppendedItem();
                appendedItem.control = control;
                appendedItem.mnemonic = mnemonic;
                // Struct equality compares both fields, so an entry is removed only if it holds
                // this control with the character found in its current text; if the text changed,
                // nothing is removed.
                AppendedStrList.Remove(appendedItem);
            }
        }

        /// <summary>
        /// Add English item.
        /// </summary>
        /// <param name="control">Target control.</param>
        /// <param name="English">English text.</param>
        public static void AddEnglishItem(Control control, string English)
        {
            // Drops any earlier English text first, so a control never has more than one.
            RenameEnglishItem(control);
            EnglishItem englishItem = new EnglishItem();
            englishItem.control = control;
            englishItem.english = English;
            EnglishStrList.Add(englishItem);
        }
        /// <summary>
        /// The English items of the specified control are deleted.
        /// </summary>
        /// <param name="control">Control of rename.</param>
        public static void RenameEnglishItem(Control control)
        {
            EnglishStrList.RemoveAll(c => c.control == control);
        }

        /// <summary>
        /// All Mnemonic information is deleted.
        /// </summary>
        public static void ClearAllMnemonic()
        {
            List<Controls> controls = new List<Controls>();
            // Only the texts change; AppendedStrList keeps its entries, so those characters stay
            // taken for other controls until ClearControls or SetTargetForm runs.
            GetAllControls(0, TargetForm, controls);
            foreach(Controls item in controls)
            {
                item.control.Text = EtubeCommon.RemoveMnemonic(item.control.Text);
            }
            Control control;
            foreach (Control item2 in ExtraHighPriorityControlList)
            {
                control = item2;
                control.Text = EtubeCommon.RemoveMnemonic(control.Text);
            }
            foreach (Control item2 in ExtraLowPriorityControlList)
            {
                control = item2;
                control.Text = EtubeCommon.RemoveMnemonic(control.Text);
            }
        }

        /// <summary>
        /// Automatic Mnemonic is appended to specified control.
        /// </summary>
        /// <param name="control">Target control.</param>
        public static void SetControlMnemonic(Control control)
        {
            // A control whose text already has a key is left alone, and its character is not
            // recorded here.
            if (!isSetMnemonic(control.Text))
            {
                SetMnemonic(control);
                Console.WriteLine(control.Name + " : " + control.Text);
            }
        }
        /// <summary>
        /// Automatic Mnemonic is appended to all applicable controls.
        /// </summary>
        public static void SetAllMnemonic()
        {
            SetAllMnemonic(false);
        }
        /// <summary>
        /// Automatic Mnemonic is appended to all applicable controls.
        /// </summary>
        public static void SetAllMnemonic(bool isClear)
        {
            // Does nothing until SetTargetForm has supplied a form.
            if (TargetForm == null)
            {
                return;
            }
            Console.WriteLine("SetAllMnemonic()");
            Action<Control> action = delegate (Control c)
            {
                if (!isSetMnemonic(c.Text))
                {
                    SetMnemonic(c);
                    Console.WriteLine(c.Name + " : " + c.Text);
                }
            };
            Control control;
            // Order decides who wins a character: high-priority controls, then the form's controls
            // in sorted order, then low-priority controls.
            foreach (Control item in ExtraHighPriorityControlList)
            {
                control = item;
                action(control);
            }
            List<Controls> controls = new List<Controls>();
            GetAllControls(0, TargetForm, controls);
            foreach (Controls item in controls)
            {
                action(item.control);
            }
            foreach (Control item in ExtraLowPriorityControlList)
            {
                control = item;
                action(control);
            }
        }

        /// <summary>
        /// Acquisition of the controls excluded from Mnemonic processing.
        /// </summary>
        /// <returns>Controls excluded from Mnemonic processing.</returns>
        public static List<Control> GetNonMnemonicControls()
        {
            return ExtraNonPriorityControlList;
        }

        /// <summary>
        /// Acquisition control group Mnemonic of the processing target.
        /// </summary>
        /// <returns>Control group Mnemonic of the processing target.</returns>
        public static List<Control> GetMnemonicControls()
        {
            // Lists the same controls in the same order that SetAllMnemonic processes them, minus
            // the excluded ones.
            List<Controls> controls = new List<Controls>();
            GetAllControls(0, TargetForm, controls);
            List<Control> returnAllControls = new List<Control>();
            Control c;
            foreach (Control item in ExtraHighPriorityControlList)
            {
                c = item;
                returnAllControls.Add(c);
            }
            foreach (Controls item in controls)
            {
                returnAllControls.Add(item.control);
            }
            foreach (Control item in ExtraLowPriorityControlList)
            {
                c = item;
                returnAllControls.Add(c);
            }
            foreach (Control item in ExtraNonPriorityControlList)
            {
                c = item;
                returnAllControls.Remove(c);
            }
            return returnAllControls;
        }


        /// <summary>
        /// Acquisition of all controls.
        /// </summary>
        /// <param name="level">Level.</param>
        /// <param name="top">Control of the parent.</param>
        /// <param name="controls">Control group.</param>
        private static void GetAllControls(int level, Control top, List<Controls> controls)
        {
            Controls controlsItem;
            Control control;
            // Buttons, check boxes and radio buttons with text are collected, as are labels. Any
            // other control, or one of these with empty text, is searched as a container.
            foreach (Control control2 in top.Controls)
            {
                if ((control2 is Button || control2 is CheckBox || control2 is RadioButton) && control2.Text != "")
                {
                    controlsItem = new Controls();
                    controlsItem.level = level + 1;
                    controlsItem.control = control2;
                    controls.Add(controlsItem);
                }
                else if (control2 is Label && control2.Text != "")
                {
                    // A label counts only when the next control in tab order within the same
                    // parent is an editable TextBox, a ComboBox or a NumericUpDown, because the
                    // label's key moves focus to that input. Labels failing this check are neither
                    // collected nor searched.
                    control = top.GetNextControl(control2, true);
                    if ((control is TextBox && !((TextBox)control).ReadOnly) || control is ComboBox || control is NumericUpDown)
                    {
                        controlsItem = new Controls();
                        controlsItem.level = level + 1;
                        controlsItem.control = control2;
                        controls.Add(controlsItem);
                    }
                }
                else
                {
                    GetAllControls(level + 1, control2, controls);
                }
            }
            Controls controlsItem2;
            // Sorting runs once, in the top-level call, after the whole tree has been collected.
            if (level == 0)
            {
                // This exchange sort swaps only pairs whose parents have the same name, so each
                // group gets its own positions back in rising TabIndex order. Example: [A (panel1,
                // tab 3), B (panel2), C (panel1, tab 1)] becomes [C, B, A].
                for (int i = 0; i < controls.Count; i++)
                {
                    for (int j = i + 1; j < controls.Count; j++)
                    {
                        if (controls[i].control.Parent.Name == controls[j].control.Parent.Name)
                        {
                            if (controls[i].control.TabIndex > controls[j].control.TabIndex)
                            {
                                controlsItem2 = controls[i];
                                controls[i] = controls[j];
                                controls[j] = controlsItem2;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Process to add Mnemonic.
        /// </summary>
        /// <param name="target">Target control.</param>
        private static void SetMnemonic(Control target)
        {
            // Set once an ampersand has been placed in the text, so only the first suitable
            // character gets one.
            bool flag = false;
            string text = target.Text;
            if (string.IsNullOrEmpty(text) || text == "...")
            {
                return;
            }
            if (ExtraNonPriorityControlList.Contains(target))
            {
                return;
            }
            // Walks text elements rather than chars, so surrogate pairs and combining sequences
            // are never split by an inserted ampersand.
            TextElementEnumerator textElementEnumerator = StringInfo.GetTextElementEnumerator(text);
            StringBuilder stringBuilder = new StringBuilder();
            while (textElementEnumerator.MoveNext())
            {
                // Lower-case letters qualify because they are compared upper-cased, and the stored
                // key is always upper case. Example: with S taken, "Save" becomes "S&ave" and A is
                // recorded.
                if (!flag && CheckLetterOrDigit(Convert.ToString(textElementEnumerator.Current)))
                {
                    string text2 = Convert.ToString(textElementEnumerator.Current).ToUpper();
                    if (CheckMnemonicChar(target, text2))
                    {
                        stringBuilder.Append("&");
                        AddAppendedItem(target, text2);
                        flag = true;
                    }
                }
                // Each element is copied unchanged after any ampersand, so the text keeps its
                // original case.
                stringBuilder.Append(textElementEnumerator.Current);
            }
            if (flag)
            {
                target.Text = stringBuilder.ToString();
                return;
            }
            // With no match, FirstOrDefault returns a default struct whose fields are null, which
            // the null checks below treat as "no English text".
            EnglishItem englishItem = Enumerable.FirstOrDefault<EnglishItem>(EnglishStrList, c => c.control == target);
            if (englishItem.control != null && englishItem.english != null)
            {
                textElementEnumerator = StringInfo.GetTextElementEnumerator(englishItem.english);
                while (textElementEnumerator.MoveNext())
                {
                    if (CheckLetterOrDigit(Convert.ToString(textElementEnumerator.Current)))
                    {
                        string text2 = Convert.ToString(textElementEnumerator.Current).ToUpper();
                        if (CheckMnemonicChar(target, text2))
                        {
                            // The English character is not in the control's text, so it is added
                            // in parentheses, e.g. text "保存" with English "Save" becomes "保存(&S)".
                            AddBracketsMnemonic(target, text2);
                            AddAppendedItem(target, text2);
                            return;
                        }
                    }
                }
            }
            // Last resort: the first free character from A to Z, then 1 to 9, then 0. If all are
            // taken or prohibited, the text is left unchanged and nothing is recorded.
            foreach (string item2 in MnemonicStrList)
            {
                if (CheckMnemonicChar(target, item2))
                {
                    AddBracketsMnemonic(target, item2.ToString());
                    AddAppendedItem(target, item2);
                    return;
                }
            }
        }

        /// <summary>
        /// Text of Mnemonic that was put in parentheses are added.
        /// </summary>
        /// <param name="target">Target control.</param>
        /// <param name="mnemonicStr">Mnemonic character.</param>
        private static void AddBracketsMnemonic(Control target, string mnemonicStr)
        {
            string text = "(&" + mnemonicStr + ")";
            string text2 = target.Text;
            // Puts the key before a trailing colon, so "Name:" with N becomes "Name(&N):" and the
            // colon stays last.
            if (text2.EndsWith(":"))
            {
                text2 = text2.Insert(text2.Length - 1, text);
            }
            else
            {
                text2 += text;
            }
            target.Text = text2;
        }

        /// <summary>
        /// Add appended item.
        /// </summary>
        /// <param name="control">Target control.</param>
        /// <param name="str">Mnemonic character.</param>
        private static void AddAppendedItem(Control control, string str)
        {
            // Keeps one entry per control: a control's earlier character is released before the
            // new one is recorded.
            int num = AppendedStrList.FindIndex(c => c.control == control);
            if (num != -1)
            {
                AppendedStrList.RemoveAt(num);
            }
            AppendedItem appendedItem = new AppendedItem();
            appendedItem.control = control;
            appendedItem.mnemonic = str;
            AppendedStrList.Add(appendedItem);
        }
        /// <summary>
        /// Confirm whether it is necessary to add a specified mnemonic character.
        /// </summary>
        /// <param name="control">Control of the caller.</param>
        /// <param name="targetChar">Mnemonic character to process.</param>
        /// <returns>False when the mnemonic character is prohibited or already used by another control.</returns>
        private static bool CheckMnemonicChar(Control control, string targetChar)
        {
            // The control's own entry does not block a character, so a control can be given back
            // the key it already holds.
            AppendedItem appendedItem = Enumerable.FirstOrDefault<AppendedItem>(AppendedStrList, c => c.mnemonic == targetChar && c.control != control);
            if (ProhibitionStrList.Contains(targetChar) || appendedItem.control != null)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Alphabet or number of it is determined.
        /// </summary>
        /// <param name="target">Target character.</param>
        /// <returns>When it is an alphabet or number, true.</returns>
        private static bool CheckLetterOrDigit(string target)
        {
            string key = target.ToUpper();
            if (MnemonicStrList.Contains(key))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Confirm whether a Mnemonic is already set in the string.
        /// </summary>
        /// <param name="targetStr">Character string to be checked.</param>
        /// <returns>True when the string already has a Mnemonic.</returns>
        public static bool isSetMnemonic(string targetStr)
        {
            // True when EtubeCommon.GetMnemonic finds a key character in the string.
            return (EtubeCommon.GetMnemonic(targetStr) != null);
        }

        /// <summary>
        /// Info.
        /// Add control information.
        /// </summary>
        private struct Controls
        {
            /// <summary>
            /// Layer.
            /// </summary>
            public int level;
            /// <summary>
            /// Control.
            /// </summary>
            public Control control;
        }

        /// <summary>
        /// Info.
        /// Add the appended item.
        /// </summary>
        private struct AppendedItem
        {
            /// <summary>
            /// The control of the mnemonic.
            /// </summary>
            public Control control;
            /// <summary>
            /// Mnemonic character.
            /// </summary>
            public string mnemonic;
        }
        /// <summary>
        /// Info.
        /// Add the English item.
        /// </summary>
        private struct EnglishItem
        {
            /// <summary>
            /// The control of the mnemonic.
            /// </summary>
            public Control control;
            /// <summary>
            /// English text.
            /// </summary>
            public string english;
        }

    }
}
