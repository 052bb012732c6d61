/*
 * Borderless dialog base that draws its own frame, moves by dragging its top band and positions
 * itself over an owner. OnLoad sets mnemonics from English text-table values, grows the dialog to
 * fit its title label and main TableLayoutPanel, paints a nine-part frame bitmap that also shapes
 * the window region, and centres the dialog over the owner, a static pseudo owner or the primary
 * screen. OnShown clamps it into the working area and freezes its size. Worker fields found by
 * reflection are shut down when the form closes or DisConnected hides it, and showing and closing
 * are logged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;

using Torvofen.EtubeData;
using Torvofen.EtubeCommons.Properties;
using System.Collections;



namespace Torvofen.EtubeCommons
{
    /// <summary>
    /// ダイアログのベースクラス
    /// </summary>
    public partial class DialogBase : Form, ILogOccurrenceSite
    {

        /// <summary>
        /// Height in client pixels of the top band that acts as a title bar for dragging and
        /// double-clicking; it also bounds how far the dialog may go above the working area.
        /// </summary>
        private const int TITLEBAR_HEIGHT = 25;

        /// <summary>
        /// Client point of the left press inside the title band; Point.Empty means no drag is in
        /// progress. The title label is wired to the same mouse handlers, so presses on it count as
        /// well.
        /// </summary>
        private Point mouseDownPoint;

        /// <summary>
        /// Set at the end of OnShown; the close log is written only once this is true, so a dialog
        /// closed before being shown logs nothing on close.
        /// </summary>
        private bool isAlreadyShown;

        /// <summary>
        /// ダイアログ表示時にオーナーが無い場合のみ適用する垂直位置・水平位置・幅・高さ
        /// </summary>
        private static Form pseudoOwner;
        /// <summary>
        /// Screen rectangle of the pseudo owner's client area, shared by all dialogs and refreshed
        /// on each Move and Resize of that form; used to centre dialogs that have no Owner.
        /// </summary>
        private static Rectangle initialDisplayAreaWhenNoOwner;

        /// <summary>
        /// 文字テーブルの参照時に使用する言語
        /// </summary>
        private string _textTableLanguage;

        /// <summary>
        /// Defaults to the runtime type's full name; the mnemonic lookup in OnLoad reads English
        /// text from this namespace.
        /// </summary>
        private string _textTableNameSpace;

        /// <summary>
        /// オーナーのクライアント座標で指定する、ダイアログ表示位置の基準領域
        /// </summary>
        private Rectangle _initialDisplayArea;

        public string TextTableLanguage
        {
            get { return _textTableLanguage; }
            set { _textTableLanguage = value; }
        }

        public string TextTableNameSpace
        {
            get { return _textTableNameSpace; }
            protected set { _textTableNameSpace = value; }
        }

        /// <summary>
        /// Rectangle.Empty, the default set in the constructor, centres the dialog over the owner's
        /// whole client area; any other value is taken in owner client coordinates and converted to
        /// screen coordinates.
        /// </summary>
        public Rectangle InitialDisplayArea
        {
            get { return _initialDisplayArea; }
            set { _initialDisplayArea = value; }
        }

        public DialogBase()
        {
            // コントロールのネームスペース名を取得する
            TextTableNameSpace = GetType().FullName;

            // コントロール言語を設定
            SetTextTableLanguage();

            InitialDisplayArea = Rectangle.Empty;

            // InitializeComponent creates lalDialogTitle before applying resources to the form,
            // which matters because the Text setter writes to that label.
            InitializeComponent();
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // The form has no border (FormBorderStyle.None), so the label is where the title
                // appears; setting Text keeps the two in step.
                base.Text = value;
                lalDialogTitle.Text = this.Text;
            }
        }

        protected bool IsAlreadyShown
        {
            get
            {
                return this.isAlreadyShown;
            }
        }

        /// <summary>
        /// Reads the non-public instance fields of the runtime type whose declared type is exactly
        /// Worker and returns their current values, which may be null. The query is deferred, so
        /// each enumeration reads the fields again.
        /// </summary>
        protected IEnumerable<Worker> Workers
        {
            get
            {
                // インスタンスの非公開フィールドを取得する
                FieldInfo[] lInfos = GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic);

                // Worker型の変数をすべて取ってくる
                IEnumerable<FieldInfo> lWorkerInfos = from f in lInfos
                                                      where f.FieldType == typeof(Worker)
                                                      select f;

                // 処理を返す
                return lWorkerInfos.Select(f => (Worker)f.GetValue(this));
            }
        }

        public static Form PseudoOwner
        {
            get
            {
                return pseudoOwner;
            }
            set
            {
                // Handlers are detached from the previous form before it is replaced, so it no
                // longer updates the shared area. Setting null leaves the last computed area in
                // place.
                if (pseudoOwner != null)
                {
                    pseudoOwner.Move -= new EventHandler(pseudoOwner_Move);
                    pseudoOwner.Resize -= new EventHandler(pseudoOwner_Resize);
                }
                pseudoOwner = value;
                if (pseudoOwner != null)
                {
                    // The area is computed at once, so dialogs opened before the pseudo owner
                    // first moves or resizes already have it.
                    UpdateInitialDisplayAreaWhenNoOwner();
                    pseudoOwner.Move += new EventHandler(pseudoOwner_Move);
                    pseudoOwner.Resize += new EventHandler(pseudoOwner_Resize);
                }
            }
        }

        private static Rectangle InitialDisplayAreaWhenNoOwner
        {
            get { return initialDisplayAreaWhenNoOwner; }
            set { initialDisplayAreaWhenNoOwner = value; }
        }

        private static void pseudoOwner_Move(object sender, EventArgs e)
        {
            UpdateInitialDisplayAreaWhenNoOwner();
        }

        private static void pseudoOwner_Resize(object sender, EventArgs e)
        {
            UpdateInitialDisplayAreaWhenNoOwner();
        }

        private static void UpdateInitialDisplayAreaWhenNoOwner()
        {
            // Relies on pseudoOwner being non-null; it is called only from the setter after that
            // check and from the pseudo owner's own event handlers.
            InitialDisplayAreaWhenNoOwner = pseudoOwner.RectangleToScreen(pseudoOwner.ClientRectangle);
        }

        /// <summary>
        /// Prefix for every operation log line this dialog writes, for example Dialog [Settings]
        /// when Text is Settings.
        /// </summary>
        public virtual string LogOccurrenceSiteText { get { return string.Format("Dialog [{0}]", this.Text); } }

        protected virtual void OnPutShownLog()
        {
            Log.OperationLog(this.LogOccurrenceSiteText, "Show.");
        }
        protected virtual void OnPutClosedLog()
        {
            Log.OperationLog(this.LogOccurrenceSiteText,
                string.Format("Close. => {0}.", this.DialogResult));
        }
        protected virtual void OnForceClosedLog()
        {
            Log.OperationLog(this.LogOccurrenceSiteText,
                string.Format("Close forcibly. => {0}.", this.DialogResult));
        }

        /// <summary>
        /// 接続断時の通知を受け、ダイアログを閉じる操作（と退避操作）を規定する
        /// </summary>
        public virtual void DisConnected()
        {
            // ToList forces the deferred Workers query before the flags are cleared. Clearing
            // WorkerSupportsCompleted comes before the shutdown below, which also disposes the
            // workers.
            Workers
                .Where(w => w != null).ToList()
                .ForEach(w => w.WorkerSupportsCompleted = false);

            // ダイアログを閉じる前に、ダイアログで使用しているワーカを中断する
            ShutDownRunningWorkers();

            // ダイアログをここで閉じること
            OnForceClosedLog();
            // Hide, unlike Close, does not raise FormClosed, so the closed handler and its close
            // log do not run on this path; the forced-close log above takes their place.
            Hide();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

            EtubeCommon.ApplyDefaultDesign(this);

            // ニーモニックを設定する（英語の文字テーブルの値を元にする）
            MnemonicControl.SetTargetForm(this);
            // For each mnemonic target: text that already carries a mnemonic is only recorded;
            // otherwise the key for the displayed text is found in the current language, the
            // English value is taken from this dialog's namespace and then from the common table,
            // and only a non-empty value is registered. SetAllMnemonic runs once after every
            // target is processed.
            List<Control> mnemonicControls = MnemonicControl.GetMnemonicControls();
            foreach (Control target in mnemonicControls)
            {
                if (MnemonicControl.isSetMnemonic(target.Text))
                {
                    MnemonicControl.AddAppendedStrList(target);
                    continue;
                }
                string key = TextTableManager.GetKey(TextTableLanguage, target.Text);
                string value = TextTableManager.GetText("en", this.TextTableNameSpace, key);
                if (String.IsNullOrEmpty(value))
                {
                    value = TextTableManager.GetCommonText("en", key);
                }
                if (!String.IsNullOrEmpty(value))
                {
                    MnemonicControl.AddEnglishItem(target, value);
                }
            }
            MnemonicControl.SetAllMnemonic();

            // Sizing comes before SetupAppearance so the frame bitmap and region match the final
            // size, and before AdjustStartPosition so centring uses the final Width and Height.
            AdjustDialogSize();

            SetupAppearance();

            if (!EtubeCommon.IsDesignMode)
            {
                AdjustStartPosition();
            }
        }

        private void DialogBase_Resize(object sender, EventArgs e)
        {
            // サイズ変更時に外観を描き直す
            this.SetupAppearance();
        }

        /// <summary>
        /// 表示ログを出力し、ダイアログの位置を作業領域内に矯正する
        /// </summary>
        /// <param name="e"></param>
        protected override void OnShown(EventArgs e)
        {
            // After the show log the location is clamped, the base Shown event fires and pending
            // messages are processed; only then is MaximumSize fixed to the current size and
            // isAlreadyShown set.
            OnPutShownLog();
            // ダイアログが、WORKING AREA （タスクバーが画面下端にある場合は、画面下端のタスクバー欠如部分もふくむ）にまたがらないようにする。
            this.Location = GetInsideWorkingAreaLocation(this.Left, this.Top);

            base.OnShown(e);
            // 保留中のメッセージを処理する
            Application.DoEvents();

            // ダイアログ自体のリサイズを、ダイアログに対する以外で行われることを防ぐ
            this.MaximumSize = this.Size;

            EtubeCommon.SetDefaultLogEvent(this);

            this.isAlreadyShown = true;
        }

        private void DialogBase_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Workers are shut down and disposed on every close, whether the dialog was shown or
            // not.
            ShutDownRunningWorkers();

            if (this.isAlreadyShown)
            {
                OnPutClosedLog();
            }
        }

        /// <summary>
        /// Workers プロパティで取得できるすべての Workerを中断し、Dispose()する。
        /// </summary>
        protected virtual void ShutDownRunningWorkers()
        {
            ShutDownRunningWorkers(true);
        }

        /// <summary>
        /// ShutDown is called only on workers still working, and Dispose only when requested and
        /// not already done, so running this after DisConnected does not dispose a worker twice.
        /// </summary>
        protected void ShutDownRunningWorkers(bool dispose)
        {
            foreach (var worker in this.Workers)
            {
                if (worker != null)
                {
                    if (worker.IsWorking)
                    {
                        worker.ShutDown();
                    }
                    if (dispose && !worker.IsDisposed)
                    {
                        worker.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// ダイアログキャプションをダブルクリックした時に、最大化から通常に戻るように
        /// 処理を追加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DialogBase_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Restores a maximized dialog only for a left double-click inside the top 25-pixel
            // band; in any other window state the double-click does nothing here.
            if (this.WindowState == FormWindowState.Maximized)
            {
                if (e.Button == MouseButtons.Left && e.Y < TITLEBAR_HEIGHT)
                {
                    this.WindowState = FormWindowState.Normal;
                }
            }
        }

        /// <summary>
        /// ダイアログキャプションのマウス押下時の処理を追加(タイトルバー相当部分でのマウス押下操作)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DialogBase_MouseDown(object sender, MouseEventArgs e)
        {
            // SuspendLayout runs on every press and is paired with ResumeLayout in the MouseUp
            // handler.
            this.SuspendLayout();

            // A non-left press leaves any stored point as it is; a left press below the band
            // clears it so the following moves do not drag.
            if ((e.Button & MouseButtons.Left) != MouseButtons.Left)
            {
                // 左ボタン以外は通常のMouseDown操作
            }
            else if (e.Y < TITLEBAR_HEIGHT)
            {
                // 左ボタンの場合は、押下座標を保持する
                this.mouseDownPoint = new Point(e.X, e.Y);
            }
            else
            {
                this.mouseDownPoint = Point.Empty;
            }
        }

        /// <summary>
        /// ダイアログキャプションのマウスドラッグ中の処理を追加（タイトルバー相当部分でドラッグ中の移動量を算出）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DialogBase_MouseMove(object sender, MouseEventArgs e)
        {
            // The dialog moves by the cursor's offset from the press point, which keeps the cursor
            // over the same client point. Example: pressed at (40, 10) and now at (55, 12), so the
            // dialog moves 15 right and 2 down.
            if (!this.mouseDownPoint.Equals(Point.Empty))
            {
                if ((e.Button & MouseButtons.Left) != MouseButtons.Left)
                {
                    // 左ボタン以外は保持座標をクリアする
                    this.mouseDownPoint = Point.Empty;
                }

                // ディスプレイが1台の場合のみ、表示位置を作業領域内に矯正する
                else if (SystemInformation.MonitorCount < 2)
                {
                    // ダイアログ左上の位置から押下座標分をズレ量として算出
                    int x = this.Left + (e.X - this.mouseDownPoint.X);
                    int y = this.Top + (e.Y - this.mouseDownPoint.Y);

                    // ディスプレイからはみ出せば矯正してダイアログ表示位置を算出
                    Location = GetInsideWorkingAreaLocation(x, y);
                }
                else
                {
                    // 押下座標分だけダイアログを移動する
                    this.Left += (e.X - this.mouseDownPoint.X);
                    this.Top += (e.Y - this.mouseDownPoint.Y);
                }
            }
        }

        /// <summary>
        /// 指定座標から矯正した座標を取得
        /// </summary>
        /// <param name="left">X座標</param>
        /// <param name="top">Y座標</param>
        /// <returns>矯正後の座標</returns>
        private Point GetInsideWorkingAreaLocation(int left, int top)
        {
            // ディスプレイの表示エリアを取得
            Rectangle screenbound = Screen.GetWorkingArea(this);

            // 窓枠のサイズを取得
            int frameBorderWidth = SystemInformation.FrameBorderSize.Width;
            int frameBorderHeight = SystemInformation.FrameBorderSize.Height;

            // 実際のダイアログ表示位置より左端を矯正
            int adjustedX = Math.Max(screenbound.Left - this.Width + frameBorderWidth, Math.Min(left, screenbound.Right - frameBorderWidth));
            // 実際のダイアログ表示位置より上端を矯正
            int adjustedY = Math.Max(screenbound.Top - TITLEBAR_HEIGHT + frameBorderHeight, Math.Min(top, screenbound.Bottom - frameBorderHeight));

            // X is limited to between Left - Width + border and Right - border of the working
            // area, and Y to between Top - 25 + border and Bottom - border, so at least a border's
            // width of the dialog and of its title band stays inside. Example: a working area 0 to
            // 1920 wide, Width 400 and border 4 give X from -396 to 1916.
            return new Point(adjustedX, adjustedY);
        }

        /// <summary>
        /// ダイアログキャプションのマウスボタン解放時の処理を追加
        /// 操作終了したので座標を破棄する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DialogBase_MouseUp(object sender, MouseEventArgs e)
        {
            // Ends any drag and resumes the layout suspended on mouse down.
            this.mouseDownPoint = Point.Empty;
            this.ResumeLayout();
        }

        /// <summary>
        /// Builds a new bitmap at the current size from nine resource images: corners drawn at
        /// their natural size, edges and centre scaled into the gaps between them. Runs on load and
        /// on every resize.
        /// </summary>
        private void SetupAppearance()
        {
            Bitmap windowImage = new Bitmap(Width, Height);
            using (Graphics graphics = Graphics.FromImage(windowImage))
            {
                using (Bitmap image1 = new Bitmap(Resources.dialogparts1))
                using (Bitmap image2 = new Bitmap(Resources.dialogparts2))
                using (Bitmap image3 = new Bitmap(Resources.dialogparts3))
                using (Bitmap image4 = new Bitmap(Resources.dialogparts4))
                using (Bitmap image5 = new Bitmap(Resources.dialogparts5))
                using (Bitmap image6 = new Bitmap(Resources.dialogparts6))
                using (Bitmap image7 = new Bitmap(Resources.dialogparts7))
                using (Bitmap image8 = new Bitmap(Resources.dialogparts8))
                using (Bitmap image9 = new Bitmap(Resources.dialogparts9))
                {
                    // The Tile wrap mode sets how pixels beyond the source edges are sampled while
                    // each part is scaled to its rectangle.
                    ImageAttributes attributes = new ImageAttributes();
                    attributes.SetWrapMode(WrapMode.Tile);

                    Rectangle rect = Rectangle.Empty;

                    // 左上
                    graphics.DrawImage(image1, 0, 0, image1.Width, image1.Height);

                    // 上
                    rect = new Rectangle()
                    {
                        X = image1.Width,
                        Y = 0,
                        Width = Width - (image1.Width + image3.Width),
                        Height = image2.Height,
                    };
                    graphics.DrawImage(image2, rect
                        , 0, 0, image2.Width, image2.Height, GraphicsUnit.Pixel, attributes);

                    // 右上
                    graphics.DrawImage(image3, Width - image3.Width, 0, image3.Width, image3.Height);

                    // 左
                    rect = new Rectangle()
                    {
                        X = 0,
                        Y = image1.Height,
                        Width = image4.Width,
                        Height = Height - (image1.Height + image7.Height),
                    };
                    graphics.DrawImage(image4, rect
                        , 0, 0, image4.Width, image4.Height, GraphicsUnit.Pixel, attributes);

                    // 中
                    rect = new Rectangle()
                    {
                        X = image4.Width,
                        Y = image2.Height,
                        Width = Width - (image4.Width + image6.Width),
                        Height = Height - (image2.Height + image8.Height),
                    };
                    // The centre's insets come from the top and bottom edge heights and the left
                    // and right edge widths, not from the corner images.
                    graphics.DrawImage(image5, rect
                        , 0, 0, image5.Width, image5.Height, GraphicsUnit.Pixel, attributes);

                    // 右
                    rect = new Rectangle()
                    {
                        X = Width - image6.Width,
                        Y = image3.Height,
                        Width = image6.Width,
                        Height = Height - (image3.Height + image9.Height),
                    };
                    graphics.DrawImage(image6, rect
                        , 0, 0, image6.Width, image6.Height, GraphicsUnit.Pixel, attributes);

                    // 左下
                    graphics.DrawImage(image7, 0, Height - image7.Height, image7.Width, image7.Height);

                    // 下
                    rect = new Rectangle()
                    {
                        X = image7.Width,
                        Y = Height - image8.Height,
                        Width = Width - (image7.Width + image9.Width),
                        Height = image8.Height,
                    };
                    graphics.DrawImage(image8, rect
                        , 0, 0, image8.Width, image8.Height, GraphicsUnit.Pixel, attributes);

                    // 右下
                    graphics.DrawImage(image9, Width - image9.Width, Height - image9.Height, image9.Width, image9.Height);
                }
            }

            this.BackgroundImage = windowImage;

            // 描画した画像の左上の色を透過色とする
            Color transparentColor = windowImage.GetPixel(0, 0);
            // The window region is derived from the new bitmap with its top-left colour as the
            // transparent colour, and it is rebuilt each time the appearance is redrawn.
            this.Region = EtubeCommon.CreateRegionFromBitmap(windowImage, transparentColor);
        }

        /// <summary>
        /// Only ever grows the dialog. Example: title label Left 10, PreferredWidth 200,
        /// Margin.Right 3 and Padding.Right 7 give displayWidth 220; with a main panel at Left 12
        /// and Width 180, panelWidth is max(180, 220 - 24) = 196 and calcWidth is 12 + 196 + 12 =
        /// 220.
        /// </summary>
        protected virtual void AdjustDialogSize()
        {
            // 表示タイトルの終端位置が、合わせ行末となるように調整
            int displayWidth = this.lalDialogTitle.Left + this.lalDialogTitle.PreferredWidth
                + this.lalDialogTitle.Margin.Right + this.Padding.Right;
            int displaHeight = this.Height;
            TableLayoutPanel mainPanel = null;

            // （直下の）子供がTableLayoutPanelコントロールであると決め打ち
            // そうなっている状態で、表示をそれにあわせたい
            int panelWidth = 0;
            // A main panel is looked for only when the form has exactly two controls, the title
            // label and one other; if neither is a TableLayoutPanel, only the title width applies.
            if (this.Controls.Count == 2)
            {
                mainPanel = this.Controls[0] as TableLayoutPanel ?? this.Controls[1] as TableLayoutPanel;
                if (mainPanel != null)
                {
                    int border = mainPanel.Left;
                    panelWidth = Math.Max(mainPanel.Width, displayWidth - border * 2);
                    int calcWidth = border + panelWidth + border;
                    // 表示タイトルよりも、パネルが長くなれば、パネルに従う
                    if (displayWidth < calcWidth)
                    {
                        displayWidth = calcWidth;
                    }
                    // 同様に、Height も調整する
                    int calcHeight = mainPanel.Bottom + border;
                    // The required height is the panel's bottom plus the same margin as its left
                    // offset.
                    if (displaHeight < calcHeight)
                    {
                        displaHeight = calcHeight;
                    }
                }
            }
            if (Width < displayWidth || Height < displaHeight)
            {
                int width = Math.Max(Width, displayWidth);
                int height = Math.Max(Height, displaHeight);
                // MaximumSize is raised before Size so the new size is not capped by an older
                // maximum.
                this.MaximumSize = new Size(width, height);
                this.Size = new Size(width, height);
            }
            if (mainPanel != null && mainPanel.Width < panelWidth)
            {
                // The panel's minimum width is raised so it fills the widened dialog; its minimum
                // height is kept.
                mainPanel.MinimumSize = new Size(panelWidth, mainPanel.MinimumSize.Height);
            }
        }

        /// <summary>
        /// StartPositionをManualに変更し、オーナー（またはプライマリスクリーン）の
        /// 中央にダイアログを表示するよう位置を調整する。
        /// </summary>
        protected virtual void AdjustStartPosition()
        {
            // Minimized owner: primary screen. Otherwise the owner's client area, or
            // InitialDisplayArea converted from owner client coordinates when set. Without an
            // owner: the pseudo owner's area when set, else the primary screen.
            if (Owner != null)
            {
                if (Owner.WindowState == FormWindowState.Minimized)
                {
                    AdjustPosition(Screen.PrimaryScreen.Bounds);
                }
                else
                {

                    if (InitialDisplayArea.IsEmpty)
                    {
                        AdjustPosition(Owner.RectangleToScreen(Owner.ClientRectangle));
                    }
                    else
                    {
                        AdjustPosition(Owner.RectangleToScreen(InitialDisplayArea));
                    }
                }
            }
            else
            {
                if (InitialDisplayAreaWhenNoOwner.IsEmpty)
                {
                    AdjustPosition(Screen.PrimaryScreen.Bounds);
                }
                else
                {
                    AdjustPosition(InitialDisplayAreaWhenNoOwner);
                }
            }
        }

        /// <summary>
        /// 指定された矩形の中央にダイアログを配置する
        /// </summary>
        /// <param name="displayArea"></param>
        private void AdjustPosition(Rectangle displayArea)
        {
            // 中央に表示させるために、Manualに変更
            StartPosition = FormStartPosition.Manual;
            // The position is clamped at the origin of the screen holding the area, so a dialog
            // larger than the area keeps its top-left corner visible on that screen.
            Rectangle screenBounds = Screen.FromRectangle(displayArea).Bounds;
            // Example: area (100, 100, 800, 600) and a 400 x 300 dialog give Left 100 + 400 - 200
            // = 300 and Top 100 + 300 - 150 = 250.
            Left = Math.Max(screenBounds.Left, displayArea.Left + displayArea.Width / 2 - Width / 2);
            Top = Math.Max(screenBounds.Top, displayArea.Top + displayArea.Height / 2 - Height / 2);
        }
        
        /// <summary>
        /// 文字テーブルから共通キーを指定して文字テーブルの値を取得する
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public virtual string GetCommonText(string key)
        {
            return TextTableManager.GetText(TextTableLanguage, "Commons", key);
        }

        /// <summary>
        /// 文字テーブルからネームスペース付きでキーを指定して文字テーブルの値を取得する
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        protected virtual string GetLocalText(string key)
        {
            // Uses the runtime type's full name directly, not TextTableNameSpace.
            return TextTableManager.GetText(TextTableLanguage,this.GetType().FullName, key);
        }

        /// <summary>
        /// コントロール言語の設定を行う。
        /// </summary>
        protected virtual void SetTextTableLanguage()
        {
            // Always the default language; unlike BasePanel there are no per-type exceptions.
            string lLangName = TextTableManager.DefaultLanguageName;

            TextTableLanguage = lLangName;
        }
    }
}
