/*
 * A wizard page that lists unit categories for the current bike type in a grid, each row with a
 * select checkbox and a connection count, then checks the choice and hands it to
 * UnitRecognitionPanel. DoLoad builds a SelectionManager from one of the per-bike-type setup
 * methods and adds one row per item, storing that item in the row's Tag. Grid edits and
 * SelectionChanged events from the bike picture control therefore update the same SelectionData
 * objects. The isEventHandling flag keeps these two paths from triggering each other, and
 * allCheckReflectionFlag stops code updates of the select-all box from being pushed back into the
 * rows. Load must run before OnStart, OnRestart or the next button, because they all use the
 * manager that DoLoad creates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Commons;
using Commons.PInvoke;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.Customize;
using Torvofen.EtubeProject.WizardView.UnusualSequences;

namespace Torvofen.EtubeProject.WizardView.ConnectionCheck
{
	/// <summary>
	/// A wizard content page. It also implements ILogEventFiltering so the logger can be told about
	/// the select-all checkbox.
	/// </summary>
	public class UnitCategorySelectionPanel : WizardContentPanel, ILogEventFiltering
	{
		/// <summary>
		/// Assigned only in DoLoad and null before then. OnStart passes this same instance to the
		/// bike window, so both views read and write the same items.
		/// </summary>
		private SelectionManager<UnitCategory> selectionManager;
		private TableLayoutPanel tableLayoutPanel1;
		private DataGridView dgvUnitList;
		private Label lblMessage;
		private CheckBox chkSetAll;
		private DataGridViewCheckBoxColumn colSelect;
		private DataGridViewTextBoxColumn colCategoryName;
		private DataGridViewComboBoxColumn colConnectionCount;
		private LinkLabel lnSTConnectCount;
		private System.ComponentModel.IContainer components = null;
		
		public UnitCategorySelectionPanel()
		{
			PInvokeWrapper.SendMessage(0x8202, IntPtr.Zero, IntPtr.Zero);
			InitializeComponent();
			WorkingData.Initialize();
		}
		
		/// <summary>
		/// Counts the tagged rows whose SelectionData is Selected. It reads the model rather than
		/// the checkbox cells, so it depends on dgvUnitList_CellValueChanged having already copied
		/// each checkbox into rowInfo.Selected.
		/// </summary>
		private int SelectedItemCount
		{
			get
			{
				int selectedItemCount = 0;
				foreach (DataGridViewRow row in dgvUnitList.Rows)
				{
					SelectionData<UnitCategory> rowInfo = row.Tag as SelectionData<UnitCategory>;
					if ((rowInfo != null) && rowInfo.Selected)
					{
						selectedItemCount++;
					}
				}
				return selectedItemCount;
			}
		}
		
		private bool IsAnyItemSelected
		{
			get { return (0 < SelectedItemCount); }
		}
		
		private bool IsAllItemSelected
		{
			// An empty grid gives 0 == 0, which counts as all selected, so chkSetAll would show
			// checked while the next button stays disabled.
			get { return (SelectedItemCount == dgvUnitList.Rows.Count); }
		}

		private void DoLoad(object sender, EventArgs e)
		{
			// Appends the localized Msg5 text on a new line after the designer's default message.
			lblMessage.Text += (Environment.NewLine + GetLocalText("Msg5"));
			// SMG1・SMG2接続台数表示の表示有無
			var units = ApplicationCommons.CurrentBikeType.SupportedUnits.Where(s =>
				s.Category.In(UnitCategory.ST, UnitCategory.SW));
			// The link is shown only when the bike's supported ST/SW units include at least one
			// model number ending in "-L" and at least one ending in "-R". The query is deferred,
			// so it is evaluated once for each Any call.
			lnSTConnectCount.Visible = units.Any(s => s.ModelNo.EndsWith("-L"))
				&& units.Any(s => s.ModelNo.EndsWith("-R"));
			colSelect.HeaderText = GetCommonText("SelectStr");
			colCategoryName.HeaderText = GetCommonText("CategoryNameStr");
			colConnectionCount.HeaderText = GetCommonText("ConnectedUnitCount");
			// Rows are added in the order the setup method added its items, so the grid order
			// follows that method.
			selectionManager = CreateCategorySelectionManager();
			foreach (SelectionData<UnitCategory> selData in selectionManager.Items)
			{
				AddRow(selData);
			}
			EtubeCommon.AutoResizeGridColumns(dgvUnitList, colCategoryName.Index);

			if (this.lnSTConnectCount.Visible)
			{
				// アイドル状態に自動で接続台数リンクを表示する処理の設定
				ApplicationSettingsData settings = ApplicationSettingsDataOperation.GetInstance().Data;
				if (!settings.ConnectionCheckAutoNotificationDisableFlag)
				{
					// Application_Idle removes itself on its first call, so the information dialog
					// opens once after the page has loaded, and only when the auto-notification
					// setting is not disabled.
					Application.Idle += Application_Idle;
				}
			}
		}

		internal static SelectionManager<UnitCategory> CreateCategorySelectionManager()
		{
			return CreateCategorySelectionManager(ApplicationCommons.CurrentBikeType.BikeType);
		}
		
		/// <summary>
		/// A bike type that is not listed falls through and returns an empty manager, which leaves
		/// the grid with no rows. OtherEBike reaches the e-bike setup with true, so Di2Adapter is
		/// preselected and DU, SC and BT are not.
		/// </summary>
		internal static SelectionManager<UnitCategory> CreateCategorySelectionManager(BikeType type)
		{
			var selManager = new SelectionManager<UnitCategory>();
			switch (type)
			{
			case BikeType.Road:
				SetupRoadCategorySelection(selManager);
				break;
			case BikeType.MTB:
				SetupMTBCategorySelection(selManager);
				break;
			case BikeType.UrbanCity:
				SetupComfortCategorySelection(selManager);
				break;
			case BikeType.CityTrekking:
			case BikeType.EMTB:
			case BikeType.OtherEBike:
				SetupEBikeCategorySelection(selManager, type == BikeType.OtherEBike);
				break;
			case BikeType.Single:
				SetupSingleCategorySelection(selManager);
				break;
			}
			return selManager;
		}

		/// <summary>
		/// Exactly one of BMR and BTR2 is preselected, picked by IsSmPce1. ST starts selected with
		/// a count of 2, and the rest start with a count of 1.
		/// </summary>
		private static void SetupRoadCategorySelection(SelectionManager<UnitCategory> selManager)
		{
			var ebmwu1Data = new SelectionData<UnitCategory>(UnitCategory.BMR) { SelectedCount = 1 };
			var ebmwu2Data = new SelectionData<UnitCategory>(UnitCategory.BTR2) { SelectedCount = 1 };
			if (UnitManager.PcInterfaceInfo.IsSmPce1)
			{
				ebmwu1Data.Selected = true;
			}
			else
			{
				ebmwu2Data.Selected = true;
			}
			selManager.AddItem(ebmwu1Data);
			selManager.AddItem(ebmwu2Data);
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.ST)
				{ Selected = true, SelectedCount = 2 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.SW)
				{ Selected = false, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.FD)
				{ Selected = true, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.RD)
				{ Selected = true, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.EW)
				{ Selected = true, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.SC)
				{ Selected = false, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.EWW)
				{ Selected = false, SelectedCount = 1 });
		}

		private static void SetupMTBCategorySelection(SelectionManager<UnitCategory> selManager)
		{
			var ebmwu1Data = new SelectionData<UnitCategory>(UnitCategory.BMR) { SelectedCount = 1 };
			var ebmwu2Data = new SelectionData<UnitCategory>(UnitCategory.BTR2) { SelectedCount = 1 };
			if (UnitManager.PcInterfaceInfo.IsSmPce1)
			{
				ebmwu1Data.Selected = true;
			}
			else
			{
				ebmwu2Data.Selected = true;
			}
			selManager.AddItem(ebmwu1Data);
			selManager.AddItem(ebmwu2Data);
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.FSUS)
				{ Selected = true, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.RSUS)
				{ Selected = true, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.SUSSW)
				{ Selected = true, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.FD)
				{ Selected = false, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.ST)
				{ Selected = false, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.SW)
				{ Selected = true, SelectedCount = 2 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.RD)
				{ Selected = true, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.EW)
				{ Selected = true, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.SC)
				{ Selected = true, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.EWW)
				{ Selected = false, SelectedCount = 1 });
		}

		/// <summary>
		/// Only the interface item picked by IsSmPce1 gets SelectedCount 1 here. The other
		/// interface item keeps SelectionData's default count.
		/// </summary>
		private static void SetupComfortCategorySelection(SelectionManager<UnitCategory> selManager)
		{
			var ebmwu1Data = new SelectionData<UnitCategory>(UnitCategory.BMR);
			var ebmwu2Data = new SelectionData<UnitCategory>(UnitCategory.BTR2);
			if (UnitManager.PcInterfaceInfo.IsSmPce1)
			{
				ebmwu1Data.Selected = true;
				ebmwu1Data.SelectedCount = 1;
			}
			else
			{
				ebmwu2Data.Selected = true;
				ebmwu2Data.SelectedCount = 1;
			}
			selManager.AddItem(ebmwu1Data);
			selManager.AddItem(ebmwu2Data);
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.FD)
				{ Selected = false, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.ST)
				{ Selected = false, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.SW)
				{ Selected = true, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.SC)
				{ Selected = true, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.MU)
				{ Selected = true, SelectedCount = 1 });
		}

		/// <summary>
		/// isDi2Adapter makes Di2Adapter selected and DU, SC and BT unselected, or the reverse. SW
		/// always starts selected and MU never does.
		/// </summary>
		private static void SetupEBikeCategorySelection(SelectionManager<UnitCategory> selManager, bool isDi2Adapter)
		{
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.DU) { Selected = !isDi2Adapter, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.SC) { Selected = !isDi2Adapter, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.SW)
				{ Selected = true, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.MU) { Selected = false, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.BT) { Selected = !isDi2Adapter, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.Di2Adapter) { Selected = isDi2Adapter, SelectedCount = 1 });
		}

		/// <summary>
		/// Lists every category. Only the interface item picked by IsSmPce1 and the three
		/// suspension items start selected.
		/// </summary>
		private static void SetupSingleCategorySelection(SelectionManager<UnitCategory> selManager)
		{
			var ebmwu1Data = new SelectionData<UnitCategory>(UnitCategory.BMR) { SelectedCount = 1 };
			var ebmwu2Data = new SelectionData<UnitCategory>(UnitCategory.BTR2) { SelectedCount = 1 };
			if (UnitManager.PcInterfaceInfo.IsSmPce1)
			{
				ebmwu1Data.Selected = true;
			}
			else
			{
				ebmwu2Data.Selected = true;
			}
			selManager.AddItem(ebmwu1Data);
			selManager.AddItem(ebmwu2Data);
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.FSUS) { Selected = true, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.RSUS) { Selected = true, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.SUSSW) { Selected = true, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.FD) { Selected = false, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.SC) { Selected = false, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.ST) { Selected = false, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.SW) { Selected = false, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.RD) { Selected = false, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.EW) { Selected = false, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.MU) { Selected = false, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.EWW) { Selected = false, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.Di2Adapter) { Selected = false, SelectedCount = 1 });
			selManager.AddItem(new SelectionData<UnitCategory>(UnitCategory.DU) { Selected = false, SelectedCount = 1 });
		}

		/// <summary>
		/// The handler is removed first so it runs once. Without that, it would run again each time
		/// the application goes idle, including inside the modal dialog opened below.
		/// </summary>
		private void Application_Idle(object sender, EventArgs e)
		{
			Application.Idle -= Application_Idle;	// 不要イベントハンドラ削除
			
			// コントロール消滅後、メッセージ表示を行わない
			if (IsDisposed)
			{
				return;
			}
			// The guide images for the first guide setting under that key that has a LeftX button
			// are shown while the dialog is open. The previously targeted guide control is closed
			// afterwards.
			GuideViewControl.GuideCloseAll();

			var oldControl = GuideViewControl.GetTargetControl();
			// Control	設定ガイド

			var info = GuideSettings.Of["ST-9070-L"].FirstOrDefault(set => set.Buttons.Any(b => b.Key == SwitchButtonType.LeftX));
			if (info != null)
			{
				// <本体>
				GuideViewControl.GuideShow(info.Back.Location.X, info.Back.Location.Y, info.Back.Image, true);
				// Control
				var btn = info.Buttons[SwitchButtonType.LeftX];
				GuideViewControl.GuideShow(btn.Location.X, btn.Location.Y, btn.Image, true);
			}

			//自動リンク
			using (ConnectionCountInformationForm frm = new ConnectionCountInformationForm())
			{
				// Unlike the link handler, this leaves IsShowSettingControl at its default value.
				frm.ShowDialog(this);
			}

			GuideViewControl.GuideClose(oldControl);

		}

		/// <summary>
		/// When the bike allows fewer than 2 units of this category, the combo cell is replaced by
		/// a read-only text cell fixed at "1", whatever SelectedCount holds. Otherwise the combo
		/// lists "1" to max as strings and shows SelectedCount. For example, a max of 3 with
		/// SelectedCount 2 lists "1","2","3" and shows "2".
		/// </summary>
		private int AddRow(SelectionData<UnitCategory> selData)
		{
			int index = dgvUnitList.Rows.Add();
			var row = dgvUnitList.Rows[index];
			row.Cells[colCategoryName.Index].Value = selData.Item.ToFullString();

			// 自転車種別ごとに接続数を変更する
			int maxCount = ApplicationCommons.CurrentBikeType.GetMaxUnitConnectableCount(selData.Item);
			if (maxCount < 2)
			{
				var textCell = new DataGridViewTextBoxCell();
				row.Cells[colConnectionCount.Index] = textCell;
				textCell.Value = "1";
				textCell.ReadOnly = true;
			}
			else
			{
				var comboCount = new List<string>();
				for (int i = 1; i <= maxCount; i++)
				{
					comboCount.Add(i.ToString());
				}

				// This relies on the column's default cell being a DataGridViewComboBoxCell,
				// because only the low-count branch replaces it.
				var comboCell = row.Cells[colConnectionCount.Index] as DataGridViewComboBoxCell;
				comboCell.DataSource = comboCount;
				comboCell.Value = selData.SelectedCount.ToString();
			}

			row.Cells[colSelect.Index].Value = selData.Selected;
			// The Tag is set last. CellValueChanged events raised while the cells above are filled
			// find no tag and return, so they leave the SelectionData unchanged.
			row.Tag = selData;
			return index;
		}

		// BUGTRACKER_NO.0214 NEW.3-2-1-12
		internal override void OnRestart(WizardContentInfo prevContentInfo)
		{
			// The back button stays visible only when the previous page was UnitRecognitionPanel.
			base.OnRestart(prevContentInfo);

			// 二重起動対策で、Restart時のコンテンツIDをチェック

			if (prevContentInfo.ContentID != typeof(UnitRecognitionPanel).FullName)
			{
				LeftButtonVisible = false;
			}
			// If the connected list cannot be cleared and a battery exists, the wizard moves to
			// PcConnectModeNoResponseSequencePanel and returns before the statuses below are
			// reset.
			if (!UnitManager.ClearConnectedUnitList())
			{
				// バッテリーが通信可能でない時、PcConnectModeNoResponseSequencePanelにする
				// バッテリーが見つからない時（目視認識結果が無い時）は、遷移しないので、以降の処理は実行されない
				if (UnitManager.IsBatteryExists)
				{
					WizardControl.Next(new PcConnectModeNoResponseSequencePanel());
					return;
				}
			}
			foreach (var selData in selectionManager.Items)
			{
				// Clears earlier recognition results. Selected items become SelectedButUnknown and
				// all others become MissingUnit.
				selData.SelectionStatus = selData.Selected ? UnitStatus.SelectedButUnknown : UnitStatus.MissingUnit;
			}
		}
		
		/// <summary>
		/// Syncs chkSetAll and the next button with the selections, then points the current cell at
		/// the selected row's first cell. It then gives the main form's category bike window this
		/// panel's manager. Editing and the SelectionChanged subscription are switched on here and
		/// undone in OnStop, so the picture is editable only while this page is running.
		/// </summary>
		internal override void OnStart()
		{
			base.OnStart();
			
			UpdateGuiFromUnitSelections();
			if (0 < dgvUnitList.SelectedRows.Count)
			{
				dgvUnitList.CurrentCell = dgvUnitList.SelectedRows[0].Cells[0];
			}
			var bikeControl = MainFormManager.MainForm.ChangeBikeWindow(BikeWindowType.Categories);
			var selBikeControl = bikeControl as SelectionBikeControl<UnitCategory>;
			selBikeControl.SelectionManager = selectionManager;
			selectionManager.AllowEdit = true;
			selectionManager.SelectionChanged += selectionManager_SelectionChanged;
			dgvUnitList.Focus();
		}

		internal override void OnStop()
		{
			base.OnStop();
			
			selectionManager.AllowEdit = false;
			selectionManager.SelectionChanged -= selectionManager_SelectionChanged;
		}

		/// <summary>
		/// Builds one CategoryRecognitionResult for each selected row, carrying the row's
		/// connection count. The results pass through IsUnitSelectionOk and the e-bike checks
		/// before they go to UnitRecognitionPanel.
		/// </summary>
		public override void RightButtonClickedHandler()
		{
			var targets = new List<CategoryRecognitionResult>();
			foreach (DataGridViewRow row in dgvUnitList.Rows)
			{
				var rowInfo = row.Tag as SelectionData<UnitCategory>;
				if ((rowInfo != null) && rowInfo.Selected)
				{
					targets.Add(new CategoryRecognitionResult
					{
						TargetUnitCategory = rowInfo.Item,
						IsSelected = true,
						TargetCount = rowInfo.SelectedCount
					});
				}
			}
			if (!IsUnitSelectionOk(targets)) return;
			// For the e-bike types: with DU selected, the user must confirm (Msg3 if BT is also
			// selected, Msg4 if not). BT without DU is refused outright with Msg2.
			if (ApplicationCommons.CurrentBikeType.BikeType.IsSupportedSystem())
			{
				// BUGTRACKER-NO.0282
				var containEbtu = targets.Any(r => r.TargetUnitCategory == UnitCategory.DU);
				var containStw = targets.Any(r => r.TargetUnitCategory == UnitCategory.BT);
				if (containEbtu)
				{
					if (containStw)
					{
						var result = MessageDialog.ShowConfirm(GetLocalText("Msg3"));
						if (result != DialogResult.Yes) return;
					}
					else
					{
						var result = MessageDialog.ShowConfirm(GetLocalText("Msg4"));
						if (result != DialogResult.Yes) return;
					}
				}
				else
				{
					if (containStw)
					{
						MessageDialog.ShowWarning(GetLocalText("Msg2"));
						return;
					}
				}
			}
			var contentPanel = new UnitRecognitionPanel();
			contentPanel.RecognitionTargets = targets;
			WizardControl.Next(contentPanel);
		}

		/// <summary>
		/// Each pair in ng1 is mutually exclusive. A pair matches when both of its members are
		/// selected, that is, when its intersection with the selection is as long as the pair. The
		/// first match produces a warning that lists the pair. For example, selecting both FD and
		/// SC is refused.
		/// </summary>
		private bool IsUnitSelectionOk(IEnumerable<CategoryRecognitionResult> targets)
		{
			var ng1 = new[]
			{
				new[] { UnitCategory.BMR, UnitCategory.BTR2 },
				new[] { UnitCategory.FD, UnitCategory.SC },
				new[] { UnitCategory.Di2Adapter, UnitCategory.DU },
				new[] { UnitCategory.Di2Adapter, UnitCategory.BT },
				new[] { UnitCategory.Di2Adapter, UnitCategory.SC }
			};
			var selectedCategories = from rr in targets select rr.TargetUnitCategory;
			var matchedNg = ng1.FirstOrDefault(cmb => 
				cmb.Intersect(selectedCategories).Count() == cmb.Count());
			if (matchedNg != null)
			{
				var message = new StringBuilder();
				message.AppendLine(string.Format(GetCommonText("Only 1 unit category from following list can be selected"), 1));
				foreach (var c in matchedNg)
				{
					message.AppendLine("  " + c.ToFullString());
				}
				MessageDialog.ShowWarning(message.ToString());
				return false;
			}
	
			// SMG1・SM-SWM2を合計6ユニットを超えた場合、エラー
			var stswCount = targets.Where(rr => rr.TargetUnitCategory == UnitCategory.ST || rr.TargetUnitCategory == UnitCategory.SW)
				.Sum(rr => rr.TargetCount);
			if (6 < stswCount)
			{
				MessageDialog.ShowWarning(string.Format(GetCommonText("Only up to a total of x units can be recognized STSW"), 6));
				return false;
			}
	
			return true;
		}
		
		// allCheckReflectionFlagにfalseを設定する理由について
		// OnStart内を通してからデータグリッドのチェックボックスがチェック状態に変更された場合、
		// チェックボックスにチェックがついているか確認するメソッドIsAllItemSelected()により
		// 全グリッドのセルの中にチェックが付いているセルの数を取得し、その数が比較対象の値(dgvUnitList.Rows.Count)より小さいため、
		// false判定とされ、取得したグリッドのチェックボックスをチェックを入れてもらう処理を中止してしまう。
		// そのため、フラグをfalseにして、外す。this.chkSetAll_CheckedChangedが呼ばれても外す
		private bool allCheckReflectionFlag = true;

		/// <summary>
		/// The flag is cleared while chkSetAll is assigned, so chkSetAll_CheckedChanged does not
		/// copy the value into every row. Otherwise, with 3 of 5 rows selected, setting Checked to
		/// false would uncheck all five.
		/// </summary>
		private void UpdateGuiFromUnitSelections()
		{
			allCheckReflectionFlag = false;
			
			chkSetAll.Checked = IsAllItemSelected;
			RightButtonEnable = IsAnyItemSelected;

			allCheckReflectionFlag = true;
		}

		/// <summary>
		/// Shared by SelectionChanged and CellValueChanged. Each of them writes to the other side,
		/// and the flag makes the resulting echo return at once.
		/// </summary>
		private bool isEventHandling = false;

		/// <summary>
		/// Mirrors a selection made in the bike window onto the matching row. When an item is
		/// selected and allows more than one unit, a count dialog opens first. OK writes the
		/// checkbox and the count into the row and into rowInfo.SelectedCount. Cancel turns
		/// e.Selected back to false and returns without refreshing the GUI. The cell writes do not
		/// reach CellValueChanged because of the flag, so rowInfo.Selected is not written here.
		/// </summary>
		private void selectionManager_SelectionChanged(object sender, SelectionEventArgs<UnitCategory> e)
		{
			if (this.isEventHandling) return;
			this.isEventHandling = true;
			try
			{
				foreach (DataGridViewRow row in dgvUnitList.Rows)
				{
					var rowInfo = row.Tag as SelectionData<UnitCategory>;
					if ((rowInfo == null) || (rowInfo.Item != e.Item)) continue;
					var maxConnectCount = ApplicationCommons.CurrentBikeType.GetMaxUnitConnectableCount(e.Item);
					if (e.Selected && 1 < maxConnectCount)
					{
						// 接続台数選択ダイアログ表示
						using (var dialog = new ConnectCountDialog())
						{
							dialog.TargetName = e.Item.ToString();
							dialog.MaxConnectCount = maxConnectCount;
							dialog.SelectedConnectCount = rowInfo.SelectedCount;
							DialogResult dialogResult = dialog.ShowDialog(this);
							if (dialogResult == DialogResult.OK)
							{
								dgvUnitList.BeginEdit(false);
								row.Cells[colSelect.Index].Value = true;
								row.Cells[colConnectionCount.Index].Value = dialog.SelectedConnectCount.ToString();
								dgvUnitList.EndEdit();
								rowInfo.SelectedCount = dialog.SelectedConnectCount;
							}
							else
							{
								// ダイアログでキャンセルなら、チェックを付けなかったことにする
								e.Selected = false;
								return;
							}
						}
					}
					else
					{
						dgvUnitList.BeginEdit(false);
						row.Cells[colSelect.Index].Value = e.Selected;
						dgvUnitList.EndEdit();
					}
					UpdateGuiFromUnitSelections();
					break;
				}
			}
			finally
			{
				this.isEventHandling = false;
			}
		}
		
		/// <summary>
		/// Runs only for user changes. It writes the new state into every row's checkbox, and each
		/// write raises CellValueChanged, which updates that row's SelectionData and refreshes the
		/// GUI.
		/// </summary>
		private void chkSetAll_CheckedChanged(object sender, EventArgs e)
		{
			if (allCheckReflectionFlag)
			{
				if (CurrentCondition == Condition.Running)
				{
					Log.CheckBoxCheckedChangedLog(chkSetAll);
				}
				var newCheck = chkSetAll.Checked;
				foreach (DataGridViewRow row in dgvUnitList.Rows)
				{
					row.Cells[colSelect.Index].Value = newCheck;
				}
			}
		}

		/// <summary>
		/// Handles edits in any column. It re-reads the count cell each time and copies the
		/// checkbox into Selected only when the select column changed. Row indexes outside the grid
		/// and untagged rows are ignored.
		/// </summary>
		private void dgvUnitList_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (this.isEventHandling) return;
			this.isEventHandling = true;
			try
			{
				SelectionData<UnitCategory> rowInfo = null;
				if ((0 <= e.RowIndex) && (e.RowIndex < dgvUnitList.Rows.Count))
				{
					rowInfo = dgvUnitList.Rows[e.RowIndex].Tag as SelectionData<UnitCategory>;
				}
				if (rowInfo == null) return;
				int selectedCount = 0;
				// TryParse sets 0 on failure, so an empty or non-numeric count cell stores
				// SelectedCount 0.
				int.TryParse(dgvUnitList[colConnectionCount.Index, e.RowIndex].FormattedValue as string, out selectedCount);
				rowInfo.SelectedCount = selectedCount;
				if (e.ColumnIndex == colSelect.Index)
				{
					// The select column's NullValue is false and AddRow always sets a bool, so
					// this cast expects a bool value.
					rowInfo.Selected = (bool)dgvUnitList[colSelect.Index, e.RowIndex].Value;
				}
				if (e.ColumnIndex == colConnectionCount.Index)
				{
					Log.OperationLog(this, string.Format("Change {0} of {1}: {2}", colConnectionCount.HeaderText, rowInfo.Item, rowInfo.SelectedCount));
				}
				UpdateGuiFromUnitSelections();
			}
			finally
			{
				this.isEventHandling = false;
			}
		}

		/// <summary>
		/// Without an immediate commit, a checkbox or combo change would raise CellValueChanged
		/// only when the cell loses focus, and the selections would lag behind the screen.
		/// </summary>
		private void dgvUnitList_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			// セルの値の変更を反映させる
			dgvUnitList.CommitEdit(DataGridViewDataErrorContexts.Commit);
		}

		/// <summary>
		/// Space only moves the current cell to the selected row's checkbox and does not toggle it
		/// here. Return moves to the count cell and sends F4 to open its list. It is marked handled
		/// so the grid does not also move down a row.
		/// </summary>
		private void dgvUnitList_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.Tab)
			{
				// このControl内のNextControlにフォーカスしないように
				e.Handled = true;
				return;
			}
			if (dgvUnitList.SelectedRows.Count < 1) return;
			switch (e.KeyCode)
			{
			case Keys.Space:
				dgvUnitList.CurrentCell = dgvUnitList.SelectedRows[0].Cells[colSelect.Index];
				break;
			case Keys.Return:
				// コンボボックスを開く
				dgvUnitList.CurrentCell = dgvUnitList.SelectedRows[0].Cells[colConnectionCount.Index];
				SendKeys.Send("{F4}");
				e.Handled = true;
				break;
			}
		}

		/// <summary>
		/// Clicks on headers and on the other columns are ignored. A count cell already in edit
		/// mode is sent F4 only when its list is closed, so a second click does not close it again.
		/// </summary>
		private void dgvUnitList_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0) return;
			if (e.ColumnIndex != colConnectionCount.Index) return;

			// クリックで値を切り替えられないコンボボックスに対し、
			// クリック時にコンボボックスを開ける
			if (dgvUnitList[e.ColumnIndex, e.RowIndex].IsInEditMode)
			{
				if (!((DataGridViewComboBoxEditingControl)dgvUnitList.EditingControl).DroppedDown)
				{
					SendKeys.Send("{F4}");
				}
			}
			else
			{
				SendKeys.Send("{F4}");
			}
		}

		private void dgvUnitList_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			// Only columns between the first column and the count column are painted this way,
			// which means the category name column. They are painted with every part except the
			// focus rectangle.
			if ((0 < e.ColumnIndex) && (0 <= e.RowIndex) && (e.ColumnIndex < colConnectionCount.Index))
			{
				// グリッドの行がフォーカスを持っている場合でもセレクション色にしない
				var paintPart = e.PaintParts & ~DataGridViewPaintParts.Focus;
				e.Paint(e.ClipBounds, paintPart);
				e.Handled = true;
			}
		}

		/// <summary>
		/// After validation the current cell goes back to the first cell of the selected row, as
		/// OnStart does.
		/// </summary>
		private void dgvUnitList_Validated(object sender, EventArgs e)
		{
			// カレントセル情報の初期化処理
			if (0 < dgvUnitList.SelectedRows.Count)
			{
				dgvUnitList.CurrentCell = dgvUnitList.SelectedRows[0].Cells[0];
			}
		}

		public FilteringOrder LogEventFilteringOrder
		{
			get
			{
				return FilteringOrder.Normal;
			}
		}

		/// <summary>
		/// Only chkSetAll is listed, and its name is read on every call.
		/// </summary>
		public string[] LogEventFilteringControlNames
		{
			get
			{
				return new[]
				{
					chkSetAll.Name
				};
			}
		}

		/// <summary>
		/// Shows the same guide images and information dialog as Application_Idle, but with
		/// IsShowSettingControl set to false.
		/// </summary>
		private void lnSTConnectCount_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			GuideViewControl.GuideCloseAll();

			var oldControl = GuideViewControl.GetTargetControl();
			// Control	設定ガイド
			var info = GuideSettings.Of["ST-9070-L"].FirstOrDefault(set => set.Buttons.Any(b => b.Key == SwitchButtonType.LeftX));
			if (info != null)
			{
				// <本体>
				GuideViewControl.GuideShow(info.Back.Location.X, info.Back.Location.Y, info.Back.Image, true);
				// Control
				var btn = info.Buttons[SwitchButtonType.LeftX];
				GuideViewControl.GuideShow(btn.Location.X, btn.Location.Y, btn.Image, true);
			}

			//自動リンク
			using (ConnectionCountInformationForm frm = new ConnectionCountInformationForm())
			{
				frm.IsShowSettingControl = false;
				frm.ShowDialog(this);
			}

			GuideViewControl.GuideClose(oldControl);

		}

		/// <summary>
		/// The key and visibility handlers are attached each time a combo editor appears. The grid
		/// reuses its editing control, so currentComboBox_VisibleChanged removes them when it hides
		/// to keep them from piling up.
		/// </summary>
		private void dgvUnitList_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			var combo = e.Control as DataGridViewComboBoxEditingControl;
			if (combo != null)
			{
				// 編集モード中にクリックで値を切り替えられない仕様を回避
				combo.PreviewKeyDown += currentComboBox_PreviewKeyDown;
				combo.VisibleChanged += currentComboBox_VisibleChanged;
			}
		}

		/// <summary>
		/// Typing a digit picks the first list item that starts with it. Any key with Alt, Control
		/// or Shift held is ignored. Number-pad keys lose their NumPad prefix, so NumPad2 matches
		/// "2". With a list of "1" to "12", typing 1 picks "1".
		/// </summary>
		private void currentComboBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			if (e.Alt || e.Control || e.Shift) return;

			// Shiftや空白を除去
			var conv = new KeysConverter();
			var input = conv.ConvertToInvariantString(e.KeyData).Replace("NumPad", string.Empty);

			var combo = sender as DataGridViewComboBoxEditingControl;
			var data = combo.DataSource as ICollection<string>;
			if (data != null)
			{
				foreach (var item in data)
				{
					if (item.StartsWith(input))
					{
						combo.SelectedItem = item;
						break;
					}
				}
			}
		}

		private void currentComboBox_VisibleChanged(object sender, EventArgs e)
		{
			var combo = sender as DataGridViewComboBoxEditingControl;
			if ((combo != null) && (!combo.Visible))
			{
				combo.PreviewKeyDown -= currentComboBox_PreviewKeyDown;
				combo.VisibleChanged -= currentComboBox_VisibleChanged;
			}
		}

		/// <summary>
		/// components is disposed only on an explicit dispose. The base class then disposes the
		/// child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out four table rows: the message, the link, select-all, and the grid taking the
		/// remaining height. It also wires every grid, checkbox, link and Load handler used above,
		/// with Load mapped to DoLoad.
		/// </summary>
		private void InitializeComponent()
		{
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.dgvUnitList = new DataGridView();
			this.colSelect = new DataGridViewCheckBoxColumn();
			this.colCategoryName = new DataGridViewTextBoxColumn();
			this.colConnectionCount = new DataGridViewComboBoxColumn();
			this.lblMessage = new Label();
			this.chkSetAll = new CheckBox();
			this.lnSTConnectCount = new LinkLabel();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvUnitList)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.dgvUnitList, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.lblMessage, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.chkSetAll, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.lnSTConnectCount, 0, 1);
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.tableLayoutPanel1.Location = new Point(5, 5);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 4;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new Size(341, 309);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// dgvUnitList
			// 
			this.dgvUnitList.AllowUserToAddRows = false;
			this.dgvUnitList.AllowUserToDeleteRows = false;
			this.dgvUnitList.AllowUserToResizeRows = false;
			this.dgvUnitList.BackgroundColor = SystemColors.Control;
			this.dgvUnitList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvUnitList.Columns.AddRange(new DataGridViewColumn[] {
				this.colSelect,
				this.colCategoryName,
				this.colConnectionCount});
			dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.TopLeft;
			dataGridViewCellStyle1.BackColor = SystemColors.Window;
			dataGridViewCellStyle1.Font = new Font("MS UI Gothic", 9F);
			dataGridViewCellStyle1.ForeColor = SystemColors.ControlText;
			dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
			this.dgvUnitList.DefaultCellStyle = dataGridViewCellStyle1;
			this.dgvUnitList.Dock = DockStyle.Fill;
			this.dgvUnitList.Location = new Point(0, 55);
			this.dgvUnitList.Margin = new Padding(0);
			this.dgvUnitList.MultiSelect = false;
			this.dgvUnitList.Name = "dgvUnitList";
			this.dgvUnitList.RowHeadersVisible = false;
			this.dgvUnitList.RowTemplate.DefaultCellStyle.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.dgvUnitList.RowTemplate.Height = 21;
			this.dgvUnitList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.dgvUnitList.Size = new Size(341, 254);
			this.dgvUnitList.StandardTab = true;
			this.dgvUnitList.TabIndex = 3;
			this.dgvUnitList.CellValueChanged += new DataGridViewCellEventHandler(this.dgvUnitList_CellValueChanged);
			this.dgvUnitList.Validated += new EventHandler(this.dgvUnitList_Validated);
			this.dgvUnitList.CellPainting += new DataGridViewCellPaintingEventHandler(this.dgvUnitList_CellPainting);
			this.dgvUnitList.CellClick += new DataGridViewCellEventHandler(this.dgvUnitList_CellClick);
			this.dgvUnitList.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dgvUnitList_EditingControlShowing);
			this.dgvUnitList.CurrentCellDirtyStateChanged += new EventHandler(this.dgvUnitList_CurrentCellDirtyStateChanged);
			this.dgvUnitList.KeyDown += new KeyEventHandler(this.dgvUnitList_KeyDown);
			// 
			// colSelect
			// 
			dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle2.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			dataGridViewCellStyle2.NullValue = false;
			this.colSelect.DefaultCellStyle = dataGridViewCellStyle2;
			this.colSelect.Frozen = true;
			this.colSelect.HeaderText = "選択";
			this.colSelect.Name = "colSelect";
			this.colSelect.Width = 35;
			// 
			// colCategoryName
			// 
			dataGridViewCellStyle3.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.colCategoryName.DefaultCellStyle = dataGridViewCellStyle3;
			this.colCategoryName.Frozen = true;
			this.colCategoryName.HeaderText = "カテゴリ名";
			this.colCategoryName.Name = "colCategoryName";
			this.colCategoryName.ReadOnly = true;
			this.colCategoryName.SortMode = DataGridViewColumnSortMode.NotSortable;
			this.colCategoryName.Width = 93;
			// 
			// colConnectionCount
			// 
			dataGridViewCellStyle4.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.colConnectionCount.DefaultCellStyle = dataGridViewCellStyle4;
			this.colConnectionCount.HeaderText = "接続ユニット数";
			this.colConnectionCount.Name = "colConnectionCount";
			this.colConnectionCount.Resizable = DataGridViewTriState.True;
			this.colConnectionCount.Width = 93;
			// 
			// lblMessage
			// 
			this.lblMessage.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
			this.lblMessage.AutoSize = true;
			this.lblMessage.BackColor = Color.FromArgb(240, 240, 240);
			this.lblMessage.ImeMode = ImeMode.NoControl;
			this.lblMessage.Location = new Point(5, 5);
			this.lblMessage.Margin = new Padding(5);
			this.lblMessage.MaximumSize = new Size(331, 0);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new Size(331, 12);
			this.lblMessage.TabIndex = 0;
			this.lblMessage.Text = "接続するユニットを選択して下さい。";
			// 
			// chkSetAll
			// 
			this.chkSetAll.AutoSize = true;
			this.chkSetAll.BackColor = Color.FromArgb(240, 240, 240);
			this.chkSetAll.ImeMode = ImeMode.NoControl;
			this.chkSetAll.Location = new Point(5, 39);
			this.chkSetAll.Margin = new Padding(5, 5, 5, 0);
			this.chkSetAll.Name = "chkSetAll";
			this.chkSetAll.Size = new Size(74, 16);
			this.chkSetAll.TabIndex = 2;
			this.chkSetAll.Text = "全選択(&L)";
			this.chkSetAll.UseVisualStyleBackColor = false;
			this.chkSetAll.CheckedChanged += new EventHandler(this.chkSetAll_CheckedChanged);
			// 
			// lnSTConnectCount
			// 
			this.lnSTConnectCount.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.lnSTConnectCount.AutoSize = true;
			this.lnSTConnectCount.Location = new Point(178, 22);
			this.lnSTConnectCount.Name = "lnSTConnectCount";
			this.lnSTConnectCount.Size = new Size(160, 12);
			this.lnSTConnectCount.TabIndex = 1;
			this.lnSTConnectCount.TabStop = true;
			this.lnSTConnectCount.Text = "STとSWの接続ユニット数について";
			this.lnSTConnectCount.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnSTConnectCount_LinkClicked);
			// 
			// UnitCategorySelectionPanel
			// 
			this.AutoScaleMode = AutoScaleMode.None;
			this.BackColor = Color.FromArgb(240, 240, 240);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Font = new Font("MS UI Gothic", 9F);
			this.Name = "UnitCategorySelectionPanel";
			this.Size = new Size(351, 319);
			this.Load += new EventHandler(this.DoLoad);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvUnitList)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
