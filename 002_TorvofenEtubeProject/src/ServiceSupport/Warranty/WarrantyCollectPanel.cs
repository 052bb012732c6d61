using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.Models.WebApi.ServiceSupport;
using Torvofen.EtubeProject.Service.ServiceSupport;
using Torvofen.EtubeProject.ServiceSupport.Warranty.Report;
using Torvofen.EtubeProject.WizardView;

namespace Torvofen.EtubeProject.ServiceSupport.Warranty
{
    /// <summary>
    /// 保証データ収集・登録画面: reads the connected units' warranty data and registers the
    /// application (IWarranty.RegistWarranty) in the background, then shows its report number. The
    /// reading stops when the e-bike starts charging.
    /// </summary>
    public class WarrantyCollectPanel : MessagePanel
    {
        private Timer chargingTimer;

        private IContainer components = null;

        private Worker worker;

        /// <summary>
        /// 充電中か(読み出し中のスレッドが見る)
        /// </summary>
        private readonly WarrantyEbikeCharging ebikeCharging = new WarrantyEbikeCharging();

        /// <summary>
        /// 入力したサービスレポート
        /// </summary>
        public WarrantyDataSet DataSet { get; set; }

        /// <summary>
        /// D/U不良か
        /// </summary>
        public bool DuDefective { get; set; }

        public WarrantyCollectPanel()
        {
            InitializeComponent();
            EnabledBackStack = false;
            LeftButtonVisible = false;
            CenterButtonVisible = false;
            RightButtonVisible = false;
        }

        internal override void OnStart()
        {
            base.OnStart();
            Message = GetLocalText("Collecting");
            var units = UnitManager.ConnectedUnitList.ToList();
            ServiceSupportCommon.AutoLogin();
            ebikeCharging.IsEbikeCharging = UnitManager.IsBatteryCharging;
            chargingTimer.Start();
            worker = new Worker(this, (sender, e) =>
            {
                // The outcome goes to Completed: the response, or what stopped the registration
                try
                {
                    e.Result = ServiceSupportFactory.Create<IWarranty>().RegistWarranty(units, DataSet, DuDefective, ebikeCharging);
                }
                catch (Exception ex)
                {
                    e.Result = ex;
                }
            });
            worker.Completed += worker_Completed;
            worker.Start();
        }

        private void chargingTimer_Tick(object sender, EventArgs e)
        {
            ebikeCharging.IsEbikeCharging = UnitManager.IsBatteryCharging;
        }

        private void worker_Completed(object sender, WorkerEventArgs e)
        {
            chargingTimer.Stop();
            ServiceSupportUser.Current.UpdateLoginName();
            var response = e.Result as RegistWarrantyResponse;
            if (response != null && response.result.Success)
            {
                Message = string.Format(GetLocalText("Registered"), response.data[0].report_no);
            }
            else
            {
                IsErrorContent = true;
                // 入力画面に戻ってやり直せる
                LeftButtonVisible = true;
                if (e.Result is EbikeChargingException)
                {
                    Message = GetLocalText("EbikeCharging");
                }
                else if (e.Result is WarrantyCollectTimeoutException)
                {
                    Message = GetLocalText("Timeout");
                }
                else if (e.Result is Exception)
                {
                    Log.ExceptionLog((Exception)e.Result);
                    Message = GetCommonText("ApiNetworkError");
                }
                else if (response.result.AccessKeyAuthenticationError)
                {
                    //アクセスキー認証エラー
                    Message = GetCommonText("AccessKeyAuthenticationError");
                    LeftButtonVisible = false;
                    ServiceSupportUser.Current.Logout();
                }
                else
                {
                    Message = GetCommonText("ApiError");
                }
            }
            SetCenterButtonText(GetCommonText("Finish"), GetCommonEnglishText("Finish"));
            SetCenterButtonClickedHandler(() => WizardControl.BackTo(typeof(WarrantyMenuPanel).FullName));
            CenterButtonVisible = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.chargingTimer = new Timer(this.components);
            this.SuspendLayout();
            // 
            // chargingTimer
            // 
            this.chargingTimer.Interval = 500;
            this.chargingTimer.Tick += new EventHandler(this.chargingTimer_Tick);
            // 
            // WarrantyCollectPanel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Name = "WarrantyCollectPanel";
            this.ResumeLayout(false);
        }
    }
}
