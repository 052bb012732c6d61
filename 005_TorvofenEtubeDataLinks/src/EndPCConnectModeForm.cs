/*
 * Ends PC connect mode on each slot the data link last reported, then on slot 0, and shows a
 * marquee progress dialog on its own thread when a unit is busy or cannot be addressed.
 * SendAllPCConnectModeEndCommand filters the slots, sends each one through
 * SendPcConnectModeEndCommand, and folds the results into one total in which timeouts and
 * cancellations win. The retry loop starts the dialog thread at most once per form and keeps it in
 * showDialogThread. Before closing the form, the outer method waits for that thread's window
 * handle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Threading;
using Commons;
using Torvofen.SMPCE1COM;

namespace Torvofen.EtubeDataLinks
{
    public partial class EndPCConnectModeForm : Torvofen.EtubeCommons.DialogBase
    {
        EtubeDataLinksMain absDataLink = null;
        Thread showDialogThread = null;

        public EndPCConnectModeForm()
        {
            InitializeComponent();
            // This must be set before any command is built, because SendPcConnectModeEndCommand
            // reads PCAppliSlotNo from it.
            absDataLink = EtubeDataLinksMain.Instance;

            //リソースの翻訳
            this.Text = GetLocalText(":Text");
            // The caption is looked up with the key ":Text", and the label text with the label's
            // own control name.
            lblExecuteProcess.Text = GetLocalText(lblExecuteProcess.Name);
        }

        /// <summary>
        /// EndPCリンクサービスからの時以外入力できないように、ウインドウボタンを削除した。
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // The flag is ORed in, so the style bits set by the base class are kept.
                cp.ClassStyle = cp.ClassStyle | 0x200;
                return cp;
            }
        }

        /// <summary>
        /// thread用のShowDialog
        /// </summary>
        private void showDialog()
        {
            // This runs on showDialogThread, so the modal loop lives there and the caller can keep
            // sending commands while the dialog is shown.
            this.ShowDialog();
        }

        #region Send_SmPce1-CommandMethod

        /// <summary>
        /// コネクトモードの設定
        /// </summary>
        /// <param name="pcConnectMode">PCリンクモード(0 OFF、3 DISWAIT)</param>
        /// <param name="slotNo">I/FのスロットＮＯ</param>
        /// <returns>取得コマンド実行結果</returns>
        private CommunicationResult SendPcConnectModeEndCommand(byte pcConnectMode, byte slotNo)
        {
            //結果
            CommunicationResult result = CommunicationResult.BADPARAMETER;

            //コマンドデータ領域
            byte[] commandData;
            //コマンド生成
            UnitCommandSetting extCom;

            // The payload is four bytes: the requested mode, the PC application's slot number and
            // two zero bytes.
            commandData = new byte[] { pcConnectMode, absDataLink.PCAppliSlotNo, 0x00, 0x00 };
            extCom = UnitCommandSetting.Make(slotNo, 50, 16, commandData);

            // ユニットコマンド送信
            //   ※ＵＩの対象ユニットが、機能対象外や、未実装、及び、数値条件範囲指定外の場合は、
            //       エラーでユーザーへ通知しその機能を中止する。
            int retryCount = 0;
            //同時検査に備える
            extCom = extCom.SetCommandName("PCA_COM_MODE_SET").SetTimeout(300).SetMaxRetryCount(0);
            // The loop makes at most three attempts, because retryCount is compared before it is
            // incremented: 0<2 and 1<2 repeat, and 2<2 ends it. If addressing fails on every pass,
            // result stays BADPARAMETER.
            do
            {
                if (EtubeDataLinksPce.SetTargetAddress(slotNo, false) == CommunicationResult.SUCCESS)
                {
                    UnitCommandReply reply = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(extCom);
                    result = reply.Result;

                    //待機中だとPCリンク中にエラーが出るので少し待つ
                    if (result != CommunicationResult.BUSY)
                    {
                        // Any reply other than BUSY ends retrying, whether it is a success or a
                        // failure.
                        break;
                    }
                }

                //応答を待つ間、通信中画面を表示する
                if (showDialogThread == null)
                {
                    // This is reached only after failed addressing or a BUSY reply, and the null
                    // check allows one dialog thread per form.
                    showDialogThread = new Thread(new ThreadStart(showDialog));
                    // Copying both cultures lets the dialog thread load the same localized
                    // resources as the caller.
                    showDialogThread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
                    showDialogThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
                    showDialogThread.Start();
                }

            } while (retryCount++ < 2);

            string strSettingMode = string.Empty;
            // Only modes 0 and 3 have a name, so any other mode is logged with empty text.
            switch (pcConnectMode)
            {
                case 0:
                    strSettingMode = "OFF";
                    break;
                case 3:
                    strSettingMode = "DISWAIT";
                    break;
                default:
                    break;
            }
            EtubeDataLinksLog.CommunicationLog(slotNo, string.Format("Change PC link mode to {0} ... {1}",
                strSettingMode,
                MakeResultText(result == CommunicationResult.SUCCESS)));

            return result;
        }

        /// <summary>
        /// 結果テキストの作成
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        private string MakeResultText(bool result)
        {
            if (result)
            {
                return "Success";
            }
            else
            {
                return "Fail";
            }
        }

        #endregion

        #region Send_SmPce1-Command Dispose (PC_LINK_Plug_Out)

        /// <summary>
        /// 全接続モジュールコネクトモードの解除（全体）
        ///   1.PCが接続されているすべてのモジュールをコネクトモードを解除する
        /// </summary>
        /// <returns>通信結果</returns>
        public CommunicationResult SendAllPCConnectModeEndCommand()
        {
            // The total starts as SUCCESS, so the first slot's result replaces it, and an empty
            // slot list yields SUCCESS.
            CommunicationResult result = CommunicationResult.SUCCESS;
            MethodInvoker closeForm = null;

            //PCIFのスロットＮｏ
            IEnumerable<byte> slotNoes = EtubeDataLinksMain.Instance.LastReceivedSlotNoes;
            //集計
            Func<Torvofen.SMPCE1COM.CommunicationResult, Torvofen.SMPCE1COM.CommunicationResult, Torvofen.SMPCE1COM.CommunicationResult> totalResult =
                (oldTotal, currentResult) =>
                {
                    //現状成功ならば、処理を継続する。
                    if (oldTotal == CommunicationResult.SUCCESS)
                    {
                        // Example: SUCCESS then BUSY gives BUSY, BUSY then TIMEOUT gives TIMEOUT,
                        // and BUSY then SUCCESS keeps BUSY, so a later success never hides an
                        // earlier failure.
                        return currentResult;
                    }
                    else if (currentResult.In(CommunicationResult.CANCELED, CommunicationResult.TIMEOUT)) //トータルが失敗、かつ、キャンセル、タイムアウト
                    {
                        return currentResult; //失敗理由を優先させる
                    }

                    return oldTotal;
                };

            if (slotNoes != null && slotNoes.Any())
            {
                foreach (byte slotNo in slotNoes)
                {
                    //一度でもタイムアウトしたら、無意味に通信ディレイを伸ばしたくないので、途中で辞める。
                    if (result.In(CommunicationResult.TIMEOUT, CommunicationResult.CANCELED))
                    {
                        break;
                    }

                    //検出スロットが有効な範囲かどうか
                    //PC自身は対象外、また、PCIFが一度切断され離れた場所にスロットにつなぎ直された場合には、そのスロットを削除する必要がある。
                    if (0 < slotNo && slotNo < 31
                        && (UnitManager.PcInterfaceInfo.IsExist == false || UnitManager.PcInterfaceInfo.Unit.SlotNo != slotNo))
                    {
                        // Only slots 1 to 30 get here, and the PC interface unit's own slot is
                        // skipped when that unit exists. Mode 0 turns connect mode off.
                        CommunicationResult subResult = SendPcConnectModeEndCommand(0, slotNo);
                        result = totalResult(result, subResult);
                    }
                }
            }
            // Slot 0 is skipped after any timeout or cancellation, which matches the early exit in
            // the loop.
            if (result.In(CommunicationResult.TIMEOUT, CommunicationResult.CANCELED) == false)
            {
                //PCIF（スロット０）がコネクトモード状態の解除
                //  PCIFとPCの状態に必ず自動スイッチが可能でない場合は、スレーブステータスを参考に、
                //      スレーブであった内部出力方向ごとのPCIFだけ自動スイッチする必要がある。
                if (EtubeDataLinksMain.Instance.IsSMPCE1Master == false)
                {
                    // This is sent only when the link is not master, and its result joins the same
                    // total.
                    CommunicationResult subResult = SendPcConnectModeEndCommand(0, 0);
                    result = totalResult(result, subResult);
                }
            }

            //ダイアログ表示スレッドのウインドウ作成を待つ
            if (showDialogThread != null)
            {
                // Polling every millisecond until the handle exists or the thread ends lets
                // InvokeRequired see the dialog thread as owner, so the close is marshalled to
                // that thread.
                while (this.IsHandleCreated == false && showDialogThread.IsAlive)
                {
                    Thread.Sleep(1);
                }
            }

            //Form自身を閉じる
            if (this.InvokeRequired)
            {
                if (closeForm == null)
                {
                    closeForm = delegate()
                    {
                        try
                        {
                            this.Close();
                        }
                        catch (InvalidOperationException ioe)
                        {
                            //別スレッドでFormを閉じてるので、例外をcatchしておしまい
                            System.Diagnostics.Debug.WriteLine(ioe.Message + ": " + MethodBase.GetCurrentMethod().ToString());
                        }
                    };
                }

                // Invoke blocks until Close has run on the dialog thread, and only then is the
                // result handled.
                this.Invoke(closeForm);
            }
            else
            {
                try
                {
                    this.Close();
                }
                catch (InvalidOperationException ioe)
                {
                    //別スレッドでFormを閉じてるので、例外をcatchしておしまい
                    System.Diagnostics.Debug.WriteLine(ioe.Message + ": " + MethodBase.GetCurrentMethod().ToString());
                }
            }
            // The flag is cleared only after a fully successful pass, so any failure leaves it
            // set.
            if (result == CommunicationResult.SUCCESS)
            {
                if (UnitManager.IsNeedPcConnectModeEndOnNextConnection)
                {
                    UnitManager.IsNeedPcConnectModeEndOnNextConnection = false;
                }
            }
            return result;
        }
        #endregion
    }
}
