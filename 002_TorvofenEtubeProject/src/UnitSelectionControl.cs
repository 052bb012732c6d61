/*
 * Shows one unit picture whose image reflects the combined state of several selection entries.
 * Clicking it toggles selection on the entries that allow editing. A SelectionChanged from any
 * entry redraws the image, moved onto the UI thread when needed. The entry statuses are merged by
 * a fixed priority table into one status, which picks one of the resource bitmaps. Blinking states
 * have two frames, chosen by the index passed to AdvancesAheadFrame. The isEventHandling flag
 * stops the control reacting to changes it makes itself, and Dispose removes the handlers it
 * added.
 */
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Torvofen.EtubeProject {
    /// <summary>
    /// ユニットを選択するためのコントロールです。
    /// </summary>
    /// <typeparam name="T"></typeparam>
    class UnitSelectionControl<T> : PictureBox {
        /// <summary>
        /// 画像情報
        /// </summary>
        public UnitImageInformation ImageInfo { get => imageInfo; private set => imageInfo = value; }
        UnitImageInformation imageInfo;
        /// <summary>
        /// 選択情報
        /// </summary>
        public IEnumerable<SelectionData<T>> SelectionInfos { get => selectionInfos; private set => selectionInfos = value; }
        IEnumerable<SelectionData<T>> selectionInfos;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="imageInfo">画像情報</param>
        /// <param name="selectionInfos">選択情報</param>
        public UnitSelectionControl(UnitImageInformation imageInfo, IEnumerable<SelectionData<T>> selectionInfos) :base() {
            // ユニット画像情報を更新
            this.ImageInfo = imageInfo;
            // 選択情報を更新
            this.SelectionInfos = selectionInfos;

            // 選択状態変化時に動作するイベントを追加します。
            foreach (var info in this.SelectionInfos) {
                // Each entry keeps a reference to this control through the handler until Dispose
                // removes it.
                info.SelectionChanged += this.SelectionInfo_SelectionChanged;
            }

            // 画像ファイルを読み込み
            this.InitializeImageSet();
        }
        /// <summary>
        /// These bitmaps are loaded once in InitializeImageSet. In each two-element array, index 0
        /// holds the ON frame and index 1 the OFF frame.
        /// </summary>
        private Bitmap normalImage = null;           // 処理正常
        private Bitmap notSelectingImage = null;     // 未選択
        private Bitmap[] selectingImages = new Bitmap[2];    // 選択中
        private Bitmap connectingImage = null;       // 接続
        private Bitmap[] processingImages = new Bitmap[2];   // 処理異常
        private Bitmap[] errorImages = new Bitmap[2];        // エラー

        #region choose a file name
        private string ImageNamePrefix {
            get {
                return this.ImageInfo.ImageNamePrefix;
            }
        }
        #endregion

        #region 外部処理（イベント等）
        protected override void OnClick(System.EventArgs e) {
            base.OnClick(e);
            // Clicks that arrive while the control is setting entries itself are ignored.
            if (this.isEventHandling) return;

            // ユニットの選択状態を次に遷移させる
            var text = !this.SelectionInfos.Any(s => s.Selected);
            // If no entry is selected, only the first editable entry is selected and the loop
            // stops. Otherwise every editable entry is deselected. For example, [locked, B, C]
            // with nothing selected ends with only B selected; a second click clears B and C.
            foreach (var unit in this.SelectionInfos) {
                if (!unit.AllowEdit) {
                    continue;
                }

                // The flag is set around the assignment, so SelectionChanged events raised while
                // it runs are ignored in SelectionInfo_SelectionChanged. Without it, each entry
                // would trigger its own redraw.
                this.isEventHandling = true;
                try {
                    unit.Selected = text;

                    // どれか一つでも選択されていれば、これ以上の選択要素は選択しない
                    if (text)
                        break;
                }
                finally {
                    this.isEventHandling = false;
                }
            }
            // The image is redrawn once, after all the entries have changed.
            this.UpdateImage();
        }
        #endregion

        #region 内部処理
        private void SelectionInfo_SelectionChanged(object sender, SelectionEventArgs<T> e) {
            if (this.isEventHandling) return;

            // Entries can raise their event off the UI thread. The redraw is then posted through
            // BeginInvokeSafety rather than touching the control from that thread.
            if (this.InvokeRequired) {
                System.Action p = this.UpdateImage;
                this.BeginInvokeSafety(p);
            }
            else {
                this.UpdateImage();
            }
        }
        #endregion

        /// <summary>
        /// 選択情報のイベントを外します。選択情報はコントロールより長く残るためです。
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Handlers are removed only on an explicit dispose, not in the finalizer path.
            if (disposing) {
                foreach (var info in this.SelectionInfos) {
                    info.SelectionChanged -= this.SelectionInfo_SelectionChanged;
                }
            }
            base.Dispose(disposing);
        }

        #region Event Handling Prohibitation
        private bool isEventHandling = false;
        #endregion

        #region 画像切替・更新
        /// <summary>
        /// ユニットの画像切り替えを行います。
        /// </summary>
        public void UpdateImage() {
            // UpdateImage always shows frame 0, so blinking states start on their ON frame.
            var statuses = this.SelectionInfos.Select(sd => sd.SelectionStatus);
            var mergedStatus = MergeStatuses(statuses);     // 各ステータス選択肢から優先度の高いステータスを取得する
            var mergedStatusImage = this.PickupStatusImage(mergedStatus, 0);
            if (mergedStatusImage != null) {
                this.Image = mergedStatusImage;
                // 領域の透過設定(白色領域は透過)
                var backColor = mergedStatusImage.GetPixel(0, 0);
                this.Region = EtubeCommon.CreateRegionFromBitmap(mergedStatusImage, backColor);
            }
            // A status with no image hides the control instead of leaving the previous picture on
            // screen.
            this.Visible = (mergedStatusImage != null ? true : false);
        }

        /// <summary>
        /// cycle点灯パターンの更新を行う
        /// </summary>
        /// <param name="index">cycle目のON/OFF</param>
        public void AdvancesAheadFrame(int index) {
            // The index must be 0 or 1 for blinking states and is ignored for steady ones. An
            // index outside that range throws, and the error is logged below.
            try {
                var statuses = this.SelectionInfos.Select(sd => sd.SelectionStatus);
                var mergedStatus = MergeStatuses(statuses);
                var mergedStatusImage = this.PickupStatusImage(mergedStatus, index);
                if (mergedStatusImage != null) {
                    // MakeTransparent changes the shared bitmap field itself, so white stays
                    // transparent wherever that bitmap is shown again. Unlike UpdateImage, Region
                    // and Visible are not changed here.
                    this.Image = mergedStatusImage;
                    ((Bitmap)this.Image).MakeTransparent(Color.White);
                }
                this.Invalidate();
            }
            catch (System.Exception ex) {
                // The exception is logged and the control name is written to the console. The
                // frame is then skipped instead of the error reaching the animation caller.
                Log.ExceptionLog(ex);
                System.Console.WriteLine("エラー発生：" + Name);
            }
        }

        #region image functions
        /// <summary>
        /// 画像ファイル読み込みと設定
        /// </summary>
        private void InitializeImageSet() {
            var manager = Properties.Resources.ResourceManager;

            // 処理正常
            this.normalImage = (Bitmap)manager.GetObject("Unit_A_処理正常_緑点灯");
            // 未選択
            this.notSelectingImage = (Bitmap)manager.GetObject("Unit_A_通常");
            // 選択中
            this.selectingImages[0] = (Bitmap)manager.GetObject("Unit_A_選択状態_緑枠点滅ON");
            this.selectingImages[1] = (Bitmap)manager.GetObject("Unit_A_選択状態_緑枠点滅OFF");
            // 接続
            this.connectingImage = (Bitmap)manager.GetObject("Unit_A_接続状態_緑枠点灯");
            // 処理異常
            this.processingImages[0] = (Bitmap)manager.GetObject("Unit_A_処理異常_緑点滅ON");
            this.processingImages[1] = (Bitmap)manager.GetObject("Unit_A_処理異常_緑点滅OFF");
            // エラー
            this.errorImages[0] = (Bitmap)manager.GetObject("Unit_A_処理異常_赤点滅ON");
            this.errorImages[1] = (Bitmap)manager.GetObject("Unit_A_処理異常_赤点滅OFF");
        }
        #endregion

        #region 画像設定補助用
        /// <summary>
        /// ユニット状態の比較用
        /// </summary>
        /// <param name="statuses"></param>
        /// <returns></returns>
        private static UnitStatus MergeStatuses(IEnumerable<UnitStatus> statuses) {
            // A status's position in this array is its priority, and a later position wins the
            // merge.
            var ranks = new UnitStatus[] {
                UnitStatus.Unknown,         // 未接続、ユニット構成情報定義前
                UnitStatus.connected_static_not_defined,       // 接続状態、ユニット構成情報定義前
                UnitStatus.MissingUnit,     // 選ばれていないカテゴリー
                UnitStatus.Normal,      // 未選択状態
                UnitStatus.Connecting,  // 接続状態
                UnitStatus.Processing, // 処理中、ユーザー操作可能
                UnitStatus.Select,         // 選択中
                UnitStatus.SelectedButUnknown, // 選ばれたが、まだ認識していないカテゴリー
                UnitStatus.processing_err,    // 処理中、ユーザー操作不可
                UnitStatus.TargetFirmwareCategory, // ファームウェア修復の対象カテゴリー
                UnitStatus.cross_normal,      // 選択肢×点灯、ユーザー操作可能
                UnitStatus.cross_err,         // 選択肢×点灯、ユーザー操作不可
                UnitStatus.Error,               // 接続状態、ユニット読み込みエラー
                UnitStatus.TargetCategory,      // 異常の可能性があるカテゴリー
                UnitStatus.connected_static_err_not_defined,   // 接続状態、ユニット構成情報定義前、ユニット読み込みエラー
            };
            // The lookup from status to rank is rebuilt on every call. It has one entry per listed
            // status.
            var s2rank = new Dictionary<UnitStatus, int>();
            for (var i = 0; i < ranks.Length; i++) {
                s2rank[ranks[i]] = i;
            }
            // The seed is Unknown, rank 0. An empty sequence therefore merges to Unknown, which
            // has no image, so the control is hidden. For [Normal, Error] the ranks are 3 and 12,
            // so the result is Error. On equal ranks the earlier status is kept.
            var merged = statuses.Aggregate(UnitStatus.Unknown,
                (acc, status) => {
                    var a = s2rank[acc];
                    // A status missing from ranks makes the dictionary indexer throw
                    // KeyNotFoundException.
                    var b = s2rank[status];
                    if (a < b) return status;
                    return acc;
                });
            return merged;
        }

        #region ユニットの状態から画像情報取得
        /// <summary>
        /// ユニットの状態から画像情報取得
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        private Bitmap PickupStatusImage(UnitStatus status, int index) {
            // Steady states return the same bitmap for every index. Only the two-frame arrays use
            // the index.
            switch (status) {
                case UnitStatus.Normal:
                case UnitStatus.MissingUnit:
                    // A missing unit is drawn the same as an unselected one.
                    return this.notSelectingImage;
                case UnitStatus.Select:
                case UnitStatus.SelectedButUnknown:
                    // Selected and selected-but-unknown both blink the green frame.
                    return this.selectingImages[index];
                case UnitStatus.Connecting:
                    return this.connectingImage;
                case UnitStatus.processing_err:
                case UnitStatus.TargetFirmwareCategory:
                    return this.processingImages[index];
                // Normal processing and both cross states show the steady green image; they are
                // not animated.
                case UnitStatus.Processing:
                case UnitStatus.cross_normal:
                case UnitStatus.cross_err:
                    return this.normalImage;
                // All three error statuses blink the red frames.
                case UnitStatus.Error:
                case UnitStatus.TargetCategory:
                case UnitStatus.connected_static_err_not_defined:
                    return this.errorImages[index];
                // Statuses such as not_connected_not_defined have no image here, so the caller
                // hides the control.
                default:
                    return null;
            }
        }
        #endregion
        #endregion
        #endregion
    }
}
