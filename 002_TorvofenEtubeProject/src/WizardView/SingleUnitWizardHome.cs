/*
 * Home screen of the single-unit wizard: the menu it shows depends on which units are connecting,
 * and each button opens the next wizard panel through WizardControl.Next. The constructor moves
 * the designer-built buttons into the base class's tableLayoutPanel1. It also subscribes to
 * service-support login and logout so the menu refreshes, and DoDisposed removes those
 * subscriptions. UpdateMenuItems shows the button menu when any unit is connecting, and otherwise
 * shows the message layout with the left, center and right navigation buttons. Which buttons are
 * enabled depends on the first connecting unit's default bike type and on which unit categories
 * are connected. Warranty also needs a logged-in user whose auth check succeeds. The right button
 * re-runs unit recognition.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Torvofen.EtubeProject.ServiceSupport;
using Torvofen.EtubeProject.WizardView.ConnectionCheck;
using Torvofen.EtubeProject.WizardView.Preset;
using Torvofen.EtubeProject.WizardView.Customize;
using Torvofen.EtubeProject.WizardView.FirmwareUpdate;
using Torvofen.EtubeProject.WizardView.OperationCounter;
using Torvofen.EtubeProject.WizardView.UnitLog;
using Torvofen.EtubeProject.ServiceSupport.Warranty;
using System.Linq;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView
{
    /// <summary>
    /// UnitWizardHome
    /// </summary>
    /// <remarks>
    /// </remarks>
    public partial class SingleUnitWizardHome : WizardHomeBase
    {
        #region >>< 内部的な処理
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SingleUnitWizardHome()
        {
            // This must run first because the next lines move controls it creates; adding a
            // control to another container's Controls takes it out of its previous parent.
            InitializeComponent();

            this.tableLayoutPanel1.Controls.Add(this.btnCustomize, 0, availableRowIndexes.First());
            // The operation counter and unit log buttons share the last available row. For any one
            // bike type, UpdateMenuItems makes at most one of them visible.
            this.tableLayoutPanel1.Controls.Add(this.btnOperationCounter, 0, availableRowIndexes.Last() );
            this.tableLayoutPanel1.Controls.Add(this.btnUnitLog, 0, availableRowIndexes.Last() );
            this.tableLayoutPanel1.Controls.Add(this.btnWarranty, 0, availableRowIndexes.Last() + 5);

            // AutoScroll with a 256-pixel height cap makes a tall menu scroll instead of growing;
            // the width stays at its current value.
            this.AutoScroll = true;
            this.MaximumSize = new Size(this.Width, 256);
            // Login and logout both refresh the menu. These subscriptions keep this control
            // referenced by ServiceSupportUser.Current until DoDisposed removes them.
            ServiceSupportUser.Current.LoggedIn += new EventHandler(ShingleUnitCancelingLimitationSetting_Updated);
            ServiceSupportUser.Current.LoggedOut += new EventHandler(ShingleUnitCancelingLimitationSetting_Updated);
            this.Disposed += new EventHandler(DoDisposed);
        }

        /// <summary>
        /// ケーブル画像の最大高さ
        /// </summary>
        protected override int? CableImageMaximumHeight
        {
            get
            {
                return 294;
            }
        }

        /// <summary>
        /// DoDisposed
        /// </summary>
        /// <remarks>
        /// コントロール破棄時
        /// </remarks>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DoDisposed(object sender, EventArgs e)
        {
            // Removing through a new delegate instance works because delegates compare equal when
            // their target and method match.
            ServiceSupportUser.Current.LoggedIn -= new EventHandler(ShingleUnitCancelingLimitationSetting_Updated);
            ServiceSupportUser.Current.LoggedOut -= new EventHandler(ShingleUnitCancelingLimitationSetting_Updated);
        }

        /// <summary>
        /// ServiceSupportUserのEventHandler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShingleUnitCancelingLimitationSetting_Updated(object sender, EventArgs e)
        {
            // Login changes are only acted on while the panel is running; otherwise the menu is
            // updated on the next UpdateMenuItems call.
            if (CurrentCondition == WizardContentPanel.Condition.Running)
            {
                this.UpdateMenu();
                if (!UnitManager.AllConnectingUnitList.Any())
                {
                    GuideViewControl.GuideCloseAll();//ﾕﾆｯﾄの接続が完全になくなったら、ガイドのかくにん
                }
            }
        }

        /// <summary>
        /// メニューアイテムの更新
        /// </summary>
        public override void UpdateMenuItems()
        {
            // This choice selects between the two layouts: the button menu when any unit is
            // connecting, and the connection-check message view when none are.
            if (UnitManager.AllConnectingUnitList.Count() > 0)
            {
                // The base runs first, so the assignments below override any of these properties
                // that it sets.
                base.UpdateMenuItems();

                this.tableLayoutPanel1.Visible = true;
                this.tableLayoutPanel2.Visible = false;
                this.LeftButtonVisible = false;
                this.CenterButtonVisible = false;
                this.RightButtonVisible = false;

                // Defaults are reset before the switch so states from an earlier bike type do not
                // carry over. A bike type with no case leaves Customize disabled and both optional
                // buttons hidden.
                this.btnCustomize.Enabled = false;
                this.btnOperationCounter.Visible = false;
                this.btnUnitLog.Visible = false;

                // The bike type comes only from the first connecting unit. It is not null here
                // because the count was checked above.
                switch (SingleUnitWizard.GetUnitDefalutBikeType(UnitManager.AllConnectingUnitList.FirstOrDefault()))
                {
                    case BikeType.Road:
                        // Road example: with only an ST unit connected, Customize is enabled; with
                        // neither ST nor SW connected, it stays disabled.
                        this.btnCustomize.Enabled = UnitManager.IsAnyUnitCategoryConnected(UnitCategory.ST, UnitCategory.SW);//シェアアシスト入力または出力接続時
                        break;
                    case BikeType.MTB:
                        this.btnOperationCounter.Visible = true;
                        // Operation Counter is shown for MTB, but it is only enabled when SUSSW,
                        // RSUS or FSUS is connected.
                        this.btnOperationCounter.Enabled = UnitManager.IsAnyUnitCategoryConnected(UnitCategory.SUSSW, UnitCategory.RSUS, UnitCategory.FSUS);
                        this.btnCustomize.Enabled = UnitManager.IsAnyUnitCategoryConnected(UnitCategory.FD, UnitCategory.RSUS, UnitCategory.FSUS, UnitCategory.SUSSW, UnitCategory.SW); 
                        break;
                    case BikeType.UrbanCity:
                        this.btnCustomize.Enabled = UnitManager.IsAnyUnitCategoryConnected(UnitCategory.FD, UnitCategory.ST, UnitCategory.SW, UnitCategory.EW);
                        break;
                    case BikeType.CityTrekking:
                        this.btnCustomize.Enabled = UnitManager.IsAnyUnitCategoryConnected(UnitCategory.SC, UnitCategory.FD, UnitCategory.SW);
                        this.btnUnitLog.Visible = true;
                        this.btnUnitLog.Enabled = UnitManager.IsAnyUnitCategoryConnected(UnitCategory.SC, UnitCategory.FD, UnitCategory.SW, UnitCategory.EW);
                        break;
                    case BikeType.EMTB:
                        this.btnCustomize.Enabled = UnitManager.IsAnyUnitCategoryConnected(UnitCategory.SC, UnitCategory.FD);
                        // The |= keeps an earlier true. With no SC or FD unit, Customize is still
                        // enabled if ConnectedUnitList contains a SwM8050LAUnit or a switch unit
                        // that supports change type.
                        this.btnCustomize.Enabled |= UnitManager.ConnectedUnitList.Any(u => u is SwM8050LAUnit
                                                                                            || Customize.SwitchUnitCommon.IsSupportedChangeType(u));
                        this.btnUnitLog.Visible = true;
                        this.btnUnitLog.Enabled = UnitManager.IsAnyUnitCategoryConnected(UnitCategory.SC, UnitCategory.FD, UnitCategory.SW, UnitCategory.DU);
                        break;
                    case BikeType.OtherEBike:
                        // OtherEBike never allows Customize; only the unit log is offered, and it
                        // is enabled when EW or SW is connected.
                        this.btnCustomize.Enabled = false;
                        this.btnUnitLog.Visible = true;
                        this.btnUnitLog.Enabled = UnitManager.IsAnyUnitCategoryConnected(UnitCategory.EW, UnitCategory.SW);
                        break;
                }

                if (ServiceSupportUser.Current.IsLogin)
                {
                    // The value starts false, and any exception in the auth check is swallowed, so
                    // a failed check leaves Warranty hidden.
                    bool warrantyEnabled = false;

                    try
                    {
                        Models.WebApi.ServiceSupport.GetScreenAuthorityResponse ret
                            = ServiceSupportUser.Current.authCheck(ServiceSupportUser.authType.WarrantyAvailable);

                        // An access-key error shows its dialog and logs the user out.
                        // warrantyEnabled still takes authSuccess from the same response.
                        if (ret.result.AccessKeyAuthenticationError)
                        {
                            MessageDialog.ShowAccessKeyAuthenticationError();
                            ServiceSupportUser.Current.Logout();
                        }

                        warrantyEnabled = ret.authSuccess;
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        // The finally block refreshes the login name whether the auth check
                        // succeeded, failed or threw.
                        ServiceSupportUser.Current.UpdateLoginName();
                    }

                    // Visibility follows the authorization result. Enabled needs a connected unit
                    // that is an instance of a warranty definition key type, and IsInstanceOfType
                    // also accepts derived types.
                    this.btnWarranty.Visible = warrantyEnabled;
                    this.btnWarranty.Enabled = UnitManager.ConnectedUnitList.Any(u => WarrantyDifinitions.Definition.Keys.Any(k => k.IsInstanceOfType(u)));
                }
                else
                {
                    this.btnWarranty.Visible = false;
                }
            }
            else
            {
                // With no connecting units, the message layout and all three navigation buttons
                // are shown, guides are closed, and the caption switches to connection check.
                this.tableLayoutPanel1.Visible = false;
                this.tableLayoutPanel2.Visible = true;
                this.LeftButtonVisible = true;
                this.CenterButtonVisible = true;
                this.RightButtonVisible = true;
                GuideViewControl.GuideCloseAll();//ﾕﾆｯﾄの接続が完全になくなったら、ガイドのかくにん

                MainFormManager.MainForm.WizardControl.CurrentCaption = GetCommonText("Connection check");
                showMessageDialog();
            }
        }

        /// <summary>
        /// 機能の開始
        /// </summary>
        internal override void OnStart()
        {
            base.OnStart();
            // After the base start, any open guides are closed when nothing is connecting.
            if(UnitManager.AllConnectingUnitList.Count() == 0)
            {
                GuideViewControl.GuideCloseAll();//ﾕﾆｯﾄの接続が完全になくなったら、ガイドのかくにん
            }
        }
        /// <summary>
        /// OnDisconnectUnits
        /// </summary>
        /// <remarks>
        /// ユニットの接続が解除されたときの処理
        /// </remarks>
        protected override void OnDisconnectUnits()
        {
            // A disconnect reuses the start logic so that the guide check runs again.
            this.OnStart();
        }


        /// <summary>
        /// プリセットボタンのクリックハンドラ
        /// </summary>
        protected override void OnPresetButtonDown()
        {
            PresetMenuPanel wc = new PresetMenuPanel(false);
            // The preset panel receives the first connecting unit, which is null if none is
            // connecting.
            wc.SingleConnectedUnit = UnitManager.AllConnectingUnitList.FirstOrDefault();
            wc.blConnectCheck = true;

            this.WizardControl.Next(wc);
        }

        /// <summary>
        /// 結線チェックボタンのクリックハンドラ(再認識と同じく、カテゴリーを選ばずに結線チェックを行う)
        /// </summary>
        protected override void OnConnectionCheckButtonDown()
        {
            // Working data is reset before recognition so that results from an earlier check are
            // not reused.
            ConnectionCheck.WorkingData.Initialize();
            this.WizardControl.Next(new UnitRecognitionPanel());
        }


        #endregion

        #region >>< コントロールハンドラ

        #region >>< CustomizeButton

        private void btnCustomize_Click(object sender, EventArgs e)
        {
            this.WizardControl.Next(new CustomizeMenuPanel());
        }

        #endregion

        #endregion

        #region >>< WizardControl操作メソッド
        /// <summary>
        /// LeftBottonClickedHandler
        /// </summary>
        /// <remarks>
        /// BikeTypeの変更
        /// </remarks>
        public override void LeftButtonClickedHandler()
        {
            // The left and center buttons both raise the same bike-type change request.
            this.OnBikeTypeChangeRequest(EventArgs.Empty);
        }
        /// <summary>
        /// CenterButtonClickedHandler
        /// </summary>
        /// <remarks>
        /// BikeTypeの変更
        /// </remarks>
        public override void CenterButtonClickedHandler()
        {
            this.OnBikeTypeChangeRequest(EventArgs.Empty);
        }
        /// <summary>
        /// RightBottonClickedHandler
        /// </summary>
        /// <remarks>
        /// 再認識
        /// </remarks>
        public override void RightButtonClickedHandler()
        {
            // Re-recognition marks the connection as temporary and clears IsPCE1CallPreset before
            // running the connection confirmation.
            UnitManager.IsTemporaryConnect = true;
            WizardControl.IsPCE1CallPreset = null;
            MainFormManager.MainForm.ConnectedConfirmationProcessing(null);

            // Nothing more happens when no PC interface is present.
            if(UnitManager.PcInterfaceInfo.IsExist)
            {
                // For an SmPce1 interface, recognition only starts when the current content is
                // none of the listed restoration, update, message, write or consent panels. This
                // keeps those flows from being replaced.
                if(UnitManager.PcInterfaceInfo.Unit.UnitSpec == SmPce1Unit.Spec)
                {
                    ConnectionCheck.WorkingData.Initialize();
                    UnitRecognitionPanel wc = new UnitRecognitionPanel();
                    //SMPCEの復旧中ではない＆アップデートパネルではない＆メッセージパネルではない＆PCE1パネルを表示していない
                    if (!(WizardControl.CurrentContent is WizardView.FirmwareWriting.PrepareRestorationPanel)
                        && !(WizardControl.CurrentContent is WizardView.FirmwareUpdate.SmPce1UpdateLandingPanel)
                        && !(WizardControl.CurrentContent is MessagePanel)
                        && !(WizardControl.CurrentContent is WizardView.FirmwareWriting.WritePanel)
                        && !(WizardControl.CurrentContent is ConsentPanel))
                    {
                        // The bike window is detached from UnitManager before the recognition
                        // panel is shown.
                        MainFormManager.MainForm.BikeWindow.DisconnectFromUnitManager();
                        this.WizardControl.Next(wc);
                    }
                }
                else
                {
                    // Any other interface disconnects and then follows the left-button path, which
                    // requests a bike-type change.
                    MainFormManager.MainForm.OnDisconnect();
                    this.LeftButtonClickedHandler();
                }
            }
        }
        #endregion


        private void btnUnitLog_Click(object sender, EventArgs e)
        {
            base.WizardControl.Next(new UnitLogReadingPanel());
        }

        private void btnOperationCounter_Click(object sender, EventArgs e)
        {
            // When the SUSSW category check passes, the switch-position inquiry panel comes first;
            // otherwise the counter is read directly.
            if (UnitManager.IsAllUnitCategoryConnected(UnitCategory.SUSSW))
            {
                base.WizardControl.Next(new SwitchPositionInquiryOpCntPanel());
            }
            else
            {
                base.WizardControl.Next(new GetOperationCounterPanel());
            }
        }

        private void btnWarranty_Click(object sender, EventArgs e)
        {
            this.WizardControl.Next(new WarrantyMenuPanel());
        }

    }
}
