using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeData;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.FirmwareProgressHelper;
using Torvofen.EtubeProject.WizardView.FirmwareWriting;
using Torvofen.SMPCE1COM;

namespace Torvofen.EtubeProject.WizardView.FirmwareUpdate
{
    /// <summary>
    /// ファームウェア更新画面。UpdateListが渡されなければ、接続中のユニットのファームウェアを
    /// ファームウェアファイルの最新版と比べ、新しい版のあるユニットを並べて更新の確認を求める。
    /// UpdateListが渡されたとき(呼び出し元で確認済み)は、表示してすぐ書き込む。
    /// 書き込みは1ユニットずつ進捗と残り時間を表示しながら行い、終わればユニットを認識し直す。
    /// 途中で失敗したユニットはブートローダのまま残ることがあるため、復元の画面へ進める。
    /// </summary>
    public class UpdatePanel : FirmwareProgressPanel
    {
        private DataGridView grid;
        private DataGridViewTextBoxColumn colUnitName;
        private DataGridViewTextBoxColumn colVersion;
        private DataGridViewTextBoxColumn colNewVersion;
        private DataGridViewTextBoxColumn colResult;

        /// <summary>
        /// 無線チップのファームウェアも書き込むユニット
        /// </summary>
        private readonly List<FirmwareWorkingData> nrfUpdateList = new List<FirmwareWorkingData>();

        private List<FirmwareWorkingData> updateList;

        /// <summary>
        /// ファームウェア更新対象のユニットのリスト(更新順)
        /// </summary>
        public IEnumerable<FirmwareWorkingData> UpdateList
        {
            get { return updateList; }
            set { updateList = value != null ? value.ToList() : null; }
        }

        /// <summary>
        /// 修復のための更新か(タイトルが「ファームウェア復元」になる)
        /// </summary>
        public bool IsFwRapair { get; set; }

        public UpdatePanel()
        {
            InitializeComponent();
            Load += new EventHandler(DoLoad);
        }

        private void DoLoad(object sender, EventArgs e)
        {
            if (IsFwRapair)
            {
                ContentTitle = GetCommonText("Firmware restoration");
            }
            colUnitName.HeaderText = GetCommonText("UnitNameStr");
            colVersion.HeaderText = GetCommonText("VersionStr");
            colNewVersion.HeaderText = GetLocalText("colNewVersion");
            colResult.HeaderText = GetLocalText("colResult");

            // Without a list from the caller the units are compared with the firmware files
            // here, and the update waits for the user's confirmation.
            bool confirm = updateList == null;
            if (confirm)
            {
                updateList = UnitManager.ConnectedUnitList
                    .Where(u => u.IsNewerFirmwareExists)
                    .OrderBy(u => u.UnitSpec.Firmware.Order)
                    .Select(u => new FirmwareWorkingData { Unit = u, UpdateFileSet = u.UnitSpec.Firmware.GetNewestUpdateFileSet(u.IsPrototype) })
                    .ToList();
            }
            foreach (var data in updateList)
            {
                grid.Rows.Add(data.Unit.Name, data.Unit.Version, data.UpdateFileSet != null ? data.UpdateFileSet.Version : null, null);
            }

            if (!confirm)
            {
                StartUpdate();
            }
            else if (updateList.Any())
            {
                lblMessage.Text = GetLocalText("Msg1");
                SetRightButtonText(GetCommonText("Update"), GetCommonEnglishText("Update"));
            }
            else
            {
                lblMessage.Text = GetLocalText("Msg2");
                LeftButtonVisible = false;
                RightButtonVisible = false;
                SetCenterButtonText(GetCommonText("Finish"), GetCommonEnglishText("Finish"));
            }
        }

        public override void RightButtonClickedHandler()
        {
            if (worker == null)
            {
                StartUpdate();
            }
            else
            {
                // 失敗した更新の復元へ
                WizardControl.Next(new PrepareRestorationPanel
                {
                    TerminatedFirmupInfo = ApplicationSettingsDataOperation.GetInstance().Data.GetTerminatedFirmwareUpdateInfo()
                });
            }
        }

