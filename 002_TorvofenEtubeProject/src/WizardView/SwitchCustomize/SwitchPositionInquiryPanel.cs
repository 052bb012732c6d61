/*
 * Asks whether the switch is mounted on the left or the right, then builds the next wizard page
 * from that answer. The constructor stores the caller mode, the unit tree, the write mode, the
 * saved-preset flag and the comment, and OnStart uses them to reset unit statuses and texts. On
 * Continue, RightButtonClickedHandler takes one of three paths. From settings read, it goes to
 * SwitchSettingLoadPanel. With a unit tree, it turns the checked units into UnitWorkingData.
 * Without a tree, it builds the data from the current preset's unit settings, along with any
 * prohibition territory. Both of the last two paths hand off to SettingCustomizePanel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeCommons.Gui;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.Customize;
using Torvofen.EtubeProject.WizardView.Preset;
using Torvofen.EtubeProject.WizardView.SwitchCustomize;

namespace Torvofen.EtubeProject.WizardView.SwitchCustomize
{
    /// <summary>
    /// スイッチポジション確認パネルクラス
    /// </summary>
    public class SwitchPositionInquiryPanel : WizardContentPanel
    {
        #region field - Controls

        private TableLayoutPanel tableLayoutPanel1;
        private Label lblMessage;
        private RadioButton rbnLeft;
        private RadioButton rbnRight;
        private Label lblMessage2;

        #endregion

        #region Field
        /// <summary>
        /// Set from the constructor; when true, Continue always goes to SwitchSettingLoadPanel,
        /// whatever the other fields hold.
        /// </summary>
        public bool readCustomizePage; // 情報にわたす変数 修正時
        /// <summary>
        /// Unit tree whose second-level nodes carry a UnitSpec in Tag; null selects the
        /// preset-driven path in RightButtonClickedHandler.
        /// </summary>
        public IgnoreDoubleClickTreeView treeUnit; // 情報にわたす変数　修正時
        /// <summary>
        /// Copied into WorkingData.PresetData.Comment only on the tree-less path.
        /// </summary>
        private string txtComment;
        /// <summary>
        /// Used only on the tree-less path, where it is OR-ed with IsWriteMode.
        /// </summary>
        private bool isSavedPresetFile = false;
        private IContainer components = null;
        #endregion

        #region Property

        /// <summary>
        /// 書き込みモードか
        /// </summary>
        public bool IsWriteMode { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// 呼び出し元がカスタマイズ修正か
        /// ツリー情報
        /// 読み込みか
        /// 保存ファイルか
        /// コメント情報
        /// </summary>
        /// <param name="ReadCustomizePage"></param>
        /// <param name="TreeUnit"></param>
        /// <param name="isWriteMode"></param>
        /// <param name="IsSavedPresetFile"></param>
        /// <param name="TxtComment"></param>
        public SwitchPositionInquiryPanel(bool ReadCustomizePage, IgnoreDoubleClickTreeView TreeUnit, bool isWriteMode, bool IsSavedPresetFile, string TxtComment)
        {
            // Controls must exist before OnStart touches their Text and Visible.
            InitializeComponent();

            readCustomizePage = ReadCustomizePage;
            treeUnit = TreeUnit;
            this.IsWriteMode = isWriteMode;
            this.isSavedPresetFile = IsSavedPresetFile;
            this.txtComment = TxtComment;
        }
        #endregion

        #region Method

        #region Public, Protected, Internal Method

        internal override void OnStart()
        {
            base.OnStart();

            
            // Every connected unit except the SwRl70 model is flagged for re-reading, so later
            // pages read fresh data from them.
            UnitManager.ConnectedUnitList.Where(u => u.UnitSpec.ModelNo != SwRl70Unit.Spec.ModelNo).ForEach(u => u.Status = UnitStatus.ReReadRequired);
            //卵なので判定用
            var uns = UnitManager.Get(SwRl70Unit.Spec.ModelNo);
            // The cast yields null when no SwRl70 unit is registered or the returned unit is
            // another type; the status change is then skipped.
            var unn = uns as SwRl70Unit;
            if (unn != null)
            {
                unn.Status = UnitStatus.SetRequired;
            }
            // 設定読み込みからの遷移の場合
            if (readCustomizePage)
            {
                // Settings-read mode keeps the designer texts and hides only the second message.
                lblMessage2.Visible = false;
            }
            // 設定書き込みからの遷移の場合
            else
            {
                // Write mode replaces all four texts from the Preset text-table section for this
                // panel and shows the second message.
                lblMessage.Text = TextTableManager.GetText(this.TextTableLanguage, "Torvofen.EtubeProject.WizardView.Preset.SwitchPositionInquiryPanel", "lblMessage");
                rbnLeft.Text = TextTableManager.GetText(this.TextTableLanguage, "Torvofen.EtubeProject.WizardView.Preset.SwitchPositionInquiryPanel", "rbnLeft");
                rbnRight.Text = TextTableManager.GetText(this.TextTableLanguage, "Torvofen.EtubeProject.WizardView.Preset.SwitchPositionInquiryPanel", "rbnRight");
                lblMessage2.Text = TextTableManager.GetText(this.TextTableLanguage, "Torvofen.EtubeProject.WizardView.Preset.SwitchPositionInquiryPanel", "lblMessage2");
                lblMessage2.Visible = true;
            }
        }

        internal override void OnStop()
        {
            base.OnStop();
        }

        /// <summary>
        /// 続けるボタン。左右位置に基づいて設定情報読み込み(修正)か設定ファイル修正まで行う。
        /// </summary>
        public override void RightButtonClickedHandler()
        {
            // 呼び出し元と状態で処理を変更する
            if (readCustomizePage)
            {
                //変更の所で読書関連のメソッドが増えたためにいったん読み込みから
                WizardControl.Next(new SwitchSettingLoadPanel() { SwitchPosition = this.rbnLeft.Checked ? SwitchPosition.Left : SwitchPosition.Right });
            }
            else if (!readCustomizePage && treeUnit != null)
            {

                // Holds the checked leaf nodes' specs; group nodes themselves are never added,
                // even when checked.
                var urg = new List<UnitSpec>();
                //読み込みの場合はチェックがついたアイテムのみ取得しにいく
                foreach (TreeNode group in this.treeUnit.Nodes)
                {
                    foreach (TreeNode node in group.Nodes)
                    {
                        if (node.Checked)
                        {
                            urg.Add((UnitSpec)node.Tag);
                        }
                    }
                }

                // Caps the number of selected ST plus SW units; for example, 4 ST and 3 SW make 7,
                // which is more than 6, so a warning is shown and the page stays put.
                int maxDiOffet = 6;
                var count = urg.Count(s => s.Category.In(UnitCategory.ST, UnitCategory.SW));
                if (count > maxDiOffet)
                {
                    // The cap is put into the localized message through its format placeholder.
                    var errorDiOffet = string.Format(GetCommonText("Only up to a total of x units can be recognized STSW"), maxDiOffet);
                    MessageDialog.ShowWarning(errorDiOffet);
                    return;
                }
                var unitWorkingData = new List<UnitWorkingData>();
                // Stays null unless an FD-M9050 or FD-M9070 is kept; with several such units, the
                // last one's default data is what gets passed on.
                var prohibitionTerritory = (List<ProhibitionItemInfo>)null;

                foreach (var c in urg)
                {
                    // These front-derailleur models are dropped from the working data when no SW
                    // unit is among the selection.
                    if (c.ModelNo == "FD-M9050" || c.ModelNo == "FD-M9070")
                    {
                        if (!urg.Any(s => s.Category.In(UnitCategory.SW)))
                        {
                            continue;
                        }
                    }
                    // The selected spec and the target spec start out the same.
                    var ud = new UnitWorkingData
                    {
                        SelectedUnitSpec = c,
                        TargetUnitSpec = c,
                    };
                    if (c.ModelNo == "FD-M9050" || c.ModelNo == "FD-M9070")
                    {
                        foreach (var item in ud.Settings)
                        {
                            // Only the Synchromap setting receives the default prohibition
                            // territory; other settings are left untouched.
                            if (item.Name == "Synchromap")
                            {
                                // Never null here, because FD units without a selected SW unit
                                // were skipped above.
                                var SW = urg.FirstOrDefault(s => s.Category.In(UnitCategory.SW));
                                var synchromap = (SynchromapSettingData)item.SettingValue;
                                //ここでデフォルトで入れるプロビビッジション
                                prohibitionTerritory = SynchroCommons.GetDefaultProhibitionData(SW, c);
                                // The same list object is kept in prohibitionTerritory, which also
                                // goes to SettingCustomizePanel.
                                synchromap.ProhibitionTerritory= prohibitionTerritory;
                            }
                        }
                    }

                    unitWorkingData.Add(ud);
                }
                // This path always passes IsSavedPresetFile as false, whatever was given to the
                // constructor.
                var pwp = new SettingCustomizePanel
                {
                    WorkingDataSet = unitWorkingData,
                    SwitchPosition = this.rbnLeft.Checked ? SwitchPosition.Left : SwitchPosition.Right,
                    ProhibitionTerritory = prohibitionTerritory,
                    IsSavedPresetFile = false
                };
                WizardControl.Next(pwp);
            }
            else if (!readCustomizePage && treeUnit == null)
            {
                var unitWorkingData = new List<UnitWorkingData>();
                // Starts empty rather than null, so SettingCustomizePanel always gets a list on
                // this path.
                var prohibitionTerritory = new List<ProhibitionItemInfo>();


                //書き込みの場合はすべてがcheckされていてコンテクストがあるのですべて取得する。
                foreach (var customize in WorkingData.PresetData.UnitSettings)
                {
                    // Every unit in the preset gets working data; no filtering by selection
                    // happens here.
                    unitWorkingData.Add(new UnitWorkingData
                    {
                        SelectedUnitSpec = customize.Key,
                        TargetUnitSpec = customize.Key,
                    });
                    // In write mode, the territory comes from defaults. Otherwise, it is rebuilt
                    // from the preset's stored Prohibition entries.
                    if (IsWriteMode)
                    {

                        // 書き込みラインコントロール設定のとき

                        if (customize.Key.ModelNo == "FD-M9050" || customize.Key.ModelNo == "FD-M9070")
                        {
                            // The default territory needs one of these two rear-derailleur models;
                            // if neither is in the preset, the territory stays as it was.
                            var SW = WorkingData.PresetData.UnitSettings.Select(kvp => kvp.Key).FirstOrDefault(s => s.ModelNo == "RD-M9050-GS" || s.ModelNo == "RD-M9050-SGS");
                            if (SW != null)
                            {
                                // Yields a default entry if the preset holds no unit of category ST.
                                var switchSettings = WorkingData.PresetData.UnitSettings.FirstOrDefault(s => s.Key.Category == UnitCategory.ST).Value;
                                //ここでデフォルトで入れるプロビビッジション
                                prohibitionTerritory = SynchroCommons.GetDefaultProhibitionData(SW, customize.Key);
                            }
                        }
                    }
                    else
                    {
                        //上２つのfirstはキャストエラー要素が入る可能性あるためにFirstOrDefault
                        foreach (int cnt in Enumerable.Range(1, 2))
                        {
                            // Tries the pairs 1 and 2; for cnt = 2, it looks for names containing
                            // "Prohibition2_Direction" and "Prohibition2_FdPosition".
                            ProhibitionItemInfo p = new ProhibitionItemInfo();
                            var Direction = customize.Value.FirstOrDefault(s => s.Name.Contains(string.Format("Prohibition{0}_Direction", cnt)));
                            var Position = customize.Value.FirstOrDefault(s => s.Name.Contains(string.Format("Prohibition{0}_FdPosition", cnt)));
                            // A pair is added only when both halves are found; a lone direction or
                            // position is ignored.
                            if (Direction == null || Position == null)
                            {
                                continue;
                            }
                            // int.Parse throws when a stored Value is not an integer string.
                            p.Direction = int.Parse(Direction.Value);
                            p.FdPosition = int.Parse(Position.Value);
                            // Entries build up across every unit in the preset, not per unit.
                            prohibitionTerritory.Add(p);
                        }


                    }
                }
                // The comment passed to the constructor is written into the preset before moving
                // on.
                WorkingData.PresetData.Comment = this.txtComment;
                var pwp = new SettingCustomizePanel
                {
                    WorkingDataSet = unitWorkingData,
                    SwitchPosition = this.rbnLeft.Checked ? SwitchPosition.Left : SwitchPosition.Right,
                    IsSavedPresetFile = this.IsWriteMode || isSavedPresetFile,
                    ProhibitionTerritory = prohibitionTerritory,
                };
                WizardControl.Next(pwp);
            }

        }
        #endregion
        #region Center Button
        /// <summary>
        /// 遷移再試行
        /// </summary>
        public override void CenterButtonClickedHandler()
        {
            // When the wizard holds a UnitReadCompletePanel, Retry returns to PresetMenuPanel;
            // otherwise, the base behaviour applies.
            if (WizardControl.Contains(typeof(UnitReadCompletePanel).FullName))
                this.WizardControl.BackTo(typeof(PresetMenuPanel).FullName);
            else
                base.CenterButtonClickedHandler();
        }
        #endregion

        #region Component Designer

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SwitchPositionInquiryPanel));
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.lblMessage = new Label();
            this.rbnLeft = new RadioButton();
            this.rbnRight = new RadioButton();
            this.lblMessage2 = new Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.lblMessage, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.rbnLeft, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.rbnRight, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblMessage2, 0, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // lblMessage
            // 
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.Name = "lblMessage";
            // 
            // rbnLeft
            // 
            resources.ApplyResources(this.rbnLeft, "rbnLeft");
            this.rbnLeft.Name = "rbnLeft";
            this.rbnLeft.TabStop = true;
            this.rbnLeft.UseVisualStyleBackColor = true;
            // 
            // rbnRight
            // 
            resources.ApplyResources(this.rbnRight, "rbnRight");
            this.rbnRight.Name = "rbnRight";
            this.rbnRight.TabStop = true;
            this.rbnRight.UseVisualStyleBackColor = true;
            // 
            // lblMessage2
            // 
            resources.ApplyResources(this.lblMessage2, "lblMessage2");
            this.lblMessage2.Name = "lblMessage2";
            // 
            // SwitchPositionInquiryPanel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(240, 240, 240);
            this.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this, "$this");
            this.Name = "SwitchPositionInquiryPanel";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
        #endregion
    }
}
