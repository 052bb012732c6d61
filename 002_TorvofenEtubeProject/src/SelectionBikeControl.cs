using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Commons;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject
{
    /// <summary>
    /// 選択肢を選べるユニット構成図です。選択肢（SelectionManagerの項目）ごとのユニットの位置に
    /// 選択用の画像を重ね、クリックで選択し、選択肢の状態を点滅などで示します。
    /// </summary>
    /// <typeparam name="T">選択肢の項目</typeparam>
    public class SelectionBikeControl<T> : BikeControl
    {
        /// <summary>
        /// ユニット仕様が属する選択肢の項目
        /// </summary>
        private readonly Func<UnitSpec, T> itemOf;
        private SelectionManager<T> selectionManager;
        private readonly List<UnitSelectionControl<T>> selectionControls = new List<UnitSelectionControl<T>>();
        private readonly Timer blinkTimer = new Timer { Interval = 500 };
        private int frameIndex = 0;

        /// <param name="selectionManager">選択肢</param>
        /// <param name="itemOf">ユニット仕様が属する選択肢の項目（カテゴリーなら spec => spec.Category）</param>
        public SelectionBikeControl(SelectionManager<T> selectionManager, Func<UnitSpec, T> itemOf)
            : base()
        {
            this.selectionManager = selectionManager;
            this.itemOf = itemOf;
            this.blinkTimer.Tick += this.BlinkTimer_Tick;
            this.blinkTimer.Start();
            this.Disposed += (sender, e) => this.blinkTimer.Dispose();
        }

        /// <summary>
        /// 選択肢。設定すると描き直します。
        /// </summary>
        public SelectionManager<T> SelectionManager
        {
            get { return this.selectionManager; }
            set
            {
                this.selectionManager = value;
                this.UpdateView();
            }
        }

        /// <summary>
        /// 表示するユニット。nullなら選択肢ごとに、その項目に属する車種の対応ユニットを一つずつ表示します。
        /// </summary>
        public IEnumerable<Unit> SelectUnitsList { get; set; }

        /// <summary>
        /// 選択肢の状態を通常に戻し、選択肢ごとの表示に戻します。
        /// </summary>
        public void Clear()
        {
            this.SelectUnitsList = null;
            this.SelectionManager.Items.ForEach(r => r.SelectionStatus = UnitStatus.Normal);
            this.UpdateView();
        }

        /// <summary>
        /// 構成図と選択用の画像を描き直します。
        /// </summary>
        public override void UpdateView()
        {
            this.ShowUnits(this.SelectUnitsList ?? this.GetItemUnits());

            foreach (var control in this.selectionControls)
            {
                this.Controls.Remove(control);
                control.Dispose();
            }
            this.selectionControls.Clear();
            foreach (var info in this.UnitImageInfos)
            {
                var item = this.itemOf(info.Unit.UnitSpec);
                var selectionInfos = this.SelectionManager.Items.Where(s => EqualityComparer<T>.Default.Equals(s.Item, item)).ToList();
                if (!selectionInfos.Any()) continue;
                var control = new UnitSelectionControl<T>(info, selectionInfos)
                {
                    Location = info.SetViewInfo.Location,
                    Size = UnitImageSize,
                    SizeMode = PictureBoxSizeMode.StretchImage
                };
                this.selectionControls.Add(control);
                this.Controls.Add(control);
                control.UpdateImage();
            }
        }

        /// <summary>
        /// 選択肢ごとに、その項目に属する車種の対応ユニットを一つ
        /// </summary>
        private IEnumerable<Unit> GetItemUnits()
        {
            var specs = ApplicationCommons.CurrentBikeType.SupportedUnits;
            return this.SelectionManager.Items
                .Select(s => specs.FirstOrDefault(spec => EqualityComparer<T>.Default.Equals(this.itemOf(spec), s.Item)))
                .Where(spec => spec != null)
                .Distinct()
                .Select(spec => Unit.From(0, spec.ModelNo))
                .ToList();
        }

        private void BlinkTimer_Tick(object sender, EventArgs e)
        {
            this.frameIndex = 1 - this.frameIndex;
            foreach (var control in this.selectionControls)
            {
                control.AdvancesAheadFrame(this.frameIndex);
            }
        }
    }
}
