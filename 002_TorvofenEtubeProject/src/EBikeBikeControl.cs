namespace Torvofen.EtubeProject {
    using Commons;
    using Properties;
    using Torvofen.EtubeDataLinks;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    /// <summary>
    /// Eバイクシェイプ
    /// </summary>
    public class EBikeBikeControl : BikeControl {
        /// <summary>
        /// リソースファイルの数値情報を持っているクラスです
        /// </summary>
        private IDictionary<string, SetViewInfomation> viewInfos;

        public EBikeBikeControl() : base() {
            // カテゴリーチェックリストを生成
            UnitCategoryExtension.CreateCategoryCheckList(BikeType.CityTrekking);

            // 配置情報の取得
            this.viewInfos = BikeViewBaseSet.SetViewInfo();
            // 背景情報の更新
            this.UpdateBackground(Enumerable.Empty<Unit>());
        }

        /// <summary>
        /// 背景情報の更新
        /// </summary>
        /// <param name="units"></param>
        protected override void UpdateBackground(IEnumerable<Unit> units) {
            // 背景情報更新
            this.bgImageInfos.Clear();
            // The Di2 adapter flag changes the chart layout and therefore the height, so it must
            // be set before this call.
            this.Height = BikeViewBaseSet.BikeViewCahrtImageInfomation(this.bgImageInfos, isDi2Adapter);

            if (this.bikeViewBmp != null) this.bikeViewBmp.Dispose();
            this.bikeViewBmp = new Bitmap(this.Width, this.Height);         // 背景設定
        }

        #region フィールド
        /// <summary>
        /// Di2アダプションフラグ
        /// </summary>
        bool isDi2Adapter = false;
        #endregion

        /// <summary>
        /// View情報設定（チャートのチャンネル情報設定）
        /// </summary>
        public override IEnumerable<UnitImageInformation> CreateUnitImageInformations(IEnumerable<Unit> units) {
            var unitImageInfos = new List<UnitImageInformation>();
            var progress = new StSwDisplayCount();
            var category = ApplicationCommons.CurrentBikeType.BikeType.GetSupportedCategory();

            // The adapter flag must be fixed before the view info and the background are rebuilt,
            // because both depend on it.
            if (units.Any(r => r.UnitSpec.Category.In(new[] {
                    UnitCategory.Di2Adapter
                }))) {
                this.isDi2Adapter = true;
            }
            else {
                this.isDi2Adapter = false;
            }
            // The view table is reloaded on every call so that a change in adapter presence
            // changes the layout; it is not cached from the constructor.
            viewInfos.Clear();
            viewInfos = BikeViewBaseSet.SetViewInfo(isDi2Adapter);
            this.UpdateBackground(Enumerable.Empty<Unit>());

            IEnumerable<Unit> targets;
            // If a Di2 adapter or mode unit is not connected, sensors and displays are dropped
            // from the chart.
            if (units.Where(r => r.UnitSpec.Category.In(new[] {
                    UnitCategory.Di2Adapter, UnitCategory.DU
                })).Where(r => r.Status == UnitStatus.not_connected).Any()) {
                targets = units.Where(r => !(r.UnitSpec.Category == UnitCategory.sensor))
                    .Where(r => !(r.UnitSpec.Category == UnitCategory.SC));
            }
            else {
                targets = units;
            }
            // インスタンスメソッド化
            Action<IEnumerable<Unit>> addUnitsToInfos =
                (us) => {
                    // 読み込まれているユニットの数だけ回す
                    foreach (var u in us) {

                        // ユニット情報取得
                        var tmp = BikeViewBaseSet.GetImageInfo(u, progress, category, this.viewInfos, this.isDi2Adapter);
                        if (tmp == null) continue;
                        // 画像情報保持
                        unitImageInfos.Add(tmp);
                        // 背景情報更新
                        if (this.bgImageInfos.ContainsKey(tmp.ChartGroupDispName)
                            || tmp.ChartGroupDispName == $"{HomeName.EBIKESYSTEM}") {
                            // 電源の場合Batteryに統合するものとする
                            var idx = tmp.ChartGroupDispName == $"{HomeName.EBIKESYSTEM}" ? $"{HomeName.BATTERY}" : tmp.ChartGroupDispName;
                            // 背景情報更新
                            var baseInfomation = new BikeViewBaseInfomation(this.bgImageInfos[idx]);
                            // 座標のずれのみ再設定をおこなう
                            this.bgImageInfos[idx] = BikeViewBaseSet.ReSetBaseInfomation(baseInfomation, tmp, false);
                        }
                    }
                };

            // リアディレーラーが一番上に表示されるておきたい
            // シフトスイッチ、転倒スイッチ、スタートスイッチは一緒はチャンネルにしたい
            // その他のユニットは並びが保証されていないため
            // ユニットをカテゴリーで分ける

            // Shift, SOS, Start
            var shiftions
                = targets.Where(u => u.UnitSpec.Category.In(UnitCategory.ST, UnitCategory.SW));
            var leftShifts = shiftions.Where(u => u.UnitSpec.ModelNo.Contains("L"));

            // This checks and pulls from all units, not from the filtered targets, so assist
            // switches still appear even when filtering applies.
            if (units.Any(u => u.UnitSpec.ModelNo.Contains("SW-E6000 for Assist"))) {
                leftShifts = leftShifts.Concat(units.Where(u => u.UnitSpec.ModelNo.Contains("SW-E6000 for Assist")));
            }
            // その他
            var nexts = shiftions.Except(leftShifts);
            // その他のユニット
            var others = targets.Except(shiftions);

            // Call order fixes the chart order: left shifts, then other shifts, then the rest.
            addUnitsToInfos(leftShifts);
            addUnitsToInfos(nexts);
            addUnitsToInfos(others);

            return unitImageInfos;
        }
    }
}
