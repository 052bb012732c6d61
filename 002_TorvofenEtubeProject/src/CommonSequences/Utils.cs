/*
 * Shared entry helpers for wizard flows: a timeout test for slave commands, a modal check that the
 * master is connected, and the navigation to use when the master is lost.
 */
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView;
using Torvofen.EtubeProject.WizardView.UnusualSequences;

namespace Torvofen.EtubeProject.CommonSequences
{
	/// <summary>
	/// 共通の入り口処理ユーティリティクラスです。
	/// </summary>
	public static class Utils
	{
		/// <summary>Type2エラーが前のスレーブにコマンド送信時のタイムアウトで発生したことを示す値です。</summary>
		public static bool HasTimeoutCausedOnLastReceiveFromSlaveUnit
		{
			get
			{
				// True only when a master exists, the last command was sent to a slot other than
				// the master's, and receiving its reply timed out.
				return UnitManager.Master != null
					&& EtubeDataLinksMain.Instance.CurrentTargetSlotNo != UnitManager.Master.SlotNo
					&& EtubeDataLinksMain.Instance.IsTimeoutOccuredOnLastUnitCommandReceiving;
			}
		}

		/// <summary>
		/// マスターユニット接続確認シーケンスを呼び出します。
		/// </summary>
		public static bool IsMasterUnitConnecting()
		{
			bool isConnected = false; 

			using (CheckMasterConnectionDialog dialog = new CheckMasterConnectionDialog())
			{
				// The dialog is modal on the main form; its result is read before the using block
				// disposes it.
				dialog.ShowDialog(MainFormManager.MainForm);

				isConnected = dialog.IsMasterConnected;
			}

			return isConnected;
		}

		/// <summary>
		/// マスターユニットの切断が検出された場合のプログラム動線処理です。
		/// </summary>
		/// <param name="wizardPanel">WizardPanelクラスのインスタンス</param>
		public static void MoveWizardContentOnMasterUnitDisconnected(WizardPanel wizardPanel)
		{
			// With a battery, the units are reset and the flow moves on to the no-response
			// sequence; without one, a warning is shown, the unit list is cleared, the units are
			// reset and the wizard returns home.
			if (UnitManager.IsBatteryExists)
			{
				EtubeDataLinksPce.SendResetAndPowerLimitUnlock();

				// バッテリー有
				wizardPanel.Next(new PcConnectModeNoResponseSequencePanel());
			}
			else
			{
				// バッテリー無
				MessageDialog.ShowWarning(TextTableManager.GetText(typeof(Utils).FullName, "Msg1"));

				UnitManager.ClearConnectedUnitList(false);
				EtubeDataLinksPce.SendResetAndPowerLimitUnlock();

				wizardPanel.BackHome();
			}
		}
	}
}