        private void StartUpdate()
        {
            LeftButtonVisible = false;
            CenterButtonVisible = false;
            RightButtonVisible = false;

            // 無線チップの更新可否(ダウンロードの確認を出すことがあるので、書き込み前にここで確かめる)
            foreach (var data in updateList.Where(d => d.Unit is MultipleFirmwareWirelessChipUnit))
            {
                var check = WirelessChipVersionCheck.UpdateCompatibleGetStr(data.Unit, data.UpdateFileSet);
                if (!string.IsNullOrEmpty(check.Item3))
                {
                    MessageDialog.ShowWarning(check.Item3);
                }
                if (check.Item1 && check.Item2)
                {
                    nrfUpdateList.Add(data);
                }
            }

            lblMessage.Text = GetLocalText("Msg3");
            UnitManager.IsUpdating = true;

            worker = new Worker(this, updateWorker_DoWork);
            worker.ProgressChanged += updateWorker_ProgressChanged;
            worker.Completed += updateWorker_Completed;
            StartWriting();
        }

        private void updateWorker_DoWork(object sender, WorkerEventArgs e)
        {
            foreach (var data in updateList)
            {
                progress = new UnitProgressData(data, false);
                worker.ReportProgress(data);

                // Kept in the settings until the unit is written, so a restart after the program
                // was closed midway can restore it.
                SaveRunningUpdate(data.Unit.UnitSpec);
                data.Result = WriteFirmware(data, progress);
                worker.ReportProgress(data);
                if (data.Result != FirmwareUpdateResult.Success)
                {
                    return;
                }
            }
            ClearRunningUpdate();

            // PCインターフェースを更新モードから運転モードへ戻し、更新したユニットを認識し直す
            EtubeDataLinksPce.SendResetAndPowerLimitUnlock();
            EtubeDataLinksPce.GetSMPCE1RunMode();
            UnitManager.UpdateConnectedUnitList(true);
        }

        /// <summary>
        /// 1ユニットのファームウェアを書き込む: ブートパッチ、RENESAS、DCAS、無線チップの順。
        /// 書き込み後はユニットが新しいファームウェアで応答するまで待つ。
        /// </summary>
        private FirmwareUpdateResult WriteFirmware(FirmwareWorkingData data, UnitProgressData progress)
        {
            var unit = data.Unit;
            var fileSet = data.UpdateFileSet;
            if (fileSet == null)
            {
                progress.State = ProgressState.Error;
                return FirmwareUpdateResult.Error_NoFile;
            }

            var result = FirmwareUpdateResult.Success;
            EtubeDataLinksMain.Instance.UpdateProgress = progress.OnUpdateProgress;
            try
            {
                if (unit.UnitSpec.Firmware.BootPatchSpec != null && fileSet.ContainsFileType(FirmwareFileType.BootPatch))
                {
                    progress.State = ProgressState.BootPatchWrite;
                    result = unit.UpdateBootPatch(fileSet[FirmwareFileType.BootPatch]);
                }
                if (result == FirmwareUpdateResult.Success && data.RenesasFileSet != null && unit.IsRenesasUnit)
                {
                    progress.State = ProgressState.RenesasBeforeWrite;
                    var unitKind = unit.UnitSpec.Category == UnitCategory.DU ? RenesasMicomCommandDefine.UnitKind.DU : RenesasMicomCommandDefine.UnitKind.SC;
                    result = unit.UpdateRenesasFirmware(data.RenesasFileSet, false, unitKind);
                }
                if (result == FirmwareUpdateResult.Success && data.DcasFileSet != null)
                {
                    progress.State = ProgressState.DCASWrite;
                    result = unit.UpdateFirmware(data.DcasFileSet, null);
                }
                if (result == FirmwareUpdateResult.Success && nrfUpdateList.Contains(data))
                {
                    progress.State = ProgressState.NrfWrite;
                    var nrfFiles = new[] { FirmwareFileType.Bootloader, FirmwareFileType.Softdevice, FirmwareFileType.Application }
                        .Where(t => fileSet.ContainsFileType(t))
                        .Select(t => EtubeTuple.Create(t, fileSet[t]))
                        .ToList();
                    result = unit.UpdateNrfFirmware(nrfFiles);
                }
            }
            finally
            {
                EtubeDataLinksMain.Instance.UpdateProgress = null;
            }

            if (result == FirmwareUpdateResult.Success)
            {
                // The wait after writing ends as soon as the unit reports its version again.
                progress.State = ProgressState.SleepAfterUpdate;
                while (0 < progress.RemainSecForWait)
                {
                    try
                    {
                        var reply = EtubeDataLinksDccCommand.GetUnitFWVersion(unit.SlotNo);
                        if (reply.Item1 == CommunicationResult.Success)
                        {
                            unit.Version = reply.Item2;
                            break;
                        }
                    }
                    catch (FirmwareVersionException)
                    {
                    }
                    Thread.Sleep(500);
                }
            }
            progress.State = result == FirmwareUpdateResult.Success ? ProgressState.Completed : ProgressState.Error;
            return result;
        }

