using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeData;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject
{
    /// <summary>
    /// メイン画面のうち、PCインターフェースの接続とユニットの認識を受け持つ部分。
    /// </summary>
    public partial class MainForm
    {
        /// <summary>
        /// PCインターフェースを探して接続し、ユニットを認識する。
        /// </summary>
        public void ConnectedConfirmationProcessing(object state)
        {
            // 前の接続は閉じてから、いま接続されている装置で開き直す(自転車タイプが変わっていても認識し直す)
            OnDisconnect();

            string vidPid;
            string devicePath;
            // 装置が無い、または複数つながっている場合は接続しない
            if (Common.GetConnectedPcInterfaceDeviceInfo(out vidPid, out devicePath) != 1)
            {
                Log.ApplicationLog("PC interface device is not found.");
                return;
            }

            EtubeDataLinksMain dataLinks = EtubeDataLinksMain.Instance;
            if (!dataLinks.InitDataLink(devicePath))
            {
                EtubeDataLinksPort.Close(CloseChargeDialog);
                return;
            }
            UnitManager.UpdatePcInterfaceUnit(PcInterfaceUtils.Create(vidPid, devicePath), true);

            // SM-PCE1が応答しないときは充電を待つ(充電ダイアログ)
            if (UnitManager.PcInterfaceInfo.IsSmPce1)
            {
                int powerInfo;
                ChargeResult chargeResult;
                if (!dataLinks.CheckSMPCE1RunMode(out powerInfo, out chargeResult, TextTableManager.GetCommonText("The battery charge canceled and back home, ok?"), true))
                {
                    OnDisconnect();
                    return;
                }
            }

            UnitManager.UpdateConnectedUnitList(true);
            // 結線チェックと同じく、接続完了のチェックで駆動ユニットの後ろのバッテリーも一覧に加える
            UnitManager.UnitCheckConnectingOver();
            ChangeBikeWindow(BikeWindowType.ConnectingUnits);
        }

        /// <summary>
        /// PCインターフェースとの接続を切る。
        /// </summary>
        public void OnDisconnect()
        {
            if (EtubeDataLinksMain.Instance.IsOpen)
            {
                // PC接続モードを終えてから回線を閉じる
                UnitManager.ClearConnectedUnitList();
                EtubeDataLinksPort.Close(CloseChargeDialog);
            }
        }

        /// <summary>
        /// 充電ダイアログを閉じる(EtubeDataLinksPort.Closeに渡す)。
        /// </summary>
        public void CloseChargeDialog()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(CloseChargeDialog));
                return;
            }
            foreach (var dialog in Application.OpenForms.OfType<ChargeProgressDialog>().ToList())
            {
                dialog.Abort();
            }
        }

        /// <summary>
        /// 起動時に、接続されているPCインターフェースとユニットを認識し(画面を表示した後、メッセージループで)、最初の画面を開く。
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            BeginInvoke(new Action(() =>
            {
                ConnectedConfirmationProcessing(null);
                OpenFirstContent();
            }));
        }

        /// <summary>
        /// PCインターフェースの再接続の失敗(0x8200)と通信エラー(0x8201)を受ける。
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if ((uint)m.Msg == Constants.WindowMessages.WM_PCINTERFACEDEVICE_RECONNECTION_FAILED
                || (uint)m.Msg == Constants.WindowMessages.WM_PCINTERFACEDEVICE_COMMUNICATION_ERROR)
            {
                // 装置は応答しないので、PC接続モードの終了は送らずに回線を閉じてホームに戻る
                EtubeDataLinksPort.Close(CloseChargeDialog);
                MessageDialog.ShowWarning(TextTableManager.GetText(typeof(MainForm).FullName, "MsgPcInterfaceDisconnected"));
                WizardControl.BackHome();
                return;
            }
            base.WndProc(ref m);
        }
    }
}
