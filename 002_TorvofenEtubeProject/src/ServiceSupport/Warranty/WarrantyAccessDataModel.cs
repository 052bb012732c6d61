namespace Torvofen.EtubeProject.ServiceSupport.Warranty
{
    /// <summary>
    /// 保証データの送信モデル; its nested types name the definition sets of WarrantyDifinitions.
    /// </summary>
    public class WarrantyAccessDataModel
    {
        /// <summary>
        /// ユニットごとの送信モデル (its definitions read a WarrantyTrouble)
        /// </summary>
        public class WarrantyAccessDataUnitModel
        {
            /// <summary>
            /// ユニット情報 (its definitions read the Unit)
            /// </summary>
            public class UnitInfo
            {
            }

            /// <summary>
            /// 自動判定の提案
            /// </summary>
            public class SuggestModel
            {
                /// <summary>
                /// 自動判定したイベント (null: none)
                /// </summary>
                public WarrantyTrouble AutoJudgeEvent { get; set; }
            }

            /// <summary>
            /// 判定結果
            /// </summary>
            public class JudgeModel
            {
                /// <summary>
                /// 判定
                /// </summary>
                public int Judge { get; set; }

                /// <summary>
                /// 手動判定
                /// </summary>
                public int ManualJudge { get; set; }

                /// <summary>
                /// 画面上の最終判定
                /// </summary>
                public int UIJudge { get; set; }
            }
        }
    }
}
