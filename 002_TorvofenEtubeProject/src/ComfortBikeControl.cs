namespace Torvofen.EtubeProject {
    using Commons;
    using Properties;
    using Torvofen.EtubeDataLinks;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    /// <summary>
    /// コンフォート用シェイプ
    /// </summary>
    public class ComfortBikeControl : BikeControl {
        /// <summary>
        /// リソースファイルの数値情報を持っているクラスです
        /// </summary>
        private IDictionary<string, SetViewInfomation> viewInfos;

        public ComfortBikeControl() : base() {
            // カテゴリーチェックリストを生成
            UnitCategoryExtension.CreateCategoryCheckList(BikeType.UrbanCity);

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
            // The height comes from the rebuilt background groups, so the bitmap below must be
            // created after it.
            this.Height = BikeViewBaseSet.BikeViewCahrtImageInfomation(this.bgImageInfos);

            // The old background bitmap is disposed before replacement to release its GDI handle.
            if (this.bikeViewBmp != null) this.bikeViewBmp.Dispose();
            this.bikeViewBmp = new Bitmap(this.Width, this.Height);         // 背景設定
        }

        /// <summary>
        /// View情報設定（チャートのチャンネル情報設定）
        /// </summary>
        /// <param name="units"></param>
        /// <returns></returns>
        public override IEnumerable<UnitImageInformation> CreateUnitImageInformations(IEnumerable<Unit> units) {

            var unitImageInfos = new List<UnitImageInformation>();
            var progress = new StSwDisplayCount();
            var category = ApplicationCommons.CurrentBikeType.BikeType.GetSupportedCategory();
            // インスタンスメソッド化
            Action<IEnumerable<Unit>> addUnitsToInfos =
                (us) => {
                    // 読み込まれているユニットの数だけ回す
                    foreach (var u in us) {

                        // ユニット情報取得
                        var tmp = BikeViewBaseSet.GetImageInfo(u, progress, category, this.viewInfos);
                        // Units for which GetImageInfo returns null have no chart position and are
                        // skipped entirely.
                        if (tmp == null) continue;
                        // 画像情報保持
                        unitImageInfos.Add(tmp);

                        // 色情報設定
                        bool isOffset = false;
                        // An offset is applied to an unconnected unit in the master group, or to
                        // any Di2 adapter or mode unit, when its group background is repositioned.
                        if (tmp.Unit.Status.In(new[] { UnitStatus.not_connected_not_defined, UnitStatus.not_connected, UnitStatus.connecting, UnitStatus.not_connected_err }) && tmp.ChartGroupDispName.Contains($"{HomeName.MASTER}")
                            || tmp.Unit.UnitSpec.Category.In(new[] { UnitCategory.Di2Adapter, UnitCategory.DU })) {
                            isOffset = true;
                        }
                        // 背景情報更新
                        if (this.bgImageInfos.ContainsKey(tmp.ChartGroupDispName)) {
                            // 背景情報更新
                            var baseInfomation = new BikeViewBaseInfomation(this.bgImageInfos[tmp.ChartGroupDispName]);
                            // 座標のずれのみ再設定をおこなう
                            this.bgImageInfos[tmp.ChartGroupDispName] = BikeViewBaseSet.ReSetBaseInfomation(baseInfomation, tmp, isOffset);
                        }
                    }
                };

            // リアディレーラーが一番上に表示されるておきたい
            // シフトスイッチ、転倒スイッチ、スタートスイッチは一緒はチャンネルにしたい
            // その他のユニットは並びが保証されていないため
            // ユニットをカテゴリーで分ける

            // Shift, SOS, Start
            var shiftions
                = units.Where(u => u.UnitSpec.Category.In(UnitCategory.ST, UnitCategory.SW));
            // コンフォートならリアディレーラーの最上位処理
            var leftShifts = shiftions.Where(u => u.UnitSpec.ModelNo.Contains("L"));

            // The assist switch model is added to the first group even when its name has no "L".
            // If it is also a shift unit with "L", Concat adds it twice and it is drawn twice.
            if (units.Any(u => u.UnitSpec.ModelNo.Contains("SW-E6000 for Assist"))) {
                leftShifts = leftShifts.Concat(units.Where(u => u.UnitSpec.ModelNo.Contains("SW-E6000 for Assist")));
            }

            // その他
            var nexts = shiftions.Except(leftShifts);

            // その他のユニット.
            var others = units.Except(shiftions);

            // Call order fixes the chart order: left shift switches first, then the remaining
            // shifts, then all other units, because the input order is not guaranteed.
            addUnitsToInfos(leftShifts);
            addUnitsToInfos(nexts);
            addUnitsToInfos(others);
            return unitImageInfos;
        }
    }
}
