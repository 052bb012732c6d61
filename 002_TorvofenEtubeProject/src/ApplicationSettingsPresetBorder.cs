/*
 * Holds two process-wide static values with their defaults: whether the final write-and-copy step
 * runs with the format input dialog hidden, and which answer was recorded in the update
 * confirmation dialog.
 */
namespace Torvofen.EtubeProject
{
	public static class ApplicationSettingsPresetBorder
	{
		/// <summary>
		/// 最終書き込みして指定のファイルをコピーする処理を、書式入力ダイアログを非表示にして行うかどうか
		/// （本パラメータは、通常「true」です。開発用に、入力ダイアログから入力を行いたい場合にのみ「false」としてください。）
		/// </summary>
		public static bool HiddenDialogFlag { get => hiddenDialogFlag; set => hiddenDialogFlag = value; }
		/// <summary>
		/// Defaults to true, so the dialog stays hidden unless something sets this to false.
		/// </summary>
		static bool hiddenDialogFlag = true;

		/// <summary>
		/// 通常更新・プリセット更新の確認ダイアログにて「はい」を押下されたことを記憶するプロパティ
		/// </summary>
		public static PresetConfirmUpdateSelectState PresetConfirmUpdateSelect { get => presetConfirmUpdateSelect; set => presetConfirmUpdateSelect = value; }
		/// <summary>
		/// Starts as None and is only changed by assignment, so a recorded answer persists until
		/// overwritten.
		/// </summary>
		static PresetConfirmUpdateSelectState presetConfirmUpdateSelect = PresetConfirmUpdateSelectState.None;
	}
}
