/*
 * Runs one step of a wizard that restores a unit's broken firmware and then diagnoses it, written
 * as a coroutine. DoLoad creates the DiagnosisTask iterator and advances it to its first pause.
 * Later advances come from RightButtonClickedHandler, or from OnRestart when a returning panel
 * hands back one of the Params strings, which is stored in lastReceivedParam. Between pauses the
 * task pushes write, consent, recognition or diagnosis panels, then reads the returned string when
 * it resumes. TargetData, RecognitionResults, UnitManager's preset connecting list and the bike
 * window highlighting set by SetErrorCategory are the shared state, so the public properties must
 * be set before the panel loads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.CommonSequences;
using Torvofen.EtubeProject.WizardView;
using Torvofen.EtubeProject.WizardView.FirmwareWriting;
using Torvofen.EtubeProject.WizardView.FailureDiagnosis;
using Torvofen.EtubeProject.WizardView.UnusualSequences;

namespace Torvofen.EtubeProject.WizardView.ConnectionCheck {
	public class DiagnosisPanel : WizardContentPanel {

		/// <summary>
		/// Strings that returning panels pass back as WizardContentInfo.Parameter; the task
		/// compares them with ==, which for string compares values, not references.
		/// </summary>
		public static class Params {
			public const string FirmwareRestoreFinished = "FirmwareRestoreFinished";
			public const string FirmwareRestoreFailed = "FirmwareRestoreFailed";
			public const string FirmwareNotBroken = "FirmwareNotBroken";
			public const string UnitInspectionFailed = "UnitInspectionFailed";
			
			public const string DiagnosisNormal = "DiagnosisNormal";
			public const string DiagnosisError = "DiagnosisError";
			public const string DiagnosisSkip = "DiagnosisSkip";
		}

		#region Properties
		/// <summary>
		/// Carries the target category and the sequence of UnitDiagnosisResult records; the task
		/// appends one record and reads IsAllNormal and IsDiagnosisSkip at the end.
		/// </summary>
		public CategoryRecognitionResult RecognitionResults { get; set; }

		/// <summary>
		/// Write-only, so a caller can preset the parameter before load; UnitInspectionFailed here
		/// makes the task clear the connected list and, without a unit spec, go to the manual unit
		/// choice.
		/// </summary>
		public string LastlastReceivedParam {
			set {

				lastReceivedParam = value;
			}
		}

		/// <summary>
		/// Candidate specs, used only when TargetData.unitSpec is null.
		/// </summary>
		public IEnumerable<UnitSpec> TargetGroupUnitList {get; set;}

		public BootloaderData TargetData { get; set; }
		#endregion

		/// <summary>
		/// The paused DiagnosisTask; each MoveNext runs it to the next yield return 0 or to its
		/// end, and the yielded value is never read.
		/// </summary>
		private IEnumerator<int> restTask;

		private string lastReceivedParam;

		private SelectionBikeControl<UnitCategory> bikeControl;

		private TableLayoutPanel tableLayoutPanel1;
		private DataGridView grid;
		private Label lblMessage;
		private Panel pnlUnitSelection;
		private DataGridViewTextBoxColumn colCategoryName;

		private IContainer components = null;

		public DiagnosisPanel()
		{
			this.InitializeComponent();
			this.LeftButtonVisible = false;
		}

		//--------------------

		private UnitSpec targetUnit {
			// Recomputed on every access: returns unitSpec only when it passes both the function
			// decision and the display-name group check, otherwise null.
			get {
				UnitSpec ret = null;
				var tmp = this.TargetData.unitSpec;
				if(tmp != null && CheckFunctionThreshold.IsFunctionDecision(tmp) && FirmwareBrokenUnit.IsOnDisplayNameGroup(tmp.Category, tmp.SeriesNo)) {
					ret = tmp;
				}
				return ret;
			}
		}

		#region EventHandlers
		/// <summary>
		/// The first MoveNext runs the task until it has pushed its first follow-up panel or
		/// reached a point that waits for the right button.
		/// </summary>
		private void DoLoad(object sender, EventArgs e)
		{
			this.colCategoryName.HeaderText = this.GetCommonText("CategoryNameStr");

			this.ChangeBikeControlToCategoryMode();

			this.restTask = this.DiagnosisTask();
			this.restTask.MoveNext();
		}

		/// <summary>
		/// Puts the bike window back to connecting units while another panel is shown.
		/// </summary>
		internal override void OnStop()
		{
			base.OnStop();

			this.ResetBikeControlMode();
		}

		/// <summary>
		/// The window is switched back here because OnStop reset it; bikeControl is reassigned to
		/// the instance the main form returns. A parameter that is absent or not a string leaves
		/// the task paused.
		/// </summary>
		internal override void OnRestart(WizardContentInfo prevContentInfo)
		{
			base.OnRestart(prevContentInfo);

			this.ChangeBikeControlToCategoryMode();

			this.lastReceivedParam = prevContentInfo.Parameter as string;
			if(this.lastReceivedParam != null) {

				this.restTask.MoveNext();
			}
			else {
			}
		}

		/// <summary>
		/// Resumes the task, e.g. after a radio button is chosen or to move from the result message
		/// to the final screen.
		/// </summary>
		public override void RightButtonClickedHandler()
		{
			GuideViewControl.GuideCloseAll();

			this.restTask.MoveNext();
		}

		/// <summary>
		/// Reached from the Finish button set up at the end of the task; clears all highlighting
		/// and drops the preset unit snapshot.
		/// </summary>
		public override void CenterButtonClickedHandler() {
			base.CenterButtonClickedHandler();

			this.ClearBikeWindow();
			UnitManager.PresetConnectingUnitList = null;
		}

		/// <summary>
		/// SetupUnitChoiceControls disables the right button, so it becomes usable only once a
		/// choice is made.
		/// </summary>
		private void RadioButton_CheckedChanged(object sender, EventArgs e) {

			if(this.RightButtonEnable == false) {
				this.RightButtonEnable = true;
			}
		}
		#endregion

		private void ChangeBikeControlToCategoryMode()
		{
			// The `as` cast yields null if the returned window is of another type.
			this.bikeControl = MainFormManager.MainForm.ChangeBikeWindow(BikeWindowType.Categories) as SelectionBikeControl<UnitCategory>;
		}

		private void ResetBikeControlMode()
		{
			MainFormManager.MainForm.ChangeBikeWindow(BikeWindowType.ConnectingUnits);
		}

		private IEnumerator<int> DiagnosisTask() {
			// Stays null when there is no broken unit; it is passed as-is to both threshold
			// checks.
			UnitSerialNo fwBrokenSerialNo = null;

			if(this.TargetData.brokenUnit != null) {
				fwBrokenSerialNo = this.TargetData.brokenUnit.GetSerialNo();
			}

			if(this.lastReceivedParam == Params.UnitInspectionFailed) {
				UnitManager.ClearConnectedUnitList();
			}
			
			IEnumerable<UnitSpec> specs = null;
			UnitManager.PresetConnectingUnitList = null;

			// The filter keeps only specs of the target category with bootloader generation 2 or
			// higher, so the All test further down is true for this set, including when it is
			// empty.
			if(this.TargetData.unitSpec != null) {
				specs = ApplicationCommons.CurrentBikeType.SupportedUnits.Where(spec => spec.Category == this.RecognitionResults.TargetUnitCategory && spec.MinimumBootloaderGenerationNo >= 2);

				// When clearing fails and a battery is present, control passes to the no-response
				// sequence and the task ends; otherwise it carries on.
				if (!UnitManager.ClearConnectedUnitList()) {
					if (UnitManager.IsBatteryExists) {
						this.WizardControl.Next(new PcConnectModeNoResponseSequencePanel());
						yield break;
					}
				}
				this.SetErrorCategory(this.RecognitionResults.TargetUnitCategory, null);
			}
			else {
				specs = this.TargetGroupUnitList;
			}

			var fwBrokenUnit = this.TargetData.brokenUnit;
			fwBrokenUnit.SelectedCategory = this.RecognitionResults.TargetUnitCategory;

			var fwResult = new UnitDiagnosisResult();
			fwResult.TargetUnit = fwBrokenUnit;
			// Concat builds a new sequence holding the same fwResult object, so fields set on it
			// later are seen through RecognitionResults.
			this.RecognitionResults.TargetUnitDiagnosisResults = this.RecognitionResults.TargetUnitDiagnosisResults.Concat(new UnitDiagnosisResult[] { fwResult });

			if (this.TargetData.unitSpec != null) {

				Log.ExceptionLog("FWU", String.Format("Writing the firmware: {0}", fwBrokenUnit.Name));

				var functionThreshold = false;
				if(targetUnit != null) {

					int? seriesNo = null;
					// The series number is passed only for these listed values; any other series
					// passes null.
					if(targetUnit.SeriesNo.In<byte>(21, 12, 18, 2, 9)) {
						seriesNo = targetUnit.SeriesNo;
					}
					functionThreshold = CheckFunctionThreshold.IsFunctionThreshold(fwBrokenSerialNo, targetUnit.ModelNo, seriesNo);
				}

				UpdateFirmwareFileSet fwFileSet = null;
				var bootPatchNecessity = false;
				// For bootloader generation below 3, fwFileSet stays null and no boot patch is
				// needed.
				if (this.TargetData != null && this.TargetData.unitSpec.MinimumBootloaderGenerationNo >= 3) {
					fwFileSet = this.TargetData.unitSpec.Firmware.GetNewestUpdateFileSet(fwBrokenUnit.IsPrototype);

					if (fwFileSet != null) {
						var fwSet = fwFileSet.Get(FirmwareFileType.b0_dual);

						if (fwSet != null) {
							FirmwareFile newFwFile = null;
							// Keeps the highest version among the b0_dual files for each listed
							// generation; with <=, an equal version replaces the earlier pick.
							// Versions 1.2, 1.5, 1.3 end with 1.5.
							foreach (var i in this.TargetData.unitSpec.Firmware.BootPatchSpec.UnitGenerationNoes) {

								var tmp = fwSet.Get(i) as FirmwareFile;

								if (tmp != null) {
									newFwFile = newFwFile == null || newFwFile.Version.CompareTo(tmp.Version) <= 0 ? tmp : newFwFile;
								}
							}

							if(newFwFile != null) {
								// A patch is needed only when that file is strictly newer than the
								// broken unit's bootloader, e.g. 1.5 against 1.4.
								bootPatchNecessity = newFwFile.Version.CompareTo(this.TargetData.brokenUnit.BootloaderVersion) > 0;
							}
						}
					}
				}

				// Without the threshold the write panel opens directly; otherwise the consent
				// panel opens first with the same working data.
				if (!functionThreshold) {
					var firmwareWorkingData = new FirmwareWorkingData { Unit = null, UpdateFileSet = fwFileSet, Result = FirmwareUpdateResult.Unknown };
					var panel = new WritePanel { 
						FirmwareBrokenUnit = fwBrokenUnit, 
						WriteWorkingData = firmwareWorkingData,
						BootPatchWorkingData = new BootPatchWorkingData(bootPatchNecessity, this.TargetData.unitSpec)
					};
					this.WizardControl.Next(panel);
				}
				else {
					var panel = new ConsentPanel {
						FwBrokenUnit = fwBrokenUnit,
						WriteWorkingData = new FirmwareWorkingData { Unit = null, UpdateFileSet = fwFileSet, Result = FirmwareUpdateResult.Unknown },
						BootPatchWorkingData = new BootPatchWorkingData(bootPatchNecessity, this.TargetData.unitSpec),
					};
					panel.TransitionFrom = ConsentPanel.EnteredFrom.DiagnosisPanel;
					this.WizardControl.Next(panel);
				}

				//--コンポの色を変える処理
				if (this.targetUnit != null && FirmwareBrokenUnit.IsOnChartNameGroup(this.targetUnit.Category, this.targetUnit.SeriesNo)) {
					this.SetErrorCategory(this.RecognitionResults.TargetUnitCategory, this.targetUnit, UnitStatus.TargetFirmwareCategory);
				}

				// Resumes when the write or consent flow returns a parameter through OnRestart.
				yield return 0;

				// Also clears the connected list unless the firmware was not broken; a Waiting
				// result leaves the record unchanged.
				var lastResult1 = this.SetFirmwareRestorationStatus();
				if(lastResult1 != FirmwareRestorationStatus.Waiting) {
					fwResult.FirmwareRestorationResult = lastResult1;
				}
			}

			// The parameter is either the one preset before load or the one returned by the write
			// flow.
			if (this.lastReceivedParam == Params.UnitInspectionFailed) {

				if (specs.All(s => 2 <= s.MinimumBootloaderGenerationNo)) {
					// Setting FirmwareRestoreFailed makes the diagnosis block below be skipped.
					this.lastReceivedParam = Params.FirmwareRestoreFailed;
					this.SetErrorCategory(this.RecognitionResults.TargetUnitCategory, fwBrokenUnit.SelectedSpec);

					this.lblMessage.Text = String.Format(this.GetCommonText("PossibilityOfFailureOn"), this.RecognitionResults.TargetUnitCategory);

					yield return 0;
				}
				else {
					// The combined text is formatted with the right button's caption as {0}.
					this.lblMessage.Text = String.Format(ApplicationCommons.CombineText(this.GetDiagnosis1by1Text("Msg31"), this.GetDiagnosis1by1Text("Msg32"), this.GetDiagnosis1by1Text("Msg33")), RightButtonText);

					// Only generation-1 specs are offered, so the user picks the exact model to
					// write.
					this.SetupUnitChoiceControls(specs);

					yield return 0;

					// For a paired L/R choice the group holds the L spec first, so First returns
					// it.
					fwBrokenUnit.SelectedSpec = this.GetSelectedUnitSpecs().First();

					// The chosen spec's category replaces the target category used by later
					// messages and highlighting.
					this.RecognitionResults.TargetUnitCategory = fwBrokenUnit.SelectedSpec.Category;

					this.SetErrorCategory(this.RecognitionResults.TargetUnitCategory, fwBrokenUnit.SelectedSpec);

					this.DisposeUnitChoiceControls();

					Log.ExceptionLog("FWU", String.Format("Writing the firmware: {0}", fwBrokenUnit.Name));

					int? seriesNo = null;
					// Only this unit name passes series 2 to the threshold check; any other name
					// passes null.
					if(fwBrokenUnit.Name == "SW-S705") {
						seriesNo = 2;
					}
					var funcThreshold = CheckFunctionThreshold.IsFunctionThreshold(fwBrokenSerialNo, fwBrokenUnit.Name, seriesNo);

					// This path never applies a boot patch.
					var fwFile = fwBrokenUnit.SelectedSpec.Firmware.GetNewestUpdateFileSet(fwBrokenUnit.IsPrototype);
					if (!funcThreshold) {
						var firmwareWorkingData = new FirmwareWorkingData { Unit = null, UpdateFileSet = fwFile, Result = FirmwareUpdateResult.Unknown };
						var panel = new WritePanel { 
							FirmwareBrokenUnit = fwBrokenUnit,
							WriteWorkingData = firmwareWorkingData,
							BootPatchWorkingData = new BootPatchWorkingData(false, null)
						};
						this.WizardControl.Next(panel);
					}
					else {
						var panel = new ConsentPanel {
							FwBrokenUnit = fwBrokenUnit,
							WriteWorkingData = new FirmwareWorkingData { Unit = null, UpdateFileSet = fwFile, Result = FirmwareUpdateResult.Unknown},
							BootPatchWorkingData = new BootPatchWorkingData(false, null)
						};
						panel.TransitionFrom = ConsentPanel.EnteredFrom.DiagnosisPanel;
						this.WizardControl.Next(panel);
					}

					yield return 0;

					var lastResult2 = this.SetFirmwareRestorationStatus();

					if(lastResult2 != FirmwareRestorationStatus.Waiting) {
						fwResult.FirmwareRestorationResult = lastResult2;
					}
				}
			}


			if(this.lastReceivedParam != Params.FirmwareRestoreFailed) {
				
				//--未対応不具合の表記判定処理
				var needDiagnois = true;
				// When true, the task does not pause below, because no follow-up panel was pushed.
				var isPedalMatch = false;
				// If a unit of the target category is still connected, all connecting units are
				// snapshotted into the preset list and the recognition panel is skipped.
				if(this.lastReceivedParam == Params.FirmwareNotBroken) {

					var rd7970b = UnitManager.Get(this.RecognitionResults.TargetUnitCategory);
					if(rd7970b != null) {
						//--診断モードをパスする解約に暫定的な変更(2013-01-24時点の対応)
						UnitManager.PresetConnectingUnitList = new List<Unit>(UnitManager.AllConnectingUnitList);

						needDiagnois = false;
						//--診断モードをパスする処理が正式対応の時----
						//--正式な対応
						if(rd7970b.Name.Contains("SM-RD79A") || rd7970b.Name.Contains("RD-7970-A")) {
							// Units whose names contain either of these substrings count as
							// restored and go on without waiting.
							this.lastReceivedParam = Params.FirmwareRestoreFinished;
							isPedalMatch = true;
						}
						else {
							// Any other unit is reset to Waiting and diagnosed by its own panel.
							rd7970b.Status = UnitStatus.Waiting;
							DiagnosisWorkingData.Initialize();

							var panel = new DiagnosisUnitPanel();
							panel.LeftButtonVisible = false;
							this.WizardControl.Next(panel);
						}
						//--診断モードをパスする処理が正式対応の時----/
					}
				}

				//--機材認識シーケンスを挟む判定
				if(needDiagnois == true ) {
					// Runs when the firmware was reported broken, or when no unit of the target
					// category is connected.
					var panel = new DiagnosisUnitRecognitionPanel();
					panel.TargetUnit = fwBrokenUnit;
					this.WizardControl.Next(panel);
				}

				// When false, exactly one of the diagnosis or recognition panels was pushed, and
				// its result resumes the task.
				if (!isPedalMatch) {
					yield return 0;
				}
			
				//--ペダルと目的地ユニットをマッチング判定処理



				if (UnitManager.PresetConnectingUnitList != null && UnitManager.PresetConnectingUnitList.Any()) {
					//--「SM-RD79A」が存在する場合は「ステータス」を更新
					if (UnitManager.PresetConnectingUnitList.Any(u => u.Name.Contains("SM-RD79A") || u.Name.Contains("RD-7970-A")) && this.lastReceivedParam == Params.FirmwareRestoreFinished) {
						// In the matched case a FirmwareRestoreFinished result is promoted to
						// DiagnosisNormal, and the first preset unit is marked normal.
						this.lastReceivedParam = Params.DiagnosisNormal;
						UnitManager.PresetConnectingUnitList.First().Status = UnitStatus.DiagnosisNormal;
					}
					//--「SM-RD79A」の診断スキップの場合
					if (UnitManager.PresetConnectingUnitList.First().Status == UnitStatus.DiagnosisNormal 
						&& needDiagnois == false 
						&& this.lastReceivedParam == Params.DiagnosisNormal) {
						// A skipped diagnosis with a normal result marks every preset unit
						// Completed.
						UnitManager.PresetConnectingUnitList.ForEach(u => u.Status = UnitStatus.Completed);
					}


					// The highlight uses the first preset unit's status.
					this.SetErrorCategory(this.RecognitionResults.TargetUnitCategory, null, UnitManager.PresetConnectingUnitList.First().Status);
				}
				else {
					this.SetErrorCategory(this.RecognitionResults.TargetUnitCategory, null);
				}

				var target = UnitCategoryExtension.GetCategoryNameConversion(this.RecognitionResults.TargetUnitCategory);

				// DiagnosisNormal maps to Normal and DiagnosisSkip to Skip; any other value,
				// including FirmwareRestoreFinished or null, is recorded as Error.
				if (this.lastReceivedParam == Params.DiagnosisNormal) {
					fwResult.DiagnosisResult = DiagnosisStatus.Normal;
					
					// The message is shown only when the PC interface reports IsSmPce1; otherwise
					// the label is emptied.
					if (UnitManager.PcInterfaceInfo.IsSmPce1) {
						this.lblMessage.Text = String.Format(this.GetDiagnosis1by1Text("Msg9"), target);
					}
					else {
						this.lblMessage.Text = String.Empty;
					}
				}
				else if (this.lastReceivedParam == Params.DiagnosisSkip)
				{
					fwResult.DiagnosisResult = DiagnosisStatus.Skip;
					this.lblMessage.Text = String.Format(this.GetDiagnosis1by1Text("Msg15"), target);
				}
				else {
					fwResult.DiagnosisResult = DiagnosisStatus.Error;
					if (UnitManager.PcInterfaceInfo.IsSmPce1) {
						this.lblMessage.Text = String.Format(this.GetCommonText("PossibilityOfFailureOn"), target);
					}
					else {
						this.lblMessage.Text = String.Empty;
					}
				
					// Marks the target category on the bike window as the failing category.
					var categories = this.bikeControl.SelectionManager.Items.Where(sel => sel.Item == this.RecognitionResults.TargetUnitCategory);
					categories.ForEach(c => c.SelectionStatus = UnitStatus.TargetCategory);

				}

				// Waits for the right button before the final screen.
				yield return 0;
			}

			// Repeats the earlier clear with the same rule: when clearing fails and a battery is
			// present, control passes to the no-response sequence.
			if(UnitManager.ClearConnectedUnitList() == false) {
				if (UnitManager.IsBatteryExists) {
					this.WizardControl.Next(new PcConnectModeNoResponseSequencePanel());
					yield break;
				}
			}

			// The final screen hides the right button and offers Finish, which
			// CenterButtonClickedHandler handles.
			this.RightButtonVisible = false;
			this.SetCenterButtonText(this.GetCommonText("Finish"), this.GetCommonEnglishText("Finish"));
			this.CenterButtonVisible = true;

			if (this.RecognitionResults.IsAllNormal) {
				if (this.RecognitionResults.IsDiagnosisSkip) {
					this.lblMessage.Text = this.GetDiagnosis1by1Text("Msg17");
					this.colCategoryName.Visible = false;
				}
				else {
					this.lblMessage.Text = this.GetDiagnosis1by1Text("Msg18");
				}
			}
			else {
				this.lblMessage.Text = this.GetDiagnosis1by1Text("Msg12");
				// Lists the target category when any result has a failed restoration or a
				// diagnosis error.
				this.ShowCategoryNames(dr => (dr.FirmwareRestorationResult == FirmwareRestorationStatus.Fail || dr.DiagnosisResult == DiagnosisStatus.Error), true);
			}
		}

//--追加分
		private FirmwareRestorationStatus SetFirmwareRestorationStatus() {

			// Maps the returned parameter; unknown values give Waiting. The connected list is kept
			// for FirmwareNotBroken, because the diagnosis block then looks up the still-connected
			// unit.
			FirmwareRestorationStatus ret = FirmwareRestorationStatus.Waiting;
			if(this.lastReceivedParam == Params.FirmwareRestoreFinished) {
				ret = FirmwareRestorationStatus.Finish;
			}
			else if(this.lastReceivedParam == Params.FirmwareRestoreFailed){
				ret = FirmwareRestorationStatus.Fail;
			}
			else if(this.lastReceivedParam == Params.FirmwareNotBroken){
				ret = FirmwareRestorationStatus.NotBroken;
			}

			if(this.lastReceivedParam != Params.FirmwareNotBroken) {
				UnitManager.ClearConnectedUnitList();
			}

			return ret;
		}

		/// <summary>
		/// Uses the TargetCategory status by default.
		/// </summary>
		private void SetErrorCategory(UnitCategory category, UnitSpec spec) {
			this.SetErrorCategory(category, spec, UnitStatus.TargetCategory);
		}

		/// <summary>
		/// Unknown resets every item to Normal. Otherwise the selected units come from the spec, or
		/// from a copy of the preset list, and only the matching category gets the given status.
		/// When the spec is null and the preset list is empty, SelectUnitsList is left as it was.
		/// </summary>
		private void SetErrorCategory(UnitCategory category, UnitSpec spec, UnitStatus status) {
			
			if(category == UnitCategory.Unknown) {
				this.bikeControl.SelectionManager.Items.ForEach(r => r.SelectionStatus = UnitStatus.Normal);
				this.bikeControl.SelectUnitsList = null;
			}
			else {
				//--rev3.3.2.6バグ修正対応
				if (spec != null) {
					this.bikeControl.SelectUnitsList = null;
					// Builds one unit from the spec's model number so that only that model is
					// shown as selected.
					var unit = Unit.From(0, spec.ModelNo);
					var work = new List<Unit>();
					work.Add(unit);
					this.bikeControl.SelectUnitsList = work;
				}
				else if (spec == null && UnitManager.PresetConnectingUnitList != null && UnitManager.PresetConnectingUnitList.Any()) {
					this.bikeControl.SelectUnitsList = UnitManager.PresetConnectingUnitList.ToList();
				}
				//--rev3.3.2.6バグ修正対応//-**//
				foreach (var item in this.bikeControl.SelectionManager.Items) {
					item.SelectionStatus = (item.Item == category) ? status : UnitStatus.Normal;
				}
			}

			this.bikeControl.UpdateView();
		}

		private void ClearBikeWindow()
		{
			SetErrorCategory(UnitCategory.Unknown, null);
		}

		/// <summary>
		/// Lays the buttons out in two columns: the first seven (i 0 to 6) stack on the left, and
		/// the rest start again at the top, shifted 150 pixels right. Nine buttons give 7 left and
		/// 2 right; TabIndex follows the creation order.
		/// </summary>
		private void SetupUnitChoiceControls(IEnumerable<UnitSpec> specs) {
			this.DisposeUnitChoiceControls();

			this.RightButtonEnable = false;
			var targetSpecs = specs.Where(s => s.MinimumBootloaderGenerationNo == 1);
			var packed = this.PackLRSwitchUnits(targetSpecs);
			var top = 0;			
			var base2Top = 0;
			var i = 0;
			foreach (var spec in packed) {
				var bt = this.CreateUnitChoiceControl(spec);
				bt.Checked = false;

				//--行頭との関係で横2列は手動でTabIndexを設定
				if (i <= 6) {
					bt.TabIndex = i++;
					bt.Top = top + bt.Margin.Top;
					this.pnlUnitSelection.Controls.Add(bt);
					top += bt.Margin.Top + bt.Height + bt.Margin.Bottom;
				} else {
					var x = bt.Location.X;
					bt.Location = new Point(x + 150, bt.Location.Y);
					bt.TabIndex = i++;
					bt.Top = base2Top + bt.Margin.Top;
					this.pnlUnitSelection.Controls.Add(bt);
					base2Top += bt.Margin.Top + bt.Height + bt.Margin.Bottom;
				}

				//--rev3.3.2.6BT-19654対応段落先頭がラジオボタン、ここまで
				bt.CheckedChanged += new EventHandler(RadioButton_CheckedChanged);
			}
			this.pnlUnitSelection.Visible = true;
		}

		/// <summary>
		/// Pairs left and right variants into one choice: X-L, X-R and Y give [X-L, X-R] and [Y]. A
		/// -R model whose -L partner is absent stays alone. ToDictionary throws on duplicate
		/// ModelNo, and the output follows the dictionary's key order.
		/// </summary>
		private IEnumerable<IEnumerable<UnitSpec>> PackLRSwitchUnits(IEnumerable<UnitSpec> specs) {
			IList<IEnumerable<UnitSpec>> ret = new List<IEnumerable<UnitSpec>>();

			var dic = specs.ToDictionary(s => s.ModelNo);
			foreach (var modelNo in dic.Keys) {
				if (modelNo.EndsWith("-L")) {
					// The pattern swaps the final L for R to name the partner model.
					var rModelNo = modelNo.ReplaceRegex("L$", "R");
					if (dic.ContainsKey(rModelNo)) {
						ret.Add(new UnitSpec[] { dic[modelNo], dic[rModelNo] });
						continue;
					}
				}
				else if (modelNo.EndsWith("-R")) {
					var lModelNo = modelNo.ReplaceRegex("R$", "L");
					if (dic.ContainsKey(lModelNo)) {
						continue;
					}
				}

				ret.Add(new UnitSpec[] { dic[modelNo] });
			}

			return ret;
		}

		/// <summary>
		/// The controls are copied before Clear, so the live collection is not changed while they
		/// are disposed.
		/// </summary>
		private void DisposeUnitChoiceControls() {
			this.pnlUnitSelection.Visible = false;

			var controls = this.pnlUnitSelection.Controls.Cast<Control>().ToList();
			this.pnlUnitSelection.Controls.Clear();

			foreach (var control in controls) {
				control.Dispose();
			}
		}

		/// <summary>
		/// The Tag holds the whole spec group so GetSelectedUnitSpecs can return it. With a zero
		/// margin, the layout in SetupUnitChoiceControls advances by the button height alone.
		/// </summary>
		private RadioButton CreateUnitChoiceControl(IEnumerable<UnitSpec> specs) {
			var bt = new RadioButton();
			bt.Tag = specs;
			if (specs.Count() == 1) {
				bt.Text = specs.First().ModelNo;
			}
			else {
				bt.Text = Unit.GetJoinedModelNo(specs.Select(s => s.ModelNo));
			}
			bt.AutoSize = true;
			bt.MinimumSize = new Size(0, bt.Height);
			//--rev3.3.2.6BT-19654対応段落先頭がラジオボタン
			bt.Margin = new Padding(0);
			//--rev3.3.2.6BT-19654対応段落先頭がラジオボタン、ここまで

			return bt;
		}

		/// <summary>
		/// Returns the group of the first checked button, or null when none is checked.
		/// </summary>
		private IEnumerable<UnitSpec> GetSelectedUnitSpecs() {
			foreach (var ctrl in this.pnlUnitSelection.Controls) {
				var bt = ctrl as RadioButton;
				if (bt != null && bt.Checked) {
					return bt.Tag as IEnumerable<UnitSpec>;
				}
			}

			return null;
		}

		/// <summary>
		/// The grid shows at most one row, the target category's full name, and only when some
		/// result matches the filter.
		/// </summary>
		private void ShowCategoryNames(Func<UnitDiagnosisResult, bool> filter, bool setError)
		{
			this.grid.Rows.Clear();
			this.colCategoryName.HeaderText = this.GetCommonText("CategoryNameStr");

			var category = this.RecognitionResults.TargetUnitDiagnosisResults.Any(filter) ? this.RecognitionResults.TargetUnitCategory.ToFullString() : null;

			if(category != null) {
				var idx = this.grid.Rows.Add();
				var row = this.grid.Rows[idx];
				row.Cells[this.colCategoryName.Index].Value = category;

				this.grid.Visible = true; //BT:スプレッドビューに文字を表示させる
				EtubeCommon.AutoResizeGridColumns(this.grid, colCategoryName.Index);

				if (setError) {
					this.bikeControl.SelectionManager.Items.Where(sel => sel.Item == this.RecognitionResults.TargetUnitCategory).ForEach(c => c.SelectionStatus = UnitStatus.TargetCategory);
				}
			}
		}

		/// <summary>
		/// Looks up message text in the "Diagnosis one by one" section.
		/// </summary>
		private string GetDiagnosis1by1Text(string key) {
			return this.GetText("Diagnosis one by one", key);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Three stacked rows: the message, the unit choice panel, and the grid filling the rest.
		/// Both the grid and the choice panel start hidden, and DoLoad replaces the header text.
		/// </summary>
		private void InitializeComponent()
		{
			DataGridViewCellStyle gridCellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle categoryCellStyle = new DataGridViewCellStyle();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.grid = new DataGridView();
			this.lblMessage = new Label();
			this.pnlUnitSelection = new Panel();
			this.colCategoryName = new DataGridViewTextBoxColumn();
			this.tableLayoutPanel1.SuspendLayout();
			((ISupportInitialize)this.grid).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.grid, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.lblMessage, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.pnlUnitSelection, 0, 1);
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.tableLayoutPanel1.Location = new Point(5, 5);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new Size(341, 300);
			this.tableLayoutPanel1.TabIndex = 3;
			// 
			// grid
			// 
			this.grid.AllowUserToAddRows = false;
			this.grid.AllowUserToDeleteRows = false;
			this.grid.AllowUserToResizeRows = false;
			this.grid.BackgroundColor = SystemColors.Control;
			this.grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.grid.Columns.AddRange(new DataGridViewColumn[] { this.colCategoryName });
			gridCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
			gridCellStyle.BackColor = SystemColors.Window;
			gridCellStyle.Font = new Font("MS UI Gothic", 9F);
			gridCellStyle.ForeColor = SystemColors.ControlText;
			gridCellStyle.SelectionBackColor = SystemColors.Highlight;
			gridCellStyle.SelectionForeColor = SystemColors.HighlightText;
			gridCellStyle.WrapMode = DataGridViewTriState.False;
			this.grid.DefaultCellStyle = gridCellStyle;
			this.grid.Dock = DockStyle.Fill;
			this.grid.Location = new Point(0, 33);
			this.grid.Margin = new Padding(0, 5, 0, 0);
			this.grid.MultiSelect = false;
			this.grid.Name = "grid";
			this.grid.RowHeadersVisible = false;
			this.grid.RowTemplate.DefaultCellStyle.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.grid.RowTemplate.Height = 21;
			this.grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.grid.Size = new Size(341, 267);
			this.grid.StandardTab = true;
			this.grid.TabIndex = 3;
			this.grid.Visible = false;
			// 
			// lblMessage
			// 
			this.lblMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.lblMessage.AutoSize = true;
			this.lblMessage.BackColor = Color.FromArgb(240, 240, 240);
			this.lblMessage.ImeMode = ImeMode.NoControl;
			this.lblMessage.Location = new Point(5, 5);
			this.lblMessage.Margin = new Padding(5);
			this.lblMessage.MaximumSize = new Size(331, 0);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new Size(331, 12);
			this.lblMessage.TabIndex = 0;
			// 
			// pnlUnitSelection
			// 
			this.pnlUnitSelection.AutoSize = true;
			this.pnlUnitSelection.Dock = DockStyle.Top;
			this.pnlUnitSelection.Location = new Point(15, 25);
			this.pnlUnitSelection.Margin = new Padding(15, 3, 3, 3);
			this.pnlUnitSelection.Name = "pnlUnitSelection";
			this.pnlUnitSelection.Size = new Size(323, 0);
			this.pnlUnitSelection.TabIndex = 4;
			this.pnlUnitSelection.Visible = false;
			// 
			// colCategoryName
			// 
			categoryCellStyle.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.colCategoryName.DefaultCellStyle = categoryCellStyle;
			this.colCategoryName.Frozen = true;
			this.colCategoryName.HeaderText = "カテゴリ名";
			this.colCategoryName.Name = "colCategoryName";
			this.colCategoryName.ReadOnly = true;
			this.colCategoryName.SortMode = DataGridViewColumnSortMode.NotSortable;
			this.colCategoryName.Width = 93;
			// 
			// DiagnosisPanel
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.FromArgb(240, 240, 240);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Font = new Font("MS UI Gothic", 9F);
			this.Name = "DiagnosisPanel";
			this.Size = new Size(351, 310);
			this.Load += new EventHandler(this.DoLoad);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((ISupportInitialize)this.grid).EndInit();
			this.ResumeLayout(false);
		}
	}
}
