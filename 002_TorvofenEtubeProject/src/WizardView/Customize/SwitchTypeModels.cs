using System.Drawing;
using System.Collections.Generic;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.Customize
{
    /// <summary>
    /// ガイド情報
    /// </summary>
    public class GuideInfo
    {
        /// <summary>
        /// 画像データ
        /// </summary>
        public Bitmap Image;
        /// <summary>
        /// 表示位置
        /// </summary>
        public Point Location;
    }

    /// <summary>
    /// スイッチガイド情報セット
    /// </summary>
    public class SwitchGuideSet
    {
        /// <summary>
        /// 背景データ
        /// </summary>
        public GuideInfo Back;
        /// <summary>
        /// ボタンデータ
        /// </summary>
        public Dictionary<SwitchButtonType, GuideInfo> Buttons;
    }
} 
