using System;
using System.Collections.Generic;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject
{
    /// <summary>
    /// 選択肢の一覧です。選択肢の選択状態の変化をまとめて通知し、ユーザーによる編集の可否を
    /// すべての選択肢に設定します。
    /// </summary>
    /// <typeparam name="T">選択肢の項目</typeparam>
    public class SelectionManager<T>
    {
        private readonly List<SelectionData<T>> items = new List<SelectionData<T>>();
        private bool allowEdit;

        /// <summary>
        /// いずれかの選択肢の選択状態が変わった時に発生します。ハンドラーで e.Selected を戻すと変更は取り消されます。
        /// </summary>
        public event EventHandler<SelectionEventArgs<T>> SelectionChanged;

        /// <summary>
        /// 選択肢（追加順）
        /// </summary>
        public IEnumerable<SelectionData<T>> Items
        {
            get { return this.items; }
        }

        /// <summary>
        /// ユーザーが選択肢を編集できるか。後から追加した選択肢にも設定されます。
        /// </summary>
        public bool AllowEdit
        {
            get { return this.allowEdit; }
            set
            {
                this.allowEdit = value;
                this.items.ForEach(item => item.AllowEdit = value);
            }
        }

        /// <summary>
        /// 選択肢を追加します。
        /// </summary>
        public void AddItem(SelectionData<T> item)
        {
            item.AllowEdit = this.allowEdit;
            item.SelectionChanged += this.Item_SelectionChanged;
            this.items.Add(item);
        }

        private void Item_SelectionChanged(object sender, SelectionEventArgs<T> e)
        {
            this.SelectionChanged?.Invoke(this, e);
        }
    }

    /// <summary>
    /// 選択肢です。
    /// </summary>
    /// <typeparam name="T">選択肢の項目</typeparam>
    public class SelectionData<T>
    {
        private bool selected;

        public SelectionData(T item)
        {
            this.Item = item;
            this.SelectionStatus = UnitStatus.Normal;
        }

        /// <summary>
        /// 選択状態が変わった時に発生します。ハンドラーで e.Selected を戻すと変更は取り消されます。
        /// </summary>
        public event EventHandler<SelectionEventArgs<T>> SelectionChanged;

        /// <summary>
        /// 項目
        /// </summary>
        public T Item { get; private set; }

        /// <summary>
        /// 選択されているか。変わると表示の状態（SelectionStatus）も選択中/未選択になります。
        /// </summary>
        public bool Selected
        {
            get { return this.selected; }
            set
            {
                if (this.selected == value) return;
                this.selected = value;
                this.SelectionStatus = value ? UnitStatus.Select : UnitStatus.Normal;
                var e = new SelectionEventArgs<T>(this.Item, value);
                this.SelectionChanged?.Invoke(this, e);
                // ハンドラーが取り消した場合は元に戻す
                if (e.Selected != value) this.Selected = e.Selected;
            }
        }

        /// <summary>
        /// 選択した台数
        /// </summary>
        public int SelectedCount { get; set; }

        /// <summary>
        /// 構成図での表示の状態
        /// </summary>
        public UnitStatus SelectionStatus { get; set; }

        /// <summary>
        /// ユーザーが編集できるか
        /// </summary>
        public bool AllowEdit { get; set; }
    }

    /// <summary>
    /// 選択状態の変化を表します。
    /// </summary>
    /// <typeparam name="T">選択肢の項目</typeparam>
    public class SelectionEventArgs<T> : EventArgs
    {
        public SelectionEventArgs(T item, bool selected)
        {
            this.Item = item;
            this.Selected = selected;
        }

        /// <summary>
        /// 項目
        /// </summary>
        public T Item { get; private set; }

        /// <summary>
        /// 新しい選択状態。ハンドラーが変えると、その状態になります。
        /// </summary>
        public bool Selected { get; set; }
    }
}
