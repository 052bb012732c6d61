/*
 * Builds the single-model bike view by keeping a fixed 555×365 drawing bitmap and turning
 * connected units into unit image information plus background entries. CreateUnitImageInformations
 * clears the shared bgImageInfos dictionary and skips PC interface and EWW units. For each
 * remaining unit it derives a charging flag and a chart key, fills in the background for the
 * unit's chart group, and records a UnitImageInformation. The loop stops after the first unit that
 * gets that far, so the result holds at most one entry. Units are only emitted when viewBaseInfos
 * contains a "Battery" entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Commons;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject
{
    /// <summary>
    /// E-Tube Project (Single-model)画面コントロールクラス。
    /// </summary>
    
    public class SingleBikeControl : BikeControl
    {

        /// <summary>
        /// インスタンスを初期化します
        /// </summary>
        public SingleBikeControl()
        {
        }

        /// <summary>
        /// 背景の更新
        /// </summary>
        protected override void UpdateBackground()
        {
            // Disposes the previous bitmap before replacing it, so repeated background updates
            // release the old GDI handle instead of leaking it.
            if (null != bikeViewBmp)
            {
                bikeViewBmp.Dispose();
                bikeViewBmp = null;
            }
            // BikeView(955, 565)のうち、表示部分はX0, Y0を起点に(555, 365)になっているので、ここでは555, 365をセットしておく
            // 実際外部参照してるところ(EtubeProject.Designer)でBikeView.Left、BikeView.Topで座標をずらしている
            bikeViewBmp = new Bitmap(555, 365);
        }

        /// <summary>
        /// ユニット情報からユニット画像情報を作成します。
        /// </summary>
        /// <param name="units">ユニット情報</param>
        /// <returns>ユニット画像情報</returns>
        public override IEnumerable<UnitImageInformation> CreateUnitImageInformations(IEnumerable<Unit> units)
        {
            List<UnitImageInformation> uimgInfoList = new List<UnitImageInformation>();

            StSwDisplayCount ststdispctrl = new StSwDisplayCount();
            // カテゴリーユニットステータスエラーの場合、全めいんぐるーぷにエラー表示する
            List<UnitCategory> chargeablecategory = BikeTypeExtension.GetSupportedCategory(ApplicationCommons.CurrentBikeType.BikeType);
            bool IsAllCategoryMixStatus = false;
            // Clearing first means the background entries describe only the units passed to this
            // call.
            bgImageInfos.Clear();

                // ユニットが一つもつながっていない場合
                if (!units.Any())
                {
                    // 背景画像（灰色）情報を更新
                    BikeViewBaseSet.GetSingleBackgroundImage(bgImageInfos, ChartGroupName.NOSTRING, BikeType.Unknown);

            }
            // When units is empty the loop never runs, so the result is an empty list and
            // bgImageInfos holds only the no-group background added above.
            foreach (Unit u in units)
            {
                if (u.UnitSpec.Category.In(UnitCategory.PCInterface, UnitCategory.EWW))
                {
                    continue;
                }

                //認識不能いずれか
                if (u.Status == UnitStatus.Error
                    && units.Count() != units.Count(r => r.UnitSpec.UnitNo == u.UnitSpec.UnitNo))
                {
                    // The flag is set for an Error unit when any other unit has a different unit
                    // number; for example, with unit numbers A, A and B, an Error unit A matches 2
                    // of 3, so the flag becomes true. Once set, it stays true for later units in
                    // the loop.
                    IsAllCategoryMixStatus = true;
                }

                bool? IsBgCharging = null;
                ChartImageKey key;
                // 充電可能か否問わず画像を表示したい場合は、ここで条件を分岐する必要あり
                if ((u.Status != UnitStatus.Connecting || u.UnitSpec.Category == UnitCategory.Unknown)
                                         && (u.Status != UnitStatus.Error
                                         || IsAllCategoryMixStatus || u.UnitSpec.Category == UnitCategory.Unknown)
                                         && !(u.Name.Contains(UnknownUnit.Spec.ModelNo) && u.Status != UnitStatus.NotDetected))
                {
                    // Worked case: a Connecting unit of a known category fails the first clause
                    // and falls to the else branch, where it gets null. An Error unit with a known
                    // category and no mix also reaches the else branch and gets true.
                    IsBgCharging = false;
                }
                else
                {
                    if (u.Status.In(UnitStatus.Connecting, UnitStatus.NotDetected) || IsAllCategoryMixStatus)
                        IsBgCharging = null;
                    else
                        IsBgCharging = true;
                }

                // The charging flag (false, true or null) selects which image and chart-group key
                // the lookup returns for this unit spec.
                key = BikeViewBaseSet.GetViewInfomationKeySingle(u.UnitSpec, IsBgCharging);

                // A unit with no image key has nothing to draw and is skipped.
                if (key.imageKey == string.Empty)
                {
                    continue;
                }

                // Every emitted unit takes its view settings from the "Battery" base entry, so
                // without that entry no unit can be emitted.
                if (!viewBaseInfos.ContainsKey("Battery"))
                                        continue;

                // In the mixed-status case the background goes under the no-group key, which
                // matches the key chosen for dispChartName below.
                if (IsAllCategoryMixStatus)
                {
                    BikeViewBaseSet.GetSingleBackgroundImage(bgImageInfos, ChartGroupName.NOSTRING, BikeType.Unknown);
                }
                else
                {
                    // 背景画像情報を更新
                    BikeType bikeType = BikeType.Unknown;
                    // For any group other than master or junction, bikeType stays Unknown.
                    switch (key.nameKey)
                    {
                        case ChartGroupName.MASTER:
                        case ChartGroupName.JUNCTION:
                            // Master and junction units take the background of their default bike
                            // type. A junction whose type is unknown or UrbanCity is drawn as
                            // EMTB.
                            bikeType = WizardView.SingleUnitWizard.GetUnitDefalutBikeType(u);
                            if (bikeType.In(BikeType.Unknown, BikeType.UrbanCity))
                            {
                                // Only a BTR2-category unit is switched to EMTB here; any other
                                // unit keeps Unknown or UrbanCity.
                                if (UnitCategory.BTR2 == u.UnitSpec.Category) bikeType = BikeType.EMTB;
                            }
                            break;
                    }

                    BikeViewBaseSet.GetSingleBackgroundImage(bgImageInfos, key.nameKey, bikeType);
                }

                UnitImageInformation imgInfo = new UnitImageInformation()
                {
                    Unit = u,
                    ImageNamePrefix = key.imageKey,
                    SetViewInfo = new SetViewInfomation(viewBaseInfos["Battery"]),
                    ChartGroupDispName = key.nameKey.ToString(),
                    IsUnitOverStatusCategoryMix = IsAllCategoryMixStatus
                };

                // ユニット画像情報リストの先頭に新規ユニットを追加
                uimgInfoList.Add(imgInfo);

                // ユニット画像情報をキーにマッピング
                string dispChartName = ChartGroupName.NOSTRING.ToString();
                // This uses the same key the background was stored under: the no-group key in the
                // mixed case, and otherwise the unit's chart group name.
                if (!IsAllCategoryMixStatus) dispChartName = imgInfo.ChartGroupDispName;
                // キーが存在し設定が異なる場合は、再設定する
                // バッテリーだけのDは機種設定
                if (bgImageInfos.ContainsKey(dispChartName)) bgImageInfos[dispChartName.ToString()].ConnectStatus = ChartUnitStat.Connecting;
                // A not-detected unit of unknown category is shown as connecting, and the group
                // name of its background entry is cleared.
                if (u.Status == UnitStatus.NotDetected && u.UnitSpec.Category == UnitCategory.Unknown)
                {
                    bgImageInfos[dispChartName.ToString()].ConnectStatus = ChartUnitStat.Connecting;
                    bgImageInfos[dispChartName.ToString()].GroupName = string.Empty;
                }
                // Leaves the loop after the first unit that produced an image entry, so at most
                // one entry is returned.
                break;
            }

            return uimgInfoList;
        }
    }
}
