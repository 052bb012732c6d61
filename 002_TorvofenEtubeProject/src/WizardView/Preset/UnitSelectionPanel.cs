/*
 * Presents the preset units of the current bike type as a checkable tree grouped by category, and
 * turns the ticked units into working data for the next wizard page. On load, AddUnitNodes
 * rebuilds the tree. Every tick goes through treeUnit_AfterCheck, which unticks conflicting units;
 * UpdateUnitList then validates the whole ticked set and either warns and rejects the tick or
 * pushes the units to the bike window. EnableRightButton recomputes the Next button after each
 * change. The right button saves the ticked units to UnitManager.PresetConnectingUnitList, and
 * OnSettingUnitList builds UnitWorkingData for SettingCustomizePanel, while for Single bikes
 * OnStart moves on at once using the saved list.
 */
namespace Torvofen.EtubeProject.WizardView.Preset
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Commons;
    using Commons.PInvoke;
    using Torvofen.EtubeCommons;
    using Torvofen.EtubeCommons.Gui;
    using Torvofen.EtubeDataLinks;
    using Torvofen.EtubeProject.WizardView;
    using Torvofen.EtubeProject.WizardView.ConnectionCheck;
    using Torvofen.EtubeProject.WizardView.Customize;
    using Torvofen.EtubeProject.WizardView.SwitchCustomize;

    public class UnitSelectionPanel : WizardContentPanel
    {
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblMessage;
        /// <summary>
        /// Two-level tree: level 0 holds categories with a UnitCategory Tag, and level 1 holds
        /// units with a UnitSpec Tag. Code throughout casts Tag according to the level it walks.
        /// </summary>
        private IgnoreDoubleClickTreeView treeUnit;
        /// <summary>
        /// Win32 tree-view message and flag values; HideCheckBox uses these same values as
        /// literals.
        /// </summary>
        public const int TV_FIRST = 0x1100;
        public const int TVM_SETITEM = 0x113f;
        public const int TVIS_STATEIMAGEMASK = 0xf000;
        public const int TVIF_STATE = 8;
        private IContainer components = null;

        /// <summary>
        /// Owner drawing is turned on only so treeView_DrawNode can strip category check boxes.
        /// Next stays disabled until EnableRightButton finds an acceptable selection.
        /// </summary>
        public UnitSelectionPanel()
        {
            this.InitializeComponent();
            this.treeUnit.DrawMode = TreeViewDrawMode.OwnerDrawAll;
            this.treeUnit.DrawNode += new DrawTreeNodeEventHandler(this.treeView_DrawNode);
            base.RightButtonEnable = false;
        }

        private void AddUnitNodes(TreeView tv)
        {
            // flag records whether the shared ST/SW node exists yet; commonNode starts as a
            // detached node and is only used once flag is set.
            bool flag = false;
            TreeNode commonNode = new TreeNode();
            tv.SuspendLayout();
            tv.Nodes.Clear();
            // Only categories known to the category selection manager are kept, and they are taken
            // in the fixed order of PresetCommons.UnitCategoryOrder, so top nodes follow that
            // order whatever order the manager uses.
            SelectionManager<UnitCategory> selManager = UnitCategorySelectionPanel.CreateCategorySelectionManager();
            List<UnitCategory> categoryList = new List<UnitCategory>();
            PresetCommons.UnitCategoryOrder.ForEach(delegate (UnitCategory category) {
                if (selManager.Items.Any<SelectionData<UnitCategory>>(delegate (SelectionData<UnitCategory> c) {
                    return c.Item == category;
                }))
                {
                    categoryList.Add(category);
                }
            });
            foreach (UnitCategory category in categoryList)
            {
                TreeNode node;
                IEnumerable<UnitSpec> source = from s in ApplicationCommons.CurrentBikeType.SupportedUnits
                    where s.Category == category
                    select s;
                // Units without Preset data are dropped and the rest are sorted by Preset.Order; a
                // category left with none gets no node at all.
                IOrderedEnumerable<UnitSpec> enumerable3 = from s in from s in source
                    where s.Preset != null
                    select s orderby s.Preset.Order
                    select s;
                if (enumerable3.Count<UnitSpec>() == 0)
                {
                    continue;
                }
                node = tv.Nodes.Add(category.ToFullString());
                node.Tag = category;
                // ST and SW share one top node. The first of them that has preset units keeps its
                // node and Tag; a later one removes its fresh node and adds its units under the
                // shared node. For example, with ST then SW both present, SW units appear beneath
                // the node whose Tag stays ST.
                if (category.In<UnitCategory>(new UnitCategory[] { UnitCategory.ST, UnitCategory.SW }))
                {
                    if (!flag)
                    {
                        commonNode = node;
                        flag = true;
                    }
                    else
                    {
                        node.Remove();
                        node = commonNode;
                    }
                }
                foreach (UnitSpec spec in enumerable3)
                {
                    // Each unit node shows the model number and carries its UnitSpec, which
                    // CreateUnitList and the check handlers read back.
                    TreeNode unitNode = node.Nodes.Add(spec.ModelNo);
                    unitNode.Tag = spec;
                    // For Single bikes the tree is re-ticked from the list saved by an earlier
                    // run, matching each saved unit's UnitSpec against the node's Tag.
                    if (ApplicationCommons.CurrentBikeType.BikeType == BikeType.Single)
                    {
                        UnitManager.PresetConnectingUnitList.ForEach(delegate (Unit preUnit) {
                            if (preUnit.UnitSpec == unitNode.Tag)
                            {
                                unitNode.Checked = true;
                            }
                        });
                    }
                }
            }
            tv.ResumeLayout();
        }

        /// <summary>
        /// Reads only level-1 nodes. Each ticked one yields its UnitSpec and a new Unit at index 0
        /// built from the model number, marked as a preset unit in Connecting status; both lists
        /// stay in the same order. Returns false when nothing is ticked.
        /// </summary>
        private bool CreateUnitList(out List<UnitSpec> selectUnitSpec, out List<Unit> units)
        {
            selectUnitSpec = new List<UnitSpec>();
            units = new List<Unit>();
            foreach (TreeNode node in this.treeUnit.Nodes)
            {
                foreach (TreeNode node2 in node.Nodes)
                {
                    if (node2.Checked)
                    {
                        selectUnitSpec.Add((UnitSpec) node2.Tag);
                        Unit item = null;
                        UnitSpec spec = new UnitSpec();
                        spec = (UnitSpec) node2.Tag;
                        item = Unit.From(0, spec.ModelNo);
                        item.LoadDefinedGenre();
                        item.IsPreset = true;
                        item.Status = UnitStatus.Connecting;
                        units.Add(item);
                    }
                }
            }
            return (selectUnitSpec.Any<UnitSpec>() && units.Any<Unit>());
        }

        /// <summary>
        /// Runs for each node drawn. The tree has CheckBoxes on for every level, so category nodes
        /// lose their check box on each draw, while DrawDefault leaves the actual painting to the
        /// system.
        /// </summary>
        private void treeView_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            if (e.Node.Level == 0)
            {
                this.HideCheckBox(e.Node);
            }
            e.DrawDefault = true;
        }

        /// <summary>
        /// Sends TVM_SETITEM with only TVIF_STATE in the mask and the state-image bits in
        /// stateMask, setting them to 0. State image 0 means no image, which removes the check box
        /// from this one item.
        /// </summary>
        private void HideCheckBox(TreeNode node)
        {
            TVITEM structure = new TVITEM {
                hItem = node.Handle,
                mask = 8,
                stateMask = 0xf000,
                state = 0
            };
            // The message needs a pointer, so the TVITEM is copied into unmanaged memory. It can
            // be freed right after because SendMessage returns only once the tree view has handled
            // it.
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(structure));
            Marshal.StructureToPtr(structure, ptr, false);
            PInvokeWrapper.SendMessage(this.treeUnit.Handle, 0x113f, IntPtr.Zero, ptr);
            Marshal.FreeHGlobal(ptr);
        }

        /// <summary>
        /// Puts the message label above the tree in a one-column table and wires the AfterCheck and
        /// Load handlers. The sample nodes added here are cleared by AddUnitNodes when the panel
        /// loads.
        /// </summary>
        private void InitializeComponent()
        {
            TreeNode node = new TreeNode("SM-BMR1");
            TreeNode node2 = new TreeNode("SM-BMR2");
            TreeNode node3 = new TreeNode("BMR", new TreeNode[] { node, node2 });
            TreeNode node4 = new TreeNode("SM-BTR2");
            TreeNode node5 = new TreeNode("BTR2", new TreeNode[] { node4 });
            TreeNode node6 = new TreeNode("SC-S705");
            TreeNode node7 = new TreeNode("SC-M9050");
            TreeNode node8 = new TreeNode("SC", new TreeNode[] { node6, node7 });
            TreeNode node9 = new TreeNode("RD-6770");
            TreeNode node10 = new TreeNode("RD-9070");
            TreeNode node11 = new TreeNode("RD-6870-SS");
            TreeNode node12 = new TreeNode("RD-6870-GS");
            TreeNode node13 = new TreeNode("RD", new TreeNode[] { node9, node10, node11, node12 });
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.treeUnit = new IgnoreDoubleClickTreeView();
            this.lblMessage = new Label();
            this.tableLayoutPanel1.SuspendLayout();
            base.SuspendLayout();
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            this.tableLayoutPanel1.Controls.Add(this.treeUnit, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblMessage, 0, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(5, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.Size = new Size(0x155, 0x135);
            this.tableLayoutPanel1.TabIndex = 0;
            this.treeUnit.CheckBoxes = true;
            this.treeUnit.Location = new Point(3, 0x19);
            this.treeUnit.Name = "treeUnit";
            node.Name = "ノード1";
            node.Text = "SM-BMR1";
            node2.Name = "ノード2";
            node2.Text = "SM-BMR2";
            node3.Name = "ノード0";
            node3.Text = "BMR";
            node4.Name = "ノード3";
            node4.Text = "SM-BTR2";
            node5.Name = "ノード4";
            node5.Text = "BTR2";
            node6.Name = "ノード6";
            node6.Text = "SC-S705";
            node7.Name = "ノード7";
            node7.Text = "SC-M9050";
            node8.Name = "ノード5";
            node8.Text = "SC";
            node9.Name = "ノード9";
            node9.Text = "RD-6770";
            node10.Name = "ノード11";
            node10.Text = "RD-9070";
            node11.Name = "ノード12";
            node11.Text = "RD-6870-SS";
            node12.Name = "ノード13";
            node12.Text = "RD-6870-GS";
            node13.Name = "ノード8";
            node13.Text = "RD";
            this.treeUnit.Nodes.AddRange(new TreeNode[] { node3, node5, node8, node13 });
            this.treeUnit.Size = new Size(0x14f, 0x119);
            this.treeUnit.TabIndex = 1;
            this.treeUnit.AfterCheck += new TreeViewEventHandler(this.treeUnit_AfterCheck);
            this.lblMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblMessage.AutoSize = true;
            this.lblMessage.BackColor = Color.FromArgb(240, 240, 240);
            this.lblMessage.ImeMode = ImeMode.NoControl;
            this.lblMessage.Location = new Point(5, 5);
            this.lblMessage.Margin = new Padding(5);
            this.lblMessage.MaximumSize = new Size(0x14b, 0);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(0x14b, 12);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "プリセットを行うユニットを選択してください。";
            base.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(240, 240, 240);
            base.Controls.Add(this.tableLayoutPanel1);
            this.Font = new Font("MS UI Gothic", 9f);
            base.Name = "UnitSelectionPanel";
            base.Size = new Size(0x15f, 0x13f);
            base.Load += new EventHandler(this.DoLoad);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Builds one UnitWorkingData per selected spec and moves to SettingCustomizePanel. If any
        /// selected spec is SUSSW, the wizard goes to SwitchPositionInquiryPanel instead and no
        /// working data is built.
        /// </summary>
        private void OnSettingUnitList(List<UnitSpec> selectUnitSpec, List<Unit> units)
        {
            List<UnitWorkingData> dataSet = new List<UnitWorkingData>();
            List<ProhibitionItemInfo> prohibitionTerritory = null;
            foreach (UnitSpec selectedUnitSpec in selectUnitSpec)
            {
                if (selectedUnitSpec.Category == UnitCategory.SUSSW)
                {
                    base.WizardControl.Next(new SwitchPositionInquiryPanel(false, this.treeUnit, true, false, string.Empty));
                    return;
                }
                // On Road and MTB an FD is only set up when an RD is also selected; an FD on its
                // own is left out of the data set.
                if ((selectedUnitSpec.Category.In<UnitCategory>(new UnitCategory[] { UnitCategory.FD }) && ((ApplicationCommons.CurrentBikeType.BikeType == BikeType.Road) || (ApplicationCommons.CurrentBikeType.BikeType == BikeType.MTB))) && !selectUnitSpec.Any<UnitSpec>(s => s.Category.In<UnitCategory>(new UnitCategory[] { UnitCategory.RD })))
                {
                    continue;
                }
                UnitWorkingData item = new UnitWorkingData {
                    SelectedUnitSpec = selectedUnitSpec,
                    TargetUnitSpec = selectedUnitSpec
                };
                // With an RD present, the FD's Synchromap setting is pointed at the first selected
                // RD and given that pair's default prohibition data. The same prohibition list is
                // also handed to the next panel.
                if (selectedUnitSpec.Category.In<UnitCategory>(new UnitCategory[] { UnitCategory.FD }) && ((ApplicationCommons.CurrentBikeType.BikeType == BikeType.Road) || (ApplicationCommons.CurrentBikeType.BikeType == BikeType.MTB)))
                {
                    foreach (SettingItem setting in item.Settings)
                    {
                        if (setting.Name == "Synchromap")
                        {
                            UnitSpec spec = selectUnitSpec.FirstOrDefault<UnitSpec>(s => s.Category.In<UnitCategory>(new UnitCategory[] { UnitCategory.RD }));
                            SynchromapSettingData settingValue = (SynchromapSettingData) setting.SettingValue;
                            prohibitionTerritory = SynchroCommons.GetDefaultProhibitionData(spec, selectedUnitSpec);
                            settingValue.ProhibitionTerritory = prohibitionTerritory;
                            settingValue.TargetRDUnit = spec;
                        }
                    }
                }
                dataSet.Add(item);
            }
            // ProhibitionTerritory stays null unless an FD paired with an RD was processed on Road
            // or MTB.
            SettingCustomizePanel panel = new SettingCustomizePanel {
                WorkingDataSet = dataSet,
                ProhibitionTerritory = prohibitionTerritory,
                IsSavedPresetFile = false
            };
            base.WizardControl.Next(panel);
        }

        /// <summary>
        /// Saving the ticked units as the preset connecting list lets a later Single bike run
        /// pre-tick and reuse them.
        /// </summary>
        public override void RightButtonClickedHandler()
        {
            List<UnitSpec> selectUnitSpec;
            List<Unit> units;
            this.CreateUnitList(out selectUnitSpec, out units);
            UnitManager.PresetConnectingUnitList = units;
            this.OnSettingUnitList(selectUnitSpec, units);
        }

        /// <summary>
        /// OriginalPresetData is reset on every start. Single bikes skip the tree: the saved
        /// connecting list is pushed to the bike window, and its specs go straight to
        /// OnSettingUnitList, which advances the wizard.
        /// </summary>
        internal override void OnStart()
        {
            base.OnStart();
            WorkingData.OriginalPresetData = new PresetData();
            if (ApplicationCommons.CurrentBikeType.BikeType == BikeType.Single)
            {
                List<UnitSpec> selectUnitSpec = new List<UnitSpec>();
                foreach (Unit unit in UnitManager.PresetConnectingUnitList)
                {
                    selectUnitSpec.Add(unit.UnitSpec);
                }
                MainFormManager.MainForm.BikeWindow.ConnectToUnitManager(UnitManager.PresetConnectingUnitList);
                this.OnSettingUnitList(selectUnitSpec, UnitManager.PresetConnectingUnitList.ToList<Unit>());
            }
        }

        internal override void OnStop()
        {
            base.OnStop();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns to the preset menu panel, found by its type's full name.
        /// </summary>
        public override void CenterButtonClickedHandler()
        {
            base.WizardControl.BackTo(typeof(PresetMenuPanel).FullName);
        }

        /// <summary>
        /// Builds the tree when the panel loads. For bikes other than Single, the instruction text
        /// is replaced, every node is expanded and the first top node is selected, which needs at
        /// least one category with preset units.
        /// </summary>
        private void DoLoad(object sender, EventArgs e)
        {
            base.ContentTitle = this.GetLocalText("Msg1") + " " + this.GetLocalText("Msg2");
            this.AddUnitNodes(this.treeUnit);
            if (ApplicationCommons.CurrentBikeType.BikeType != BikeType.Single)
            {
                this.lblMessage.Text = this.GetLocalText("Msg3");
                this.treeUnit.ExpandAll();
                this.treeUnit.SelectedNode = this.treeUnit.Nodes[0];
                this.treeUnit.Focus();
            }
        }

        /// <summary>
        /// Handles a tick or untick on any node, including ones made in code. Each Checked = false
        /// below raises this handler again for that node, which then takes the untick branch. The
        /// ticked spec picks one exclusivity rule and a CheckType, and action validates through
        /// UpdateUnitList, unticking the node when validation fails.
        /// </summary>
        private void treeUnit_AfterCheck(object sender, TreeViewEventArgs e)
        {
            TreeNode selectNode = e.Node;
            CheckType type = CheckType.None;
            this.EnableRightButton();
            // An untick only refreshes the bike window from what remains ticked; NotCheck skips
            // every compatibility check.
            if (!selectNode.Checked)
            {
                this.UpdateUnitList(null, CheckType.NotCheck);
            }
            else
            {
                UnitSpec selectSpec = (UnitSpec) selectNode.Tag;
                if (selectSpec != null)
                {
                    Action<CheckType> action = delegate (CheckType cnkType) {
                        if (!this.UpdateUnitList(selectSpec, cnkType))
                        {
                            selectNode.Checked = false;
                        }
                    };
                    // Switches: on CityTrekking, a switch of SwitchType 2 excludes other type-2
                    // switches under the top node tagged with its category, with no further check.
                    // Any other switch is checked against the total switch count.
                    if (selectSpec.Category.In<UnitCategory>(new UnitCategory[] { UnitCategory.ST, UnitCategory.SW }))
                    {
                        if ((ApplicationCommons.CurrentBikeType.BikeType == BikeType.CityTrekking) && ((selectSpec.SwitchType == 2) && selectSpec.SwitchType.HasValue))
                        {
                            foreach (TreeNode node2 in this.treeUnit.Nodes)
                            {
                                UnitCategory tag = (UnitCategory) node2.Tag;
                                if (selectSpec.Category == tag)
                                {
                                    foreach (TreeNode node3 in node2.Nodes)
                                    {
                                        UnitSpec spec2 = (UnitSpec) node3.Tag;
                                        byte? switchType = spec2.SwitchType;
                                        if ((!((switchType.GetValueOrDefault() == 2) && switchType.HasValue) || (spec2.SwitchType == null)) || (spec2.ModelNo == selectSpec.ModelNo))
                                        {
                                            continue;
                                        }
                                        node3.Checked = false;
                                    }
                                }
                            }
                            action.Invoke(CheckType.None);
                        }
                        else
                        {
                            action.Invoke(CheckType.SelectedSwitchCount);
                        }
                    }
                    else if (selectSpec.IsMaster)
                    {
                        // Only one master unit may be ticked anywhere in the tree, so every other
                        // master is unticked. EMTB gets the genre check; on Road, a BMR or BTR2
                        // whose MinimumBootloaderGenerationNo is below 3 (for example 2) gets the
                        // synchro check instead.
                        foreach (TreeNode node4 in this.treeUnit.Nodes)
                        {
                            foreach (TreeNode node5 in node4.Nodes)
                            {
                                UnitSpec spec3 = (UnitSpec) node5.Tag;
                                if (!spec3.IsMaster || (spec3.ModelNo == selectSpec.ModelNo))
                                {
                                    continue;
                                }
                                node5.Checked = false;
                            }
                        }
                        if (ApplicationCommons.CurrentBikeType.BikeType == BikeType.EMTB)
                        {
                            type = CheckType.EMTBCompatibility;
                        }
                        if ((ApplicationCommons.CurrentBikeType.BikeType == BikeType.Road) && selectSpec.Category.In<UnitCategory>(new UnitCategory[] { UnitCategory.BMR, UnitCategory.BTR2 }) && (selectSpec.MinimumBootloaderGenerationNo < 3))
                        {
                            type = CheckType.SynchroUnits;
                        }
                        action.Invoke(type);
                    }
                    else
                    {
                        // On supported systems other than EMTB, RD and MU exclude each other
                        // across the tree: ticking one unticks every RD or MU with a different
                        // model number.
                        if (BikeTypeExtension.IsSupportedSystemExceptEMTB(ApplicationCommons.CurrentBikeType.BikeType) && selectSpec.Category.In<UnitCategory>(new UnitCategory[] { UnitCategory.RD, UnitCategory.MU }))
                        {
                            foreach (TreeNode node6 in this.treeUnit.Nodes)
                            {
                                foreach (TreeNode node7 in node6.Nodes)
                                {
                                    UnitSpec spec4 = (UnitSpec) node7.Tag;
                                    if (!spec4.Category.In<UnitCategory>(new UnitCategory[] { UnitCategory.RD, UnitCategory.MU }))
                                    {
                                        continue;
                                    }
                                    if (spec4.ModelNo != selectSpec.ModelNo)
                                    {
                                        node7.Checked = false;
                                    }
                                }
                            }
                            action.Invoke(type);
                        }
                        else
                        {
                            // Otherwise only one model per category is allowed, and other ticked
                            // units under the top node tagged with the same category are unticked.
                            // Road FD or RD ticks then get the synchro check, EMTB DU or SC ticks
                            // get the genre check, and any other tick uses the current value of
                            // type.
                            foreach (TreeNode node8 in this.treeUnit.Nodes)
                            {
                                UnitCategory category2 = (UnitCategory) node8.Tag;
                                if (selectSpec.Category != category2)
                                {
                                    continue;
                                }
                                foreach (TreeNode node9 in node8.Nodes)
                                {
                                    if (!node9.Checked)
                                    {
                                        continue;
                                    }
                                    UnitSpec spec5 = (UnitSpec) node9.Tag;
                                    if (spec5.ModelNo != selectSpec.ModelNo)
                                    {
                                        node9.Checked = false;
                                    }
                                }
                            }
                            switch (ApplicationCommons.CurrentBikeType.BikeType)
                            {
                                case BikeType.Road:
                                {
                                    if (selectSpec.Category.In<UnitCategory>(new UnitCategory[] { UnitCategory.FD, UnitCategory.RD }))
                                    {
                                        type = CheckType.SynchroUnits;
                                    }
                                    break;
                                }
                                case BikeType.EMTB:
                                {
                                    if (selectSpec.Category.In<UnitCategory>(new UnitCategory[] { UnitCategory.DU, UnitCategory.SC }))
                                    {
                                        type = CheckType.EMTBCompatibility;
                                    }
                                    break;
                                }
                            }
                            action.Invoke(type);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Next is enabled whenever at least one unit is ticked. The one exception is a single
        /// ticked unit that matches the FD shift-mode list but not the RD list. For example, one
        /// such unit gives num 1, flag2 true and flag3 false, so the button stays off; ticking any
        /// second unit (num 2) turns it on.
        /// </summary>
        private void EnableRightButton()
        {
            bool flag = false;
            int num = 0;
            bool flag2 = false;
            bool flag3 = false;
            foreach (TreeNode node in this.treeUnit.Nodes)
            {
                foreach (TreeNode node2 in node.Nodes)
                {
                    if (!node2.Checked)
                    {
                        continue;
                    }
                    num++;
                    UnitSpec spec = node2.Tag as UnitSpec;
                    UnitSpec[] all = SynchroCommons.GetSupportShiftMode(UnitCategory.FD).ToArray<UnitSpec>();
                    UnitSpec[] directDigital = SynchroCommons.GetSupportShiftMode(UnitCategory.RD).ToArray<UnitSpec>();
                    // A match means the listed model number contains the ticked one as a
                    // substring, not that the two are equal.
                    if (all.Any<UnitSpec>(u => u.ModelNo.Contains(spec.ModelNo)))
                    {
                        flag2 = true;
                    }
                    if (directDigital.Any<UnitSpec>(u => u.ModelNo.Contains(spec.ModelNo)))
                    {
                        flag3 = true;
                    }
                }
            }
            if (num > 0)
            {
                flag = true;
                if (flag2 && !flag3)
                {
                    flag = false;
                    if (num > 1)
                    {
                        flag = true;
                    }
                }
            }
            base.RightButtonEnable = flag;
        }

        /// <summary>
        /// Validates the whole ticked set, not just spec. On failure it shows one warning and
        /// returns false so the caller unticks the node. On success, or when nothing is ticked, it
        /// updates the bike window and returns true.
        /// </summary>
        private bool UpdateUnitList(UnitSpec spec, CheckType checkType)
        {
            List<UnitSpec> selectUnitSpec = null;
            List<Unit> list2 = null;
            SelectUnitCheckResult normal = (checkType == CheckType.NotCheck) ? SelectUnitCheckResult.NotCheck : SelectUnitCheckResult.Normal;
            if (this.CreateUnitList(out selectUnitSpec, out list2))
            {
                string message = string.Empty;
                // EMTB genre check: the set passes when every selected spec defines EMTB1 or every
                // one defines EMTB2. For example, three specs where two define EMTB1 and all three
                // define EMTB2 pass; if only two defined EMTB2, the result would be Compatibility.
                Func<SelectUnitCheckResult> func = delegate {
                    if ((selectUnitSpec.Count<UnitSpec>(u => u.DefinedGenres.Any<KeyValuePair<Genre, UnitGenreRelation>>(g => g.Key == Genre.EMTB1)) != selectUnitSpec.Count<UnitSpec>()) && (selectUnitSpec.Count<UnitSpec>(u => u.DefinedGenres.Any<KeyValuePair<Genre, UnitGenreRelation>>(g => g.Key == Genre.EMTB2)) != selectUnitSpec.Count<UnitSpec>()))
                    {
                        return SelectUnitCheckResult.Compatibility;
                    }
                    return SelectUnitCheckResult.Normal;
                };
                switch (checkType)
                {
                    case CheckType.SynchroUnits:
                        // Applies only once both an FD and an RD are ticked. Exactly two FD/RD
                        // specs must define ROAD11s, so a ROAD11s FD with a non-ROAD11s RD counts
                        // 1 and fails. If the count is 2, an older-bootloader BMR or BTR2 in the
                        // set still gives SynchroUnitsMaster.
                        if (selectUnitSpec.Any<UnitSpec>(u => u.Category == UnitCategory.FD) && selectUnitSpec.Any<UnitSpec>(u => u.Category == UnitCategory.RD))
                        {
                            if (selectUnitSpec.Count<UnitSpec>(u => u.Category.In<UnitCategory>(new UnitCategory[] { UnitCategory.FD, UnitCategory.RD }) && u.DefinedGenres.Any<KeyValuePair<Genre, UnitGenreRelation>>(g => g.Key == Genre.ROAD11s)) != 2)
                            {
                                normal = SelectUnitCheckResult.Compatibility;
                            }
                            else if (selectUnitSpec.Any<UnitSpec>(u => u.Category.In<UnitCategory>(new UnitCategory[] { UnitCategory.BMR, UnitCategory.BTR2 }) && (u.MinimumBootloaderGenerationNo < 3)))
                            {
                                normal = SelectUnitCheckResult.SynchroUnitsMaster;
                            }
                        }
                        break;

                    case CheckType.EMTBCompatibility:
                        normal = func();
                        break;

                    case CheckType.SelectedSwitchCount:
                        if (ApplicationCommons.CurrentBikeType.BikeType == BikeType.EMTB)
                        {
                            normal = func();
                        }
                        if (message == string.Empty)
                        {
                            // More than 6 switches in total, for example 7 ST/SW specs, is
                            // rejected; the same limit of 6 is put into the warning text.
                            int num = selectUnitSpec.Count<UnitSpec>(s => s.Category.In<UnitCategory>(new UnitCategory[] { UnitCategory.ST, UnitCategory.SW }));
                            if (num > 6)
                            {
                                normal = SelectUnitCheckResult.SelectedSwitchCountOver;
                            }
                        }
                        break;
                }
                // Any result that is not already Compatibility or NotCheck is also run through
                // UnitManager's preset compatibility test on the built units, which can turn it
                // into Compatibility.
                if (!normal.In<SelectUnitCheckResult>(new SelectUnitCheckResult[] { SelectUnitCheckResult.Compatibility, SelectUnitCheckResult.NotCheck }) && !UnitManager.UnitCheckNoCompatibilityPreset(list2))
                {
                    normal = SelectUnitCheckResult.Compatibility;
                }
                switch (normal)
                {
                    case SelectUnitCheckResult.Compatibility:
                        message = TextTableManager.GetChartCommonText("Msg3");
                        break;

                    case SelectUnitCheckResult.SelectedSwitchCountOver:
                        message = string.Format(this.GetCommonText("Only up to a total of x units can be recognized STSW"), 6);
                        break;

                    case SelectUnitCheckResult.SynchroUnitsMaster:
                        // The warning lists the model numbers of all Road-supported BMR and BTR2
                        // units whose bootloader generation is below 3, joined by
                        // Unit.GetJoinedModelNo.
                        message = string.Format(TextTableManager.GetText(typeof(CustomizeMenuPanel).FullName, "Msg10"), Unit.GetJoinedModelNo(from u in BikeTypeExtension.GetSupportedAllUnits(BikeType.Road)
                            where u.Item1.Category.In<UnitCategory>(new UnitCategory[] { UnitCategory.BMR, UnitCategory.BTR2 }) && (u.Item1.MinimumBootloaderGenerationNo < 3)
                            select u.Item1.ModelNo));
                        break;
                }
                if (!string.IsNullOrEmpty(message))
                {
                    MessageDialog.ShowWarning(message);
                    return false;
                }
                // Only EMTB updates this count, and only units whose SwitchType has the value 2
                // are counted; on other bike types the stored value is left as it was.
                if (ApplicationCommons.CurrentBikeType.BikeType == BikeType.EMTB)
                {
                    UnitManager.PresetSelectAssistSwitch = list2.Count<Unit>(u => (u.UnitSpec.SwitchType == 2) && u.UnitSpec.SwitchType.HasValue);
                }
                MainFormManager.MainForm.BikeWindow.ConnectToUnitManager(list2);
                // ScrollPoint does nothing for a null spec, which is what the untick path passes.
                this.ScrollPoint(spec);
            }
            else
            {
                // With nothing ticked, the bike window is reset through the parameterless
                // overload, and the method still returns true.
                MainFormManager.MainForm.BikeWindow.ConnectToUnitManager();
            }
            return true;
        }

        /// <summary>
        /// Scrolls the bike window to the image for the ticked unit's chart group. A null spec or
        /// missing image info leaves the scroll position alone, while a group that is not among the
        /// home view names scrolls to Point.Empty.
        /// </summary>
        private void ScrollPoint(UnitSpec spce)
        {
            if (spce != null)
            {
                ChartGroupName groupName;
                if (MainFormManager.MainForm.BikeWindow.UnitImageInfos != null)
                {
                    Point empty = Point.Empty;
                    IOrderedEnumerable<KeyValuePair<int, ChartGroupName>> enumerable = from s in BikeViewBaseSet.GetBikeViewHomeName()
                        orderby s.Key descending
                        select s;
                    groupName = BikeViewBaseSet.GetBikeChartGroupNameFromCategory(spce.Category);
                    // Only membership matters here: the group must appear among the home view
                    // names before any image is searched.
                    if (enumerable.Any<KeyValuePair<int, ChartGroupName>>(key => key.Value == groupName))
                    {
                        // Assist switches are looked up in the SWFORASSIST group rather than their
                        // category's group, except on other e-bikes. The bike view draws them with
                        // the switches, so the ticked unit's own image also counts; a unit without
                        // a picture (nor one of its group) leaves the view at Point.Empty.
                        if (BikeTypeExtension.IsSupportedSystemExceptOtherEBike(ApplicationCommons.CurrentBikeType.BikeType) && (spce.SwitchType == 2) && spce.SwitchType.HasValue)
                        {
                            groupName = ChartGroupName.SWFORASSIST;
                        }
                        empty = MainFormManager.MainForm.BikeWindow.UnitImageInfos.Where(u => u.ChartGroupDispName == groupName.ToString() || u.Unit.UnitSpec == spce).Select(u => u.SetViewInfo.Location).FirstOrDefault();
                    }
                    MainFormManager.MainForm.ScrollBikeWindowScrollMove(empty);
                }
            }
        }

        /// <summary>
        /// Managed copy of the Win32 TVITEM structure, which is sequential by default so it can be
        /// marshalled for TVM_SETITEM. HideCheckBox fills only mask, hItem, state and stateMask.
        /// </summary>
        public struct TVITEM
        {
            public int mask;
            public IntPtr hItem;
            public int state;
            public int stateMask;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpszText;
            public int cchTextMax;
            public int iImage;
            public int iSelectedImage;
            public int cChildren;
            public IntPtr lParam;
        }

        /// <summary>
        /// Selects which extra validation UpdateUnitList runs for a tick. NotCheck marks an untick,
        /// and None runs only the general compatibility test.
        /// </summary>
        private enum CheckType
        {
            None,
            NotCheck,
            SelectedSwitchCount,
            SynchroUnits,
            EMTBCompatibility
        }

        /// <summary>
        /// Outcome of UpdateUnitList's checks; every value other than Normal and NotCheck selects a
        /// warning text.
        /// </summary>
        private enum SelectUnitCheckResult
        {
            Normal,
            NotCheck,
            Compatibility,
            SelectedSwitchCountOver,
            SynchroUnitsMaster
        }
    }
}