        private void updateWorker_ProgressChanged(object sender, WorkerProgressEventArgs e)
        {
            var data = (FirmwareWorkingData)e.State;
            var row = grid.Rows[updateList.IndexOf(data)];
            if (data.Result == FirmwareUpdateResult.Unexecuted)
            {
                data.Unit.Status = UnitStatus.Processing;
                row.Cells[colResult.Index].Value = GetLocalText("Updating");
            }
            else
            {
                data.Unit.Status = data.Result == FirmwareUpdateResult.Success ? UnitStatus.CompletionUpdate : UnitStatus.Error;
                row.Cells[colVersion.Index].Value = data.Unit.Version;
                row.Cells[colResult.Index].Value = GetLocalText(data.Result == FirmwareUpdateResult.Success ? "Succeeded" : "Failed");
            }
        }

        private void updateWorker_Completed(object sender, WorkerEventArgs e)
        {
            StopProgress();
            UnitManager.IsUpdating = false;

            var failed = updateList.FirstOrDefault(d => d.Result != FirmwareUpdateResult.Success);
            if (failed == null)
            {
                ShowResult(GetLocalText("Msg4"), false);
            }
            else
            {
                ShowResult(string.Format(GetLocalText("Msg5"), failed.Unit.Name), true);
                SetRightButtonText(GetCommonText("NextStr"), GetCommonEnglishText("NextStr"));
                RightButtonVisible = true;
            }

            if (WizardControl != null && WizardControl.IsInterruptingTransition)
            {
                WizardControl.ResumeTransition();
            }
        }

        /// <summary>
        /// 書き込みの開始を設定に保存する。書き込み中の自転車の種別も保存し、次の起動ではそれで始める。
        /// </summary>
        internal static void SaveRunningUpdate(UnitSpec spec)
        {
            var operation = ApplicationSettingsDataOperation.GetInstance();
            operation.Data.IsRunningFirmwareUpdateDetected = true;
            operation.Data.FwUpdateComponentType = ApplicationCommons.CurrentBikeType.BikeType;
            operation.Data.FwUpdateInfo = new FirmwareWorkingSaveData { ModelNo = spec.ModelNo };
            operation.Save();
        }

        /// <summary>
        /// 書き込みを終えたことを設定に保存する。
        /// </summary>
        internal static void ClearRunningUpdate()
        {
            var operation = ApplicationSettingsDataOperation.GetInstance();
            operation.Data.IsRunningFirmwareUpdateDetected = false;
            operation.Data.FwUpdateInfo = null;
            operation.Save();
        }

        private void InitializeComponent()
        {
            this.grid = new DataGridView();
            this.colUnitName = new DataGridViewTextBoxColumn();
            this.colVersion = new DataGridViewTextBoxColumn();
            this.colNewVersion = new DataGridViewTextBoxColumn();
            this.colResult = new DataGridViewTextBoxColumn();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)this.grid).BeginInit();
            this.SuspendLayout();
            //
            // tableLayoutPanel1: the grid goes between the message and the progress bar
            //
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Insert(1, new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.SetRow(this.progressBar, 2);
            this.tableLayoutPanel1.SetRow(this.lblRemainTime, 3);
            this.tableLayoutPanel1.Controls.Add(this.grid, 0, 1);
            //
            // grid
            //
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.AllowUserToResizeRows = false;
            this.grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.grid.BackgroundColor = SystemColors.Control;
            this.grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid.Columns.AddRange(new DataGridViewColumn[] { this.colUnitName, this.colVersion, this.colNewVersion, this.colResult });
            this.grid.Dock = DockStyle.Fill;
            this.grid.MultiSelect = false;
            this.grid.Name = "grid";
            this.grid.ReadOnly = true;
            this.grid.RowHeadersVisible = false;
            this.grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.colUnitName.Name = "colUnitName";
            this.colUnitName.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colVersion.Name = "colVersion";
            this.colVersion.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colNewVersion.Name = "colNewVersion";
            this.colNewVersion.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.colResult.Name = "colResult";
            this.colResult.SortMode = DataGridViewColumnSortMode.NotSortable;
            //
            // UpdatePanel
            //
            this.Name = "UpdatePanel";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)this.grid).EndInit();
            this.ResumeLayout(false);
        }
    }
}
