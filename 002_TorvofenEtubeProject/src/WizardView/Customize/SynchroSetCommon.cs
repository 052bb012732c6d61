/*
 * Builds the gear-teeth choice lists and the option lists behind the synchro shift screens, based
 * on the current bike type. CreateGearteethsData produces fresh front and rear lists for the bike
 * type, and RemoveGearteethsDataFc and RemoveGearteethsDataCs then delete the entries that the
 * connected front or rear unit cannot use, editing the given list in place and returning it.
 * SetComboBox binds fixed option lists to the first five combo boxes of the array it is given. The
 * remaining helpers reverse-parse number strings and fetch localized text for the panels and
 * dialogs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using EtubeCommon = Torvofen.EtubeCommons;
using Commons;
using Torvofen.EtubeData;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.Customize
{
    /// <summary>
    /// SynchroSetCommon
    /// SynchroShiftLimitPanel,SynchromapPanel用クラス
    /// </summary>
    public static class SynchroSetCommon
    {
        #region メソッド

        /// <summary>
        /// 歯数選択コンボボックスリスト取得(Generic対応)
        /// </summary>
        public static void CreateGearteethsData(out List<EtubeTuple<int, string>> fcTeethItems, out List<EtubeTuple<int, string>> csTeethItems)
        {
            // 初期化
            fcTeethItems = null;
            csTeethItems = null;
            // Road offers front keys 5 to 11 and rear keys 2 to 9 plus 11, with 10 left out. MTB
            // offers front keys 0 to 2 and rear keys 0 and 1. Any other bike type gets two empty
            // lists, so callers never receive null.
            switch (ApplicationCommons.CurrentBikeType.BikeType)
            {
                case BikeType.Road:
                    fcTeethItems = new List<EtubeTuple<int, string>>()
                    {
                        EtubeTuple.Create(5,Constants.FcTeethPtn.Name[5]),
                        EtubeTuple.Create(6,Constants.FcTeethPtn.Name[6]),
                        EtubeTuple.Create(7,Constants.FcTeethPtn.Name[7]),
                        EtubeTuple.Create(8,Constants.FcTeethPtn.Name[8]),
                        EtubeTuple.Create(9,Constants.FcTeethPtn.Name[9]),
                        EtubeTuple.Create(10,Constants.FcTeethPtn.Name[10]),
                        EtubeTuple.Create(11,Constants.FcTeethPtn.Name[11])
                    };
                    csTeethItems = new List<EtubeTuple<int, string>>()
                    {
                        EtubeTuple.Create(2,Constants.CsTeethPtn.Name[2]),
                        EtubeTuple.Create(3,Constants.CsTeethPtn.Name[3]),
                        EtubeTuple.Create(4,Constants.CsTeethPtn.Name[4]),
                        EtubeTuple.Create(5,Constants.CsTeethPtn.Name[5]),
                        EtubeTuple.Create(6,Constants.CsTeethPtn.Name[6]),
                        EtubeTuple.Create(7,Constants.CsTeethPtn.Name[7]),
                        EtubeTuple.Create(8,Constants.CsTeethPtn.Name[8]),
                        EtubeTuple.Create(9,Constants.CsTeethPtn.Name[9]),
                        EtubeTuple.Create(11,Constants.CsTeethPtn.Name[11])
                    };
                    break;
                case BikeType.MTB:
                    fcTeethItems = new List<EtubeTuple<int, string>>()
                    {
                        EtubeTuple.Create(0,Constants.FcTeethPtn.Name[0]),
                        EtubeTuple.Create(1,Constants.FcTeethPtn.Name[1]),
                        EtubeTuple.Create(2,Constants.FcTeethPtn.Name[2])
                    };
                    csTeethItems = new List<EtubeTuple<int, string>>()
                    {
                        EtubeTuple.Create(0,Constants.CsTeethPtn.Name[0]),
                        EtubeTuple.Create(1,Constants.CsTeethPtn.Name[1])
                    };
                    break;
                default:
                    fcTeethItems = new List<EtubeTuple<int, string>>();
                    csTeethItems = new List<EtubeTuple<int, string>>();
                    break;
            }

        }

        /// <summary>
        /// 歯車削除(雛形)Fc側
        /// </summary>
        /// <param name="targetFd">接続中のテスト対象ユニット</param>
        /// <param name="fcTeethItems">コンボボックスリスト、フロント</param>
        public static List<EtubeTuple<int, string>> RemoveGearteethsDataFc(UnitSpec targetFd, List<EtubeTuple<int, string>> fcTeethItems)
        {
            //Fd6870の場合除外データ
            if (targetFd.ModelNo.Contains(Fd6870Unit.Spec.ModelNo))
            {
                // List.Remove deletes the first entry equal to the new tuple and leaves the list
                // unchanged when nothing matches, so the caller's list is edited directly. The
                // checks are separate ifs, so a model number that contains several spec numbers
                // loses the union of their entries.
                fcTeethItems.Remove(EtubeTuple.Create(7, Constants.FcTeethPtn.Name[7]));
                fcTeethItems.Remove(EtubeTuple.Create(8, Constants.FcTeethPtn.Name[8]));
            }
            //Fd9070,FdR9150の場合除外データ
            if (targetFd.ModelNo.Contains(Fd9070Unit.Spec.ModelNo) || targetFd.ModelNo.Contains(FdR9150Unit.Spec.ModelNo))
            {
                fcTeethItems.Remove(EtubeTuple.Create(11, Constants.FcTeethPtn.Name[11]));
            }
            //FdR8050の場合除外データ
            if (targetFd.ModelNo.Contains(FdR8050Unit.Spec.ModelNo))
            {
                // Key 4 is not in the Road list, so that removal has no effect there. For example,
                // the Road list 5 to 11 becomes 5, 6, 9, 11 after the 7, 8 and 10 removals.
                fcTeethItems.Remove(EtubeTuple.Create(4, Constants.FcTeethPtn.Name[4]));
                fcTeethItems.Remove(EtubeTuple.Create(7, Constants.FcTeethPtn.Name[7]));
                fcTeethItems.Remove(EtubeTuple.Create(8, Constants.FcTeethPtn.Name[8]));
                fcTeethItems.Remove(EtubeTuple.Create(10, Constants.FcTeethPtn.Name[10]));
            }

            // Returns the same instance it was given, not a copy.
            return fcTeethItems;
        }

        /// <summary>
        /// 歯車削除(雛形)Cs側
        /// </summary>
        /// <param name="targetRd">接続中のテスト対象ユニット</param>
        /// <param name="csTeethItems">コンボボックスリスト、リア</param>
        public static List<EtubeTuple<int, string>> RemoveGearteethsDataCs(UnitSpec targetRd, List<EtubeTuple<int, string>> csTeethItems)
        {
            //Rd6870GSの場合除外データ
            if (targetRd.ModelNo.Contains(Rd6870GSUnit.Spec.ModelNo))
            {
                // Traced on the Road list 2 to 9 plus 11, this leaves 3, 4, 6, 8 and 11, and the
                // else branch further down then removes 11, leaving 3, 4, 6, 8.
                csTeethItems.Remove(EtubeTuple.Create(2, Constants.CsTeethPtn.Name[2]));
                csTeethItems.Remove(EtubeTuple.Create(5, Constants.CsTeethPtn.Name[5]));
                csTeethItems.Remove(EtubeTuple.Create(7, Constants.CsTeethPtn.Name[7]));
                csTeethItems.Remove(EtubeTuple.Create(9, Constants.CsTeethPtn.Name[9]));
            }
            //Rd9070,Rd6870SSの場合除外データ
            if (targetRd.ModelNo.Contains(Rd9070Unit.Spec.ModelNo) || targetRd.ModelNo.Contains(Rd6870SSUnit.Spec.ModelNo))
            {
                csTeethItems.Remove(EtubeTuple.Create(4, Constants.CsTeethPtn.Name[4]));
                csTeethItems.Remove(EtubeTuple.Create(8, Constants.CsTeethPtn.Name[8]));
            }
            //RdR9150RdR8050SSの場合除外データ
            if (targetRd.ModelNo.Contains(RdR9150Unit.Spec.ModelNo) || targetRd.ModelNo.Contains(RdR8050SSUnit.Spec.ModelNo))
            {
                csTeethItems.Remove(EtubeTuple.Create(7, Constants.CsTeethPtn.Name[7]));
                csTeethItems.Remove(EtubeTuple.Create(8, Constants.CsTeethPtn.Name[8]));
            }
            //RdR8050GSの場合除外データ
            if (targetRd.ModelNo.Contains(RdR8050GSUnit.Spec.ModelNo))
            {
                // The else below pairs only with this RdR8050GS check. Only RdR8050GS keeps key
                // 11: from the Road list it ends with 3, 4, 8, 11. Every other rear unit,
                // including one that matched an earlier check, loses key 11.
                csTeethItems.Remove(EtubeTuple.Create(2, Constants.CsTeethPtn.Name[2]));
                csTeethItems.Remove(EtubeTuple.Create(5, Constants.CsTeethPtn.Name[5]));
                csTeethItems.Remove(EtubeTuple.Create(6, Constants.CsTeethPtn.Name[6]));
                csTeethItems.Remove(EtubeTuple.Create(7, Constants.CsTeethPtn.Name[7]));
                csTeethItems.Remove(EtubeTuple.Create(9, Constants.CsTeethPtn.Name[9]));
            }
            else
            {
                csTeethItems.Remove(EtubeTuple.Create(11, Constants.CsTeethPtn.Name[11]));
            }

            return csTeethItems;
        }

        /// <summary>
        /// SynchroSetComboBox
        /// </summary>
        public static void SetComboBox(ComboBox[] cmbList)
        {
            // These are the property names of EtubeTuple that WinForms binding reads for the
            // stored value and the shown text.
            string itemKey = "Item1";
            string itemValue = "Item2";

            // Boxes 0 and 1 only get their member names here. This method sets no DataSource for
            // them.
            cmbList[0].ValueMember = itemKey;
            cmbList[0].DisplayMember = itemValue;
            cmbList[1].ValueMember = itemKey;
            cmbList[1].DisplayMember = itemValue;

            List<EtubeTuple<byte, string>> cmbSquishingKeyList = new List<EtubeTuple<byte, string>>()
            {
                EtubeTuple.Create((byte)1  , TextTableManager.GetText(typeof(SynchromapPanel).FullName, "Msg1")),
                EtubeTuple.Create((byte)254, TextTableManager.GetText(typeof(SynchromapPanel).FullName, "Msg2"))
            };
            // Index 0 selects the entry whose value is 1.
            cmbList[2].DataSource = cmbSquishingKeyList;
            cmbList[2].ValueMember = itemKey;
            cmbList[2].DisplayMember = itemValue;
            cmbList[2].SelectedIndex = 0;
            // Box 3 gets its own list instance because two boxes bound to the same list object
            // share one position through the form's BindingContext, and choosing in one would then
            // change the other.
            cmbList[3].DataSource = new List<EtubeTuple<byte, string>>(cmbSquishingKeyList);
            cmbList[3].ValueMember = itemKey;
            cmbList[3].DisplayMember = itemValue;
            cmbList[3].SelectedIndex = 0;

            List<EtubeTuple<byte, string>> cmbShiftLimitList = new List<EtubeTuple<byte, string>>()
            {
                EtubeTuple.Create((byte)0, EtubeCommon.TextTableManager.GetCommonText("SynchroShiftLimitNormal")),
                EtubeTuple.Create((byte)1, EtubeCommon.TextTableManager.GetCommonText("SynchroShiftLimitSlow")),
                EtubeTuple.Create((byte)2, EtubeCommon.TextTableManager.GetCommonText("SynchroShiftLimitVerySlow"))
            };
            // Index 0 makes the value-0 normal entry the default.
            cmbList[4].DataSource = cmbShiftLimitList;
            cmbList[4].ValueMember = itemKey;
            cmbList[4].DisplayMember = itemValue;
            cmbList[4].SelectedIndex = 0;
        }
        /// <summary>
        /// Stringの配列データを数値型のリストにして返す。
        /// </summary>
        /// <param name="strArray"></param>
        /// <returns></returns>
        public static IList<int> ChangeStrintToInt(string[] strArray)
        {
            IList<int> list = new List<int>();
            // The loop runs from the last element to the first, so the result is reversed. For
            // example, {"3","5","7"} gives [7, 5, 3], and an empty array gives an empty list.
            for (int i = strArray.Count() - 1; i >= 0; i--)
            {
                // int.Parse throws on a null element, on text that is not an integer, and on
                // values outside the int range. One bad element aborts the whole conversion.
                list.Add(int.Parse(strArray[i]));
            }

            return list;
        }

        /// <summary>
        /// 指定キーから特定クラス用のテキストを返却
        /// </summary>
        public static string GetText(string key)
        {
            // The full name of the SelectGearteethsDialog type selects the text table section, so
            // the key must exist under that dialog's entries. GetText2 does the same lookup under
            // SynchromapPanel.
            return TextTableManager.GetText(typeof(SelectGearteethsDialog).FullName, key);
        }

        public static string GetText2(string key)
        {
            return TextTableManager.GetText(typeof(SynchromapPanel).FullName, key);
        }

        /// <summary>
        /// シフトモードについての説明ダイアログ表示
        /// </summary>
        public static void AboutShiftModeDialog()
        {
            // The four messages are joined with line breaks into one information dialog in the
            // order Msg5, Msg7, Msg6, Msg8, which is not numeric order.
            MessageDialog.ShowInformation(
                TextTableManager.GetText(typeof(SwitchUnitSelectionPanel).FullName, "Msg5") + Environment.NewLine +
                TextTableManager.GetText(typeof(SwitchUnitSelectionPanel).FullName, "Msg7") + Environment.NewLine +
                TextTableManager.GetText(typeof(SwitchUnitSelectionPanel).FullName, "Msg6") + Environment.NewLine +
                TextTableManager.GetText(typeof(SwitchUnitSelectionPanel).FullName, "Msg8")
            );
        }
        #endregion
    }
}
