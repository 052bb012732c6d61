/*
 * Checks the system unit behind a recognized Di2 adapter, asks the user about a missing Bosch
 * connection, and records the resulting unit status. CheckBoschSystemConditionAndSetStatus is the
 * entry point. When the not-connected flag is set it runs a confirmation dialog flow; otherwise it
 * delegates to CheckSystemConditionAndSetStatus. Apart from its early returns, it then copies the
 * system unit's Status into SystemStatusOnRecognized. MoveToDi2AdapterErrorPanel separately marks
 * the adapter unsuccessful and moves the wizard to a message panel with no buttons.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.Service;
using Torvofen.EtubeProject.WizardView;

namespace Torvofen.EtubeProject.CommonSequences
{
    /// <summary>
    /// Di2Adapterの処理を行う静的クラス。
    /// 接続チェックはここにまとめる。
    /// </summary>
    public static class Di2AdapterSequences
    {
        #region Methods
        /// <summary>
        /// Bosch Di2System の状態を確認し、ステータスを変更する。
        /// </summary>
        /// <param name="di2Adapter"></param>
        /// <param name="updateBikeWindow"></param>
        /// <param name="textTableLanguage"></param>
        public static void CheckBoschSystemConditionAndSetStatus(Di2AdapterFunctionalUnit di2Adapter, bool updateBikeWindow, string textTableLanguage)
        {
            if (di2Adapter.SystemConditionOnRecognized.HasFlag(Di2AdapterError.NotConnected))
            {
                // On the Demo5 bike type the missing connection is ignored. The status becomes
                // Irrelevant and no dialog is shown.
                if (ApplicationCommons.CurrentBikeType.BikeType == BikeType.BIKE_Demo5)
                {
                    di2Adapter.SystemStatusOnRecognized = UnitStatus.Irrelevant;
                    return;
                }

                string msg;
                // An EwEx010Unit gets a message formatted with the system unit's model number; any
                // other adapter gets a fixed text.
                if (di2Adapter is EwEx010Unit)
                {
                    //E-Tube1＋Communication Unitのメッセージ
                    msg = string.Format(TextTableManager.GetText("BoschSystem", "Msg1"), ((Unit)di2Adapter.SystemUnit).UnitSpec.ModelNo, "BOSCH battery");
                }
                else
                {
                    //E-Tube2＋DUCのメッセージ
                    msg = TextTableManager.GetText("BoschSystem", "Msg19");
                }

                DialogResult msgResult = MessageDialog.ShowConfirm(msg);
                if (msgResult == DialogResult.Yes)
                {
                    ((Unit)di2Adapter.SystemUnit).Status = UnitStatus.Unsuccessful;
                    // Single() throws InvalidOperationException unless GetErrorMessages returns
                    // exactly one message for NotConnected.
                    var msgBody = Di2AdapterMessageService.GetErrorMessages(Di2AdapterError.NotConnected, null, null, di2Adapter).Single();
                    Di2AdapterMessageService.ShowWarningDialog(msgBody, di2Adapter);
                }
                else
                {
                    // Only an EwEx020Unit gets a second question. If the user answers No, the
                    // adapter rechecks the Bosch system and the method calls itself, so this
                    // repeats while the flag stays set and the user keeps answering No. The return
                    // keeps the outer copy at the end from overwriting the inner result. Every
                    // other answer falls through with the system unit's Status unchanged.
                    if (di2Adapter is EwEx020Unit)  //E-Tube2＋DUCの場合
                    {
                        msgResult = MessageDialog.ShowConfirm(TextTableManager.GetText("BoschSystem", "Msg18"));
                        if (msgResult == DialogResult.No)
                        {
                            // The OK label is taken from the table for textTableLanguage and
                            // inserted into Msg21.
                            string okLabel = TextTableManager.GetText(textTableLanguage, "Commons", "OK");
                            MessageDialog.ShowInformation(string.Format(TextTableManager.GetText("BoschSystem", "Msg21"), okLabel));
                            di2Adapter.CheckBoschSystem();
                            CheckBoschSystemConditionAndSetStatus(di2Adapter, updateBikeWindow, textTableLanguage);
                            return;
                        }
                    }
                }
            }
            else
            {
                CheckSystemConditionAndSetStatus(di2Adapter);
            }
            di2Adapter.SystemStatusOnRecognized = ((Unit)di2Adapter.SystemUnit).Status;
        }

        /// <summary>
        /// Di2 System の状態を確認し、ステータスを変更する。
        /// </summary>
        private static void CheckSystemConditionAndSetStatus(Di2AdapterFunctionalUnit di2Adapter)
        {
            ((Unit)di2Adapter.SystemUnit).Status = UnitStatus.Warning;
            // The status starts as Warning. It stays Warning when the masked condition below
            // equals Normal.
            Di2AdapterError checkError;

            if (di2Adapter is EwEx010Unit)
            {
                //E-Tube１＋Communication Unit のBoschSystemチェック
                checkError = Di2AdapterError.PidNormal | Di2AdapterError.PidMismatch;
                // For an EwEx010Unit, versions are fetched unless both PidNormal and PidMismatch
                // bits are set. If the version is null, the compatible version is not fetched and
                // keeps its previous value. If that value is null, the unit ends as Unsuccessful
                // with no dialog.
                if ((di2Adapter.SystemConditionOnRecognized & checkError) != checkError)
                {
                    //電装統括UnitのVer.取得
                    ((Unit)di2Adapter.SystemUnit).Version = Di2AdapterDataLink.GetEBikeVersion(((Unit)di2Adapter).SlotNo);
                    if (((Unit)di2Adapter.SystemUnit).Version != null)
                    {
                        //適合Ver.の取得
                        di2Adapter.CompatibleSystemVersion = Di2AdapterDataLink.GetEBikeCompatibleVersion(((Unit)di2Adapter).SlotNo);
                    }
                    if (di2Adapter.CompatibleSystemVersion == null)
                    {
                        //適合Ver.が取得できない場合もエラーに加える
                        //当該エラー発生時はVer.情報が無いため、Ver.未取得同等にする
                        ((Unit)di2Adapter.SystemUnit).Status = UnitStatus.Unsuccessful;
                        return;
                    }
                }
            }

            checkError = Di2AdapterError.PidNormal | Di2AdapterError.PidMismatch | Di2AdapterError.Caution | Di2AdapterError.Error;
            // Only the four checked flags are kept. For example, Caution plus bits outside the
            // mask gives exactly Caution, so the status becomes Caution, while Caution together
            // with Error gives Unsuccessful.
            var status = (Di2AdapterError)(ushort)(di2Adapter.SystemConditionOnRecognized & checkError);
            string version = null;
            string compVersion = null;
            if (status != Di2AdapterError.Normal)
            {
                if (status == Di2AdapterError.Caution)
                {
                    ((Unit)di2Adapter.SystemUnit).Status = UnitStatus.Caution;
                }
                else
                {
                    ((Unit)di2Adapter.SystemUnit).Status = UnitStatus.Unsuccessful;
                }

                //過去の問題でBosch-Info未取得でも表示する事象が発生していたので、
                //バージョン番号リストの表示出来ない場合は表示しない仕様とする
                if (di2Adapter is EwEx010Unit && di2Adapter.SystemConditionOnRecognized.IsBoschVersionEnable())
                {
                    // Version strings are only filled in when IsBoschVersionEnable allows it;
                    // otherwise null is passed for both.
                    version = ((Unit)di2Adapter.SystemUnit).Version.ToStringFull();
                    compVersion = di2Adapter.CompatibleSystemVersion.ToStringFull();
                }

                var boschMessages = Di2AdapterMessageService.GetErrorMessages(status, version, compVersion, di2Adapter);
                var msgSb = new StringBuilder();
                // Each message goes on its own line, so all of them appear in one warning dialog.
                foreach (var msg in boschMessages)
                {
                    msgSb.AppendLine(msg);
                }
                Di2AdapterMessageService.ShowWarningDialog(msgSb.ToString(), di2Adapter);
            }
        }

        /// <summary>
        /// Bosch接続に失敗した場合、更新Pに遷移する
        /// </summary>
        public static void MoveToDi2AdapterErrorPanel(WizardPanel wizardPanel, Di2AdapterFunctionalUnit di2Adapter, bool updateBikeWindow)
        {
            // A null adapter skips the status and bike window updates, but the wizard still moves
            // to the message panel.
            if (di2Adapter != null)
            {
                ((Unit)di2Adapter).Status = UnitStatus.Unsuccessful;
                if (updateBikeWindow)
                {
                    MainFormManager.MainForm.ChangeBikeWindow(BikeWindowType.ConnectingUnits);
                    MainFormManager.MainForm.BikeWindow.UpdateUnitList(new Unit[] { (Unit)di2Adapter });
                }
            }
            var panel = new MessagePanel();
            panel.ContentTitle = TextTableManager.GetCommonText("Connection check");
            panel.Message = string.Format(TextTableManager.GetText("BoschSystem", "Msg2"), UnitCategoryExtension.GetCategoryName(UnitCategory.Di2Adapter));
            // Both buttons are hidden, so this panel offers no button to leave it.
            panel.LeftButtonVisible = false;
            panel.RightButtonVisible = false;
            wizardPanel.Next(panel);
        }
        #endregion
    }
}
