/*
 * Draws a unit-layout diagram of the bike into an off-screen bitmap, and OnPaint copies that
 * bitmap onto the control. ConnectToUnitManager stores a unit source and subscribes to
 * UnitManager.UnitListUpdated. On each update the source is read again and passed to
 * UpdateUnitList, which moves the work to the UI thread and then calls UpdateView. ShowUnits
 * rebuilds the group backgrounds and the bitmap, builds image info for each unit (which also
 * rewrites that unit's group entry), and draws groups first and units on top. The MTB and Road
 * subclasses differ only in IsCompatibility, which feeds into how a group entry is reset.
 */
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Torvofen.EtubeProject
{
    /// <summary>
    /// 自転車のユニット構成図です。チャートのグループごとの枠（背景）と、ユニットごとの画像を
    /// その配置位置に描き、ユニットの状態を色で示します。UnitManagerにつなぐと、ユニット一覧の
    /// 更新のたびに描き直します。
    /// </summary>
    public class BikeControl : UserControl
    {
        /// <summary>
        /// ユニット画像（画像の無いユニットは枠）の大きさ
        /// </summary>
        protected static readonly Size UnitImageSize = new Size(157, 36);

        /// <summary>
        /// チャートのグループごとの背景情報（キーはChartGroupName）
        /// </summary>
        protected Dictionary<string, BikeViewBaseInfomation> bgImageInfos = new Dictionary<string, BikeViewBaseInfomation>();

        /// <summary>
        /// 描いた構成図
        /// </summary>
        protected Bitmap bikeViewBmp;

        /// <summary>
        /// 配置情報（キーはChartInfoKeys）
        /// </summary>
        protected IDictionary<string, SetViewInfomation> viewBaseInfos;

        /// <summary>
        /// 表示しているユニット
        /// </summary>
        private IEnumerable<Unit> units = Enumerable.Empty<Unit>();

        /// <summary>
        /// UnitManagerにつないでいる間、表示するユニットを返す（つないでいなければnull）
        /// </summary>
        private Func<IEnumerable<Unit>> unitSource;

        /// <summary>
        /// The order matters here: Width is set before UpdateBackground because the bitmap is sized
        /// from this.Width, and viewBaseInfos is loaded before any unit info is built from it.
        /// </summary>
        public BikeControl()
        {
            this.DoubleBuffered = true;
            this.BackColor = Color.White;
            // 枠の右端は 192 + 338 = 530
            this.Width = 540;
            UnitCategoryExtension.CreateCategoryCheckList(ApplicationCommons.CurrentBikeType.BikeType);
            this.viewBaseInfos = BikeViewBaseSet.SetViewInfo();
            // Creates the first bitmap while the unit list is still empty, so OnPaint has
            // something to draw before the first UpdateView.
            this.UpdateBackground();
            // UnitListUpdated is a static event, so its delegate keeps this control reachable and
            // the handler keeps firing until it is removed here.
            this.Disposed += (sender, e) =>
            {
                this.DisconnectFromUnitManager();
                if (this.bikeViewBmp != null) this.bikeViewBmp.Dispose();
            };
        }

        /// <summary>
        /// 表示しているユニットの画像情報（まだ描いていなければnull）
        /// </summary>
        public IEnumerable<UnitImageInformation> UnitImageInfos { get; private set; }

        /// <summary>
        /// UnitManagerの接続ユニットすべてを表示し、以後ユニット一覧の更新に追従します。
        /// </summary>
        public void ConnectToUnitManager()
        {
            // The lambda reads AllConnectingUnitList on every update, so the display follows
            // whatever the manager currently holds.
            this.ConnectToUnitManager(() => UnitManager.AllConnectingUnitList);
        }

        /// <summary>
        /// 指定のユニット（プリセットのユニットなど）を表示し、以後ユニット一覧の更新のたびに描き直します。
        /// </summary>
        public void ConnectToUnitManager(IEnumerable<Unit> units)
        {
            // The given sequence is captured once and drawn again on every update; a lazy sequence
            // is re-enumerated each time.
            this.ConnectToUnitManager(() => units);
        }

        /// <summary>
        /// Disconnecting first means repeated connects never subscribe the handler twice. The
        /// current result of the source is then drawn immediately instead of waiting for the next
        /// update.
        /// </summary>
        private void ConnectToUnitManager(Func<IEnumerable<Unit>> source)
        {
            this.DisconnectFromUnitManager();
            this.unitSource = source;
            UnitManager.UnitListUpdated += this.UnitManager_UnitListUpdated;
            this.UpdateUnitList(source());
        }

        /// <summary>
        /// ユニット一覧の更新への追従をやめます。表示は最後のまま残ります。
        /// </summary>
        public void DisconnectFromUnitManager()
        {
            // Removing a handler that is not subscribed has no effect, so this may be called when
            // not connected or more than once.
            UnitManager.UnitListUpdated -= this.UnitManager_UnitListUpdated;
            this.unitSource = null;
        }

        /// <summary>
        /// The field is read into a local so that a disconnect clearing it between the null check
        /// and the call cannot turn this into a call on null.
        /// </summary>
        private void UnitManager_UnitListUpdated(object sender, EventArgs e)
        {
            var source = this.unitSource;
            if (source != null) this.UpdateUnitList(source());
        }

        /// <summary>
        /// 指定のユニットを表示します。どのスレッドからも呼べます。
        /// </summary>
        public void UpdateUnitList(IEnumerable<Unit> units)
        {
            // 呼び出し元のスレッドで一覧を確定させる
            var list = units.ToList();
            // The list was fixed before this check, so the queued call draws the snapshot taken at
            // call time. When a call is queued, this method returns before anything is drawn.
            if (this.InvokeRequired)
            {
                this.BeginInvokeSafety(new Action(() => this.UpdateUnitList(list)));
                return;
            }
            this.units = list;
            this.UpdateView();
        }

        /// <summary>
        /// 表示しているユニットで構成図を描き直します。
        /// </summary>
        public virtual void UpdateView()
        {
            // Redraws from the last stored list; before any UpdateUnitList call that list is
            // empty, so only the group backgrounds appear.
            this.ShowUnits(this.units);
        }

        /// <summary>
        /// 背景を作り直し、ユニットの画像情報を作って構成図を描きます。
        /// </summary>
        protected void ShowUnits(IEnumerable<Unit> units)
        {
            // The background must be rebuilt first: CreateUnitImageInformations rewrites entries
            // in bgImageInfos, so starting over resets whatever the previous drawing changed.
            this.UpdateBackground();
            // ToList forces an override that might be lazy to run fully, so every group entry is
            // updated before the groups are drawn below.
            var unitImageInfos = this.CreateUnitImageInformations(units).ToList();
            this.UnitImageInfos = unitImageInfos;
            using (var g = Graphics.FromImage(this.bikeViewBmp))
            {
                // Groups are painted before units so that unit images lie on top of their group
                // frames.
                g.Clear(this.BackColor);
                foreach (var info in this.bgImageInfos.Values)
                {
                    this.DrawChartGroup(g, info);
                }
                foreach (var info in unitImageInfos)
                {
                    this.DrawUnitImage(g, info);
                }
            }
            // Invalidate leads to OnPaint, which copies the finished bitmap onto the control.
            this.Invalidate();
        }

        /// <summary>
        /// 背景の更新
        /// </summary>
        protected virtual void UpdateBackground()
        {
            // Passes the units currently shown; the base overload below never reads its argument.
            this.UpdateBackground(this.units);
        }

        /// <summary>
        /// 背景情報の更新（車種のチャートのグループごとの枠）
        /// </summary>
        protected virtual void UpdateBackground(IEnumerable<Unit> units)
        {
            // The cleared dictionary is handed to BikeViewCahrtImageInfomation, and its return
            // value becomes the control height and therefore the bitmap height.
            this.bgImageInfos.Clear();
            this.Height = BikeViewBaseSet.BikeViewCahrtImageInfomation(this.bgImageInfos);
            // Each call allocates a new bitmap, so the previous one is disposed before it is
            // replaced.
            if (this.bikeViewBmp != null) this.bikeViewBmp.Dispose();
            // グループの無い車種でも空の図を描けるように、高さは1以上とする
            this.bikeViewBmp = new Bitmap(this.Width, Math.Max(this.Height, 1));
        }

        /// <summary>
        /// ユニットごとの画像情報を作り、そのグループの背景を結線状態に合わせます。
        /// </summary>
        public virtual IEnumerable<UnitImageInformation> CreateUnitImageInformations(IEnumerable<Unit> units)
        {
            // One StSwDisplayCount is shared by all units in a single call, so every GetImageInfo
            // call sees the same progress object.
            var unitImageInfos = new List<UnitImageInformation>();
            var progress = new StSwDisplayCount();
            var category = ApplicationCommons.CurrentBikeType.BikeType.GetSupportedCategory();
            foreach (var u in units)
            {
                var info = BikeViewBaseSet.GetImageInfo(u, progress, category, this.viewBaseInfos);
                // A unit for which no image info is returned is neither drawn nor allowed to
                // change any group background.
                if (info == null) continue;
                unitImageInfos.Add(info);
                // A unit whose group has no background entry is still drawn but changes no frame.
                // When several units share a group, each later unit starts from the entry left by
                // the one before it.
                if (this.bgImageInfos.ContainsKey(info.ChartGroupDispName))
                {
                    var baseInfomation = new BikeViewBaseInfomation(this.bgImageInfos[info.ChartGroupDispName]);
                    // Whatever ReSetBaseInfomation returns replaces the group's entry, and
                    // DrawChartGroup reads it later.
                    this.bgImageInfos[info.ChartGroupDispName] = BikeViewBaseSet.ReSetBaseInfomation(baseInfomation, info, this.IsCompatibility(units, u, info));
                }
            }
            return unitImageInfos;
        }

        /// <summary>
        /// ユニットのグループを不正な組み合わせとして（分けない一つの枠で）示すかどうか
        /// </summary>
        protected virtual bool IsCompatibility(IEnumerable<Unit> units, Unit u, UnitImageInformation unitImageInfo)
        {
            // The base control reports false for every unit; only the subclasses ever pass true.
            return false;
        }

        /// <summary>
        /// グループのラベル（接続中は色付き）、名前とコメント、ユニット枠とそのタイトルを描きます。
        /// 結線しているユニット枠は太線で示します。
        /// </summary>
        private void DrawChartGroup(Graphics g, BikeViewBaseInfomation info)
        {
            // Any status other than NotConnecting gets the blue fill. A group without GroupFrame
            // gets no fill, but its text and unit frames are still drawn.
            var connecting = info.ConnectStatus != ChartUnitStat.NotConnecting;
            if (info.GroupFrame != null)
            {
                using (var brush = new SolidBrush(connecting ? Color.LightSteelBlue : Color.Gainsboro))
                {
                    g.FillPolygon(brush, info.GroupFrame);
                }
            }
            g.DrawString(info.GroupName, this.Font, Brushes.Black, info.StringPoint);
            // The comment goes one font height below the group name, at the same X position.
            g.DrawString(info.GroupComment, this.Font, Brushes.Black, info.StringPoint.X, info.StringPoint.Y + this.Font.Height);

            // Connecting and ConnectingBoth highlight both unit frames, ConnectLeft highlights
            // only frame 1, and ConnectingRight highlights only frame 2; any other status leaves
            // both thin and gray.
            var leftConnected = info.ConnectStatus.In(ChartUnitStat.Connecting, ChartUnitStat.ConnectLeft, ChartUnitStat.ConnectingBoth);
            var rightConnected = info.ConnectStatus.In(ChartUnitStat.Connecting, ChartUnitStat.ConnectingRight, ChartUnitStat.ConnectingBoth);
            this.DrawUnitFrame(g, info.UnitFrame1, info.UnitTitle1, leftConnected);
            this.DrawUnitFrame(g, info.UnitFrame2, info.UnitTitle2, rightConnected);
        }

        private void DrawUnitFrame(Graphics g, Rectangle frame, string title, bool connected)
        {
            // An empty rectangle skips both the frame and its title.
            if (frame.IsEmpty) return;
            using (var pen = new Pen(connected ? Color.SteelBlue : Color.Gray, connected ? 2 : 1))
            {
                g.DrawRectangle(pen, frame);
            }
            g.DrawString(title, this.Font, Brushes.Black, frame.Location);
        }

        /// <summary>
        /// ユニットの画像（リソースに無ければ枠）を配置位置に描き、型番を添えて状態の色で囲みます。
        /// </summary>
        private void DrawUnitImage(Graphics g, UnitImageInformation info)
        {
            var rect = new Rectangle(info.SetViewInfo.Location, UnitImageSize);
            // The resource is looked up by ImageNamePrefix. A missing entry, or one that is not an
            // Image, gives null, and the unit is then drawn as a rectangle filled with its status
            // color. The rectangle is 157×36 at SetViewInfo.Location.
            var image = Properties.Resources.ResourceManager.GetObject(info.ImageNamePrefix) as Image;
            var statusColor = GetStatusColor(info.Unit.Status);
            if (image != null)
            {
                g.DrawImage(image, rect);
            }
            else
            {
                using (var brush = new SolidBrush(statusColor))
                {
                    g.FillRectangle(brush, rect);
                }
            }
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                g.DrawString(info.Unit.UnitSpec.ModelNo, this.Font, Brushes.Black, rect, format);
            }
            // A unit flagged IsUnitOverStatusCategoryMix gets a red border whatever its status;
            // any other unit is outlined in its status color.
            using (var pen = new Pen(info.IsUnitOverStatusCategoryMix ? Color.Red : statusColor, 2))
            {
                g.DrawRectangle(pen, rect);
            }
        }

        /// <summary>
        /// ユニットの状態の色
        /// </summary>
        private static Color GetStatusColor(UnitStatus status)
        {
            // Statuses not listed here fall through to green. For example, RESET_REQUIRE, which
            // the subclasses test, is not listed and so is drawn PaleGreen.
            switch (status)
            {
                case UnitStatus.Error:
                case UnitStatus.NotDetected:
                case UnitStatus.MaybeBroken:
                case UnitStatus.BootError:
                case UnitStatus.NoCompatibility:
                case UnitStatus.NoCompatibilityDi2SEISsystem:
                    return Color.Salmon;
                case UnitStatus.UnitOver:
                case UnitStatus.UnitOverForAssist:
                case UnitStatus.UnitOverNoWrite:
                case UnitStatus.UnknownNoWrite:
                case UnitStatus.UnknownSeries:
                case UnitStatus.UnsupportedVersion:
                    return Color.Orange;
                case UnitStatus.Processing:
                case UnitStatus.PresetRun:
                case UnitStatus.Select:
                    return Color.Gold;
                case UnitStatus.Unknown:
                case UnitStatus.Init:
                case UnitStatus.NotConnecting:
                case UnitStatus.Skip:
                    return Color.LightGray;
                default:
                    return Color.PaleGreen;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Redraws once the control is loaded, using whatever units were stored before loading.
            this.UpdateView();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The bitmap is copied unscaled at the origin, so its size (control width × background
            // height) sets what is visible.
            if (this.bikeViewBmp != null) e.Graphics.DrawImage(this.bikeViewBmp, 0, 0);
        }
    }

    /// <summary>
    /// MTB version: only IsCompatibility differs from the base control.
    /// </summary>
    public class MTBBikeControl : BikeControl
    {
        public MTBBikeControl()
        {
        }
        /// <summary>
        /// Returns true in two cases: the status is Unknown, MaybeBroken, Error or RESET_REQUIRE
        /// and the group display name contains the MASTER name, or the category is BTR2 or DU
        /// whatever the status. The units and u arguments are not read.
        /// </summary>
        protected override bool IsCompatibility(IEnumerable<Unit> units, Unit u, UnitImageInformation unitImageInfo)
        {
            bool isCompatibility = false;

            if (unitImageInfo.Unit.Status.In(UnitStatus.Unknown, UnitStatus.MaybeBroken, UnitStatus.Error, UnitStatus.RESET_REQUIRE) &&
                    unitImageInfo.ChartGroupDispName.Contains(ChartGroupName.MASTER.ToString()))
            {
                isCompatibility = true;
            }

            //Type2エラー回線時、ユニットがBITやDUだった場合は対応表示させる
            if (unitImageInfo.Unit.UnitSpec.Category.In(UnitCategory.BTR2, UnitCategory.DU))
            {
                isCompatibility = true;
            }

            return isCompatibility;
        }
    }

    public class RoadBikeControl : BikeControl
    {
        public RoadBikeControl()
        {
        }

        /// <summary>
        /// Road version. The first test uses u and its units with the same serial number, and the
        /// second uses unitImageInfo.Unit; either one can set the result to true.
        /// </summary>
        protected override bool IsCompatibility(IEnumerable<Unit> units, Unit u, UnitImageInformation unitImageInfo)
        {
            bool isCompatibility = false;

            if (u.UnitSpec.Category.In(UnitCategory.BMR, UnitCategory.Di2Adapter, UnitCategory.PowerMeter))
            {
                // If SerialNo is null, this matches every unit whose serial is also null, because
                // lifted nullable equality treats two nulls as equal.
                var sameDispUnits = units.Where(r => r.SerialNo == u.SerialNo);
                if (sameDispUnits.Any())
                {
                    // The matching units (including u itself, when it is in units) are checked for
                    // compatibility errors under the Road rules; any hit marks the group.
                    var sameDispCompUnits = UnitUtil.PickupCompatibilityErrorUnits(BikeType.Road, sameDispUnits);
                    if (sameDispCompUnits.Any()) isCompatibility = true;
                }
            }

            // Because && binds tighter than ||, this reads as (error-like status AND (MASTER group
            // OR BMR/Di2Adapter)) OR category in BTR2/DU/PowerMeter. For example, a DU in any
            // status gives true.
            if  (unitImageInfo.Unit.Status.In(UnitStatus.Unknown, UnitStatus.MaybeBroken, UnitStatus.Error, UnitStatus.RESET_REQUIRE) &&                
                 (unitImageInfo.ChartGroupDispName.Contains(ChartGroupName.MASTER.ToString()) ||
                  unitImageInfo.Unit.UnitSpec.Category.In(UnitCategory.BMR, UnitCategory.Di2Adapter)) ||
                 unitImageInfo.Unit.UnitSpec.Category.In(UnitCategory.BTR2, UnitCategory.DU, UnitCategory.PowerMeter)) // Type2エラー回線時、ユニットがBIT,DU,EV_EQUIPPED_CRANKの場合は対応表示させる
            {            
                isCompatibility = true;
            }

            return isCompatibility;
        }
    }

    /// <summary>
    /// Positions used to place a unit. Point is a struct, so the copy constructor gives values that
    /// do not change when the source changes.
    /// </summary>
    public class SetViewInfomation
    {
        // Unitのロケーション
        public System.Drawing.Point Location = System.Drawing.Point.Empty;
        // Defaultのパネルのロケーション
        public System.Drawing.Point DefaultPanelLocation = System.Drawing.Point.Empty;
        // LineStartのロケーション
        public System.Drawing.Point LineStartPoint = System.Drawing.Point.Empty;

        public SetViewInfomation() { }

        public SetViewInfomation(SetViewInfomation src)
        {
            Location = src.Location;
            DefaultPanelLocation = src.DefaultPanelLocation;
            LineStartPoint = src.LineStartPoint;
        }
    }

    /// <summary>
    /// Drawing data for one unit. The copy constructor reuses the same Unit and SetViewInfo objects
    /// rather than creating new ones.
    /// </summary>
    public class UnitImageInformation
    {
        public Unit Unit;
        public string ImageNamePrefix = string.Empty;
        public string ChartGroupDispName = string.Empty;
        public bool IsUnitOverStatusCategoryMix = false;
        public SetViewInfomation SetViewInfo = null;

        public UnitImageInformation() { }

        public UnitImageInformation(UnitImageInformation src)
        {
            this.Unit = src.Unit;
            this.ImageNamePrefix = src.ImageNamePrefix;
            this.ChartGroupDispName = src.ChartGroupDispName;
            this.IsUnitOverStatusCategoryMix = src.IsUnitOverStatusCategoryMix;
            this.SetViewInfo = src.SetViewInfo;
        }
    }
}
