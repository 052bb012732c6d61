/*
 * A wizard panel that reads the current settings of every connected unit that has a preset, after
 * a chain of pre-checks. ReadProgessTask is an iterator used as a resumable sequence: each yield
 * return 0 pauses it, and a later MoveNext call resumes it, either from the switch-type worker's
 * Completed handler or from OnRestart. The sequence may convert switch types on one background
 * Worker and then read the settings on another. The results go from paramGetWorker_DoWork to
 * paramGetWorker_Completed in a ReadResultData. The fields connectedPresetUnits,
 * isChangedSwitchType and isOldMasterShiftModeSetting are shared between the sequence and the
 * worker callbacks.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;

using Torvofen.EtubeDataLinks;
using Torvofen.EtubeCommons;
using System.Runtime.InteropServices;
using System.IO;

using Commons;

namespace Torvofen.EtubeProject.WizardView.Preset
{
    public class UnitReadProgressPanel : WizardContentPanel
    {
        /// <summary>
        /// Reads the settings of the preset units. It is created either straight from the sequence
        /// or from panel_SelectResult after the update confirmation.
        /// </summary>
        private Worker paramGetWorker = null;
        /// <summary>
        /// Result of the switch-type conversion. The Completed handler writes it just before
        /// resuming the sequence, which reads it immediately after its first pause.
        /// </summary>
        private bool isChangedSwitchType = false;
        /// <summary>
        /// When set, the conversion searches ConnectedUnitList instead of
        /// UnsupportedConnectingUnitList. It is cleared on use, so it applies to one run only.
        /// </summary>
        private bool chgGenre = false;
        /// <summary>
        /// Set once the sequence pauses for a synchro master unit. While it is true, OnStart does
        /// not create a new sequence.
        /// </summary>
        private bool isOldMasterShiftModeSetting;
        /// <summary>
        /// Starts as the connected units with a Preset. It is rebuilt after a switch-type
        /// conversion and narrowed for synchro masters, and it is the exact list the read worker
        /// iterates.
        /// </summary>
        private Unit[] connectedPresetUnits = null;
        /// <summary>
        /// Used only by the charging check, so it must be assigned through PowerInfo before OnStart
        /// runs.
        /// </summary>
        private int powerInfo = 0;
        /// <summary>
        /// The paused sequence. It is null until OnStart has run.
        /// </summary>
        private IEnumerator<int> restReadProgressTask;
        private Worker changeSwitchTypeWorker;
        private System.ComponentModel.IContainer components = null;

        public int PowerInfo { set { powerInfo = value; } }

        [DllImport("wininet.dll")]
        private static extern bool InternetGetConnectedState(out int lpdwFlags, int dwReserved);

        /// <summary>
        /// Travels as e.Result from the read worker to its Completed handler. IsSucceed stays false
        /// unless every unit was read.
        /// </summary>
        private class ReadResultData
        {
            public bool IsSucceed { get; set; }
            public string InvalidDataUnitName { get; set; }
            public IDictionary<UnitSpec, IEnumerable<SettingValue>> UnitSettings { get; set; }
        }

        /// <summary>
        /// With every navigation button hidden and the back stack disabled, the panel is left only
        /// when the sequence or a worker callback calls WizardControl.Next.
        /// </summary>
        public UnitReadProgressPanel()
        {
            InitializeComponent();

            this.EnabledBackStack = false;
            this.LeftButtonVisible = false;
            this.CenterButtonVisible = false;
            this.RightButtonVisible = false;

            this.ContentTitle = GetLocalText(@"Msg1") + @" " + GetLocalText(@"Msg2");
            lblCaption.Text = GetLocalText(@"Msg7");
        }

        private void DoLoad(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs the sequence up to its first pause or its end. When the flag is already set,
        /// nothing is started.
        /// </summary>
        internal override void OnStart()
        {
            if( false == this.isOldMasterShiftModeSetting )
            {
                this.restReadProgressTask = this.ReadProgessTask();
                this.restReadProgressTask.MoveNext();
            }
        }

        internal override void OnRestart(WizardContentInfo prevContentInfo)
        {
            // Requires OnStart to have created the sequence first. A sequence that has ended (it
            // went on to the version check, whose update check comes back here) starts anew.
            if( !this.restReadProgressTask.MoveNext() && !this.isOldMasterShiftModeSetting )
            {
                this.OnStart();
            }
        }

        /// <summary>
        /// Each yield break ends the sequence, so a later MoveNext returns false. The two yield
        /// return 0 points wait for the switch-type worker and for a restart of the panel,
        /// respectively.
        /// </summary>
        private IEnumerator<int> ReadProgessTask()
        {
            UnitReadWriteCommons.CheckSetCommon( this.WizardControl, this.ContentTitle );

            //DI-H-42_2012-09-26_Add.Start
            // プリセット対象のユニットのみを対象とし事前チェック処理を実行する。
            connectedPresetUnits = UnitManager.ConnectedUnitList.Where( u => null != u.UnitSpec.Preset ).ToArray();
            // When the drive-unit battery check fails, the sequence stops here and no read is
            // done.
            if( !CommonSequences.CheckDuBatteryOn.CheckDuConnectedBatteryOn(
                connectedPresetUnits,
                this.WizardControl,
                this.ContentTitle,
                true ) )
            {
                yield break;
            }
            
            // シングルシマノのみ接続されていた場合は、警告メッセージを表示し処理を終了
            if( UnitReadWriteCommons.CheckSingleUnit() )
            {
                yield break;
            }
            
            // コンパチエラー若しくは、バージョンエラーのユニットを取得
            var compatibilityErrorUnits = UnitReadWriteCommons.CheckCompatibilityErrorUnits();

            // オーバーしたユニットがあれば処理を終了
            if( UnitReadWriteCommons.CheckOverUnit() )
            {
                yield break;
            }
            
            // 充電中チェック
            if( UnitReadWriteCommons.IsEbikeCharging( this.powerInfo ))
            {
                yield break;
            }

            // 未対応バッテリーチェック(除くDU)
            var isErrorUnit = UnitReadWriteCommons.CheckUnknownUnit( "Msg9" );
            // CheckUnknownUnit returns a tri-state. True stops the sequence, false continues
            // directly to the compatibility step, and null runs the switch-type conversion first.
            if( isErrorUnit != null )
            {
                if( true == isErrorUnit )
                {
                    yield break;
                }
            }
            else
            {
                // 差異ありの場合は、読み込み+共通仕様変更の設定が入っているかを判断
                byte setSwitchType = ( ApplicationCommons.CurrentBikeType.BikeType.In( BikeType.Road ) ) ? (byte)0 : (byte)2;

                this.changeSwitchTypeWorker = new Worker( this, this.setSwitchTypeWorker );
                this.changeSwitchTypeWorker.Completed += this.setSwitchTypeWorker_Completed;
                this.changeSwitchTypeWorker.Start( setSwitchType );
                
                // Resumed by setSwitchTypeWorker_Completed, which has already stored
                // isChangedSwitchType.
                yield return 0;

                // A conversion that matched no unit counts as a failure and ends the sequence with
                // the wiring message.
                if( false == this.isChangedSwitchType )
                {
                    string msg;
                    msg = this.GetCommonText( @"ErrorOccurdDuringSetting" )
                        + System.Environment.NewLine + this.GetCommonText( @"Check condition of electric wires" );

                    UnitReadWriteCommons.MoveMessagePanel( msg );    
                    yield break;
                }
                else
                {
                    // 成功の場合は、SwitchUnitに切り替えに伴うグラフテーブルの取得
                    UnitReadWriteCommons.setChartData( true );
                }
            }

            // コンパチエラー、バージョンエラーのユニットがある場合は、SoftwareVersionCheckInfoPanelに飛ばす
            if( ( null != compatibilityErrorUnits )
                && ( true == compatibilityErrorUnits.Any() ) )
            {
                // コンパチエラー、バージョンエラーのSoftwareVersionCheckInfoPanelに飛ばす
                UnitReadWriteCommons.CheckCompatibilityNextPanel( compatibilityErrorUnits );
                yield break;
            }
            
            // 以下、差異なしの時の処理

            bool isNeedRead;
            // Synchro master case: units of category BMR are dropped from the read list, and the
            // sequence waits until OnRestart calls MoveNext.
            if( UnitReadWriteCommons.IsSynchroUnitsMaster( connectedPresetUnits, true ) )
            {
                connectedPresetUnits = connectedPresetUnits.Where( u => u.UnitSpec.Category != UnitCategory.BMR ).ToArray();
                this.isOldMasterShiftModeSetting = true;

                yield return 0;
            }
            
            if( false == connectedPresetUnits.Any() )
            {
                UnitReadWriteCommons.MoveMessagePanel( this.GetLocalText( "Msg3" ) );
            }
            else
            {
                // Groups the units by UnitSpec. For example, two units sharing one UnitSpec form a
                // group of count 2 and stop the read. The read stores the results in a dictionary
                // keyed by UnitSpec, where Add would throw on a second entry with the same key.
                bool isMultiUnit = connectedPresetUnits.GroupBy( u => u.UnitSpec ).Where( g => 1 < g.Count() ).Any();
                if( true == isMultiUnit )
                {
                    UnitReadWriteCommons.setChartData( connectedPresetUnits, true );
                    UnitReadWriteCommons.MoveMessagePanel( this.GetLocalText( "Msg4" ) );
                    yield break;
                }

                var appVer = new Version( ApplicationCommons.ApplicationVersion );
                var un = ( connectedPresetUnits.Any( u => u.IsFutureFirmwareUnit ) );

                // Taken from the full ConnectedUnitList, so units removed from
                // connectedPresetUnits above are still checked against the application version.
                var us = UnitManager.ConnectedUnitList.Where( u => ( null != u.UnitSpec.Preset ) && ( appVer < u.RequiredAppVersion ) );

                // Any unit that needs a newer application version, or that has future firmware,
                // sends the wizard to the version check panel instead of reading.
                if( us.Any() || ( true == un ) )
                {
                    var verPanel = new VersionCheckInfoPanel();
                    verPanel.ContentTitle = this.ContentTitle;
                    this.WizardControl.Next( verPanel );
                    yield break;
                }
                else
                {
                    // ファームアップ前と後で変化したユニットを抽出する
                    CheckUpdateSettings.Instance.SelectResult += new EventHandler<FirmwareUpdateConfirmResult>( this.panel_SelectResult );

                    // アップデート確認を行う(UnitWriteTargetの代わりにここで渡すように変更)
                    CheckUpdateSettings.Instance.IsWriteMode = false;

                    // When Check returns false, the read is not started here. It starts only if
                    // the user answers No in the confirmation, which reaches panel_SelectResult.
                    isNeedRead = CheckUpdateSettings.Instance.Check( connectedPresetUnits, this.WizardControl, this.ContentTitle );

                    // 設定の開放
                    CheckUpdateSettings.Instance = null;

                    // The two conditions may be met by different units. Both need only hold
                    // somewhere in the list.
                    if( connectedPresetUnits.Any( u => u.IsNewerFirmwareExists ) && connectedPresetUnits.Any( u => u.Status == UnitStatus.UnsupportedVersion ) )
                    {
                        UnitReadWriteCommons.setChartData( connectedPresetUnits, true );
                    }

                    if( false == isNeedRead )
                    {
                        yield break;
                    }

                    this.paramGetWorker = new Worker( this, this.paramGetWorker_DoWork );
                    this.paramGetWorker.Completed += this.paramGetWorker_Completed;
                    this.paramGetWorker.Start();
                }
            }
        }

        /// <summary>
        /// Only a No answer starts the read. Any other status leaves the panel where it is.
        /// </summary>
        private void panel_SelectResult( object sender, FirmwareUpdateConfirmResult e )
        {
            if( e.Status == FirmwareUpdateConfirmStatus.No )
            {
                this.paramGetWorker = new Worker( this, this.paramGetWorker_DoWork );
                this.paramGetWorker.Completed += this.paramGetWorker_Completed;
                this.paramGetWorker.Start();
            }
        }

        /// <summary>
        /// Runs on the Worker. It converts every matching unit to its switch-functional form and
        /// rebuilds the connected unit list, with e.Result telling whether at least one unit was
        /// converted.
        /// </summary>
        private void setSwitchTypeWorker( object sender, WorkerEventArgs e )
        {
            var switchUnits = new List<Unit>();
            var convertedUnits = new List<Unit>();
            IEnumerable<Unit> wUnits;
            if( this.chgGenre )
            {
                // A unit is chosen only when its SwitchType equals the argument byte, it supports
                // a type change, and it passes CheckUnChangedCondition.
                wUnits = UnitManager.ConnectedUnitList.Where( u => ( null != u.UnitSpec.SwitchType ) && ( u.UnitSpec.SwitchType == (byte)e.Argument ) )
                    .Where( u => Customize.SwitchUnitCommon.IsSupportedChangeType( u ) )
                    .Where( u => Customize.SwitchUnitCommon.CheckUnChangedCondition( u ) );
                
                this.chgGenre = false;
            }
            else
            {
                wUnits = UnitManager.UnsupportedConnectingUnitList.Where( u => ( null != u.UnitSpec.SwitchType ) && ( u.UnitSpec.SwitchType == (byte)e.Argument ) )
                    .Where( u => Customize.SwitchUnitCommon.IsSupportedChangeType( u ) )
                    .Where( u => Customize.SwitchUnitCommon.CheckUnChangedCondition( u ) );
            }

            foreach( var u in wUnits )
            {
                var iSwitchType = u as ISwitchTypeVariable;

                //2013/1/17 #15483
                // TypeがISwitchTypeVariableでかつSwitchTypeがnullの場合、「0」が入っていると見なす旨の応急処置。SWBのみ
                byte setValue = 0;
                try
                {
                   setValue = iSwitchType.GetOppositionSwitchValue().Value;
                }
                catch { }

                // A null or non-SwitchFunctionalUnit result stops the loop. Units converted before
                // it are still applied, and later units are not tried.
                var swUnit = iSwitchType.SetSwitchType( setValue ) as SwitchFunctionalUnit;
                if( null == swUnit )
                {
                    // ダメならnullが返却されているかも
                    break;
                }

                switchUnits.Add( swUnit );
                convertedUnits.Add( u );
            }

            if( switchUnits.Count() == 0 )
            {
                e.Result = false;
            }
            else
            {
                // Only the units that were converted are removed, and their converted versions are
                // appended with Connected status.
                var nSwitchUnitList = UnitManager.AllConnectingUnitList.Except( convertedUnits );

                // Marked Connected before the list update so that the new units appear in
                // ConnectedUnitList.
                switchUnits.ForEach( u => u.Status = UnitStatus.Connected );

                var connects = nSwitchUnitList.Concat( switchUnits ).ToArray();

                UnitManager.UpdateConnectedUnitList( connects, false );
                e.Result = true;

                // ここで要因を設定する
                connectedPresetUnits = ( UnitManager.ConnectedUnitList.Where( u => ( null != u.UnitSpec.Preset ) ) ).ToArray();
            }
        }

        /// <summary>
        /// e.Result is set to a bool on both paths of the worker, so the cast holds. Resuming the
        /// sequence continues it just after its first pause.
        /// </summary>
        private void setSwitchTypeWorker_Completed( object sender, WorkerEventArgs e )
        {
            this.isChangedSwitchType = ( bool )e.Result;
            
            this.restReadProgressTask.MoveNext();
        }

        /// <summary>
        /// Reads each unit in connectedPresetUnits in order and stops at the first failure, so
        /// data.UnitSettings may hold only part of the units.
        /// </summary>
        private void paramGetWorker_DoWork( object sender, WorkerEventArgs e )
        {
            var data = new ReadResultData()
            {
                UnitSettings = new Dictionary<UnitSpec, IEnumerable<SettingValue>>()
            };

            // Assigned before the loop, so every early return still delivers a ReadResultData with
            // IsSucceed false.
            e.Result = data;
            
            foreach( var unit in this.connectedPresetUnits )
            {
                var settingsValue = new List<SettingValue>();

                // ビジネスロジック呼び出し処理
                var helper = PresetCommons.Helpers[ unit.UnitSpec ];
                try
                {
                    var values = helper.ReadSettingValues( unit );
                    data.UnitSettings.Add( unit.UnitSpec, values );
                }
                catch( ReadErrorException )
                {
                    // A read error leaves InvalidDataUnitName empty, which later selects the
                    // generic failure message Msg8.
                    return;
                }
                catch( InvalidDataException )
                {
                    // The model number is recorded so the failure message can name the unit.
                    data.InvalidDataUnitName = unit.UnitSpec.ModelNo;
                    return;
                }
            }

            // 正常終了ならプリセットユニットの情報を保持する。(プリセットの機能をユニットに保持するため)
            this.connectedPresetUnits.ForEach( r=>r.IsPreset = true );
            // Reached only when every unit was read. A failed read never publishes
            // PresetConnectingUnitList or sets IsPreset.
            UnitManager.PresetConnectingUnitList = this.connectedPresetUnits;

            data.IsSucceed = true;
            return;
        }

        private void paramGetWorker_Completed( object sender, WorkerEventArgs e )
        {
            ReadResultData data = ( ReadResultData )e.Result;
            
                // When the list cannot be cleared and a battery is present, the wizard goes to the
                // no-response panel and the read result is discarded.
                if( false == UnitManager.ClearConnectedUnitList() )
                {
                        if( UnitManager.IsBatteryExists )
                        {
                            this.WizardControl.Next( new Torvofen.EtubeProject.WizardView.UnusualSequences.PcConnectModeNoResponseSequencePanel() );
                            return;
                        }
                }

            // If the data link is closed, nothing follows and the panel stays as it is.
            if( false == this.datalink.IsOpen )
            {
                // ERROR!
            }
            else if( false == data.IsSucceed )
            {
                var result = new MessagePanel();
                result.ContentTitle = this.ContentTitle;

                // Unreadable data produces a message naming the unit's model number. Any other
                // failure shows Msg8.
                if( !string.IsNullOrEmpty( data.InvalidDataUnitName ) )
                {
                    result.Message = string.Format( Torvofen.EtubeCommons.TextTableManager.GetText(
                        this.TextTableLanguage,
                        typeof( PresetCommons ).Name, @"Msg1" ), data.InvalidDataUnitName );
                }
                else
                {
                    result.Message = this.GetLocalText( @"Msg8" );
                }
                UnitManager.PresetConnectingUnitList = null;

                result.LeftButtonVisible = false;
                result.RightButtonVisible = false;
                // The only way out of the failure message is back to PresetMenuPanel.
                result.SetCenterButtonClickedHandler( () => this.WizardControl.BackTo( typeof( PresetMenuPanel ).FullName ) );

                this.WizardControl.Next( result );
            }
            else
            {
                // Success: the settings read, keyed by UnitSpec, become the original preset data
                // for the steps that follow.
                WorkingData.OriginalPresetData = new PresetData()
                {
                    UnitSettings = data.UnitSettings
                };

                this.WizardControl.Next( new UnitReadCompletePanel() { IsWriteMode = false } );
            }
        }

        /// <summary>
        /// Disposes the designer components container along with the panel.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Designer layout: a marquee progress bar, which shows activity without a count, and a
        /// caption label capped at 331 pixels wide.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( UnitReadProgressPanel ) );
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblCaption = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            resources.ApplyResources( this.progressBar1, "progressBar1" );
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // lblCaption
            // 
            resources.ApplyResources( this.lblCaption, "lblCaption" );
            this.lblCaption.BackColor = System.Drawing.Color.FromArgb( ( ( int )( ( ( byte )( 240 ) ) ) ), ( ( int )( ( ( byte )( 240 ) ) ) ), ( ( int )( ( ( byte )( 240 ) ) ) ) );
            this.lblCaption.MaximumSize = new System.Drawing.Size( 331, 0 );
            this.lblCaption.Name = "lblCaption";
            // 
            // RdSetProgressPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb( ( ( int )( ( ( byte )( 240 ) ) ) ), ( ( int )( ( ( byte )( 240 ) ) ) ), ( ( int )( ( ( byte )( 240 ) ) ) ) );
            this.Controls.Add( this.lblCaption );
            this.Controls.Add( this.progressBar1 );
            resources.ApplyResources( this, "$this" );
            this.Name = "RdSetProgressPanel";
            this.Load += new System.EventHandler( this.DoLoad );
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label lblCaption;
    }
}
