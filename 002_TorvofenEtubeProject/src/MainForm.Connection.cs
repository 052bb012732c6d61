using System;
using System.Windows.Forms;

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
        }

        /// <summary>
        /// PCインターフェースとの接続を切る。
        /// </summary>
        public void OnDisconnect()
        {
        }

        /// <summary>
        /// 充電ダイアログを閉じる(EtubeDataLinksPort.Closeに渡す)。
        /// </summary>
        public void CloseChargeDialog()
        {
        }
    }
}
