/*
 * Builds the starting assist settings for a drive unit: a torque-pattern byte and three nested
 * mode objects (boost, trail, eco), each holding an assist ratio, a maximum torque, a power limit
 * and a name. Base stores and clamps the values. Each subclass supplies its own table that maps
 * keys 1 to 3 to a (ratio, torque) pair, and its own label lookup through DUSettingDefine. The
 * byte constructor builds the defaults, overwrites some names for patterns 3 and 4, then applies
 * that pattern's keys through initAssistAndTorque. Names and values are stored apart:
 * AssistModeName is whatever was last assigned, while AssistModeLabel is recomputed from the
 * current ratio.
 */
using System;
using System.Runtime.Serialization;
using Torvofen.EtubeDataLinks;
using Commons;

namespace Torvofen.EtubeProject.WizardView.Preset
{
    /// <summary>
    /// DU設定値
    /// </summary>
    [DataContract(Namespace = "")]
    public class DuAssistModeSettingData
    {
        /// <summary>選択値 1</summary>
        private const int SELECTED_ASSIST_MODE_1 = 1;
        /// <summary>選択値 2</summary>
        private const int SELECTED_ASSIST_MODE_2 = 2;
        /// <summary>選択値 3</summary>
        private const int SELECTED_ASSIST_MODE_3 = 3;
        /// <summary>MEDIUM文字列</summary>
        private const string EXPLORER_BOOST_NAME = "MEDIUM";
        /// <summary>MEDIUM文字列</summary>
        private const string EXPLORER_TRAIL_NAME = "MEDIUM";
        /// <summary>LOW文字列</summary>
        private const string CUSTOMIZE_BOOST_NAME = "LOW";

        /// <summary>BOOST</summary>
        public Boost boost;
        /// <summary>TRAIL</summary>
        public Trail trail;
        /// <summary>ECO</summary>
        public Eco eco;
        
        /// <summary>
        /// Stays 0 unless a constructor sees model "DU-E8000". The byte constructor uses its
        /// argument only to choose values and does not store it here.
        /// </summary>
        private byte _assistPattern;
        /// <summary>アシスト比率トルクパターン</summary>
        public byte AssistPattern
        {
            get
            { return _assistPattern; }
            set
            { _assistPattern = value; }
        }

        /// <summary>
        /// DU設定値を初期化
        /// </summary>
        public DuAssistModeSettingData()
        {
            // Each child constructor sets its ratio, its torque and a limit of 500, then takes its
            // name from its own label lookup at that ratio.
            boost = new Boost();
            trail = new Trail();
            eco = new Eco();
        }

        /// <summary>
        /// ユニット情報に基づいてDU設定値を初期化
        /// </summary>
        /// <param name="spec">ユニット情報</param>
        public DuAssistModeSettingData(UnitSpec spec) : this()
        {
            // With a null spec, or any model other than "DU-E8000", AssistPattern keeps its
            // default of 0.
            if(spec != null)
            {
                // This is an exact, case-sensitive string comparison on the model number.
                if(spec.ModelNo == "DU-E8000")
                {
                    //DU_E8000は簡易設定なし
                    AssistPattern = 2;
                }
            }
        }

        /// <summary>
        /// ユニット情報と各アシストレシオ名に基づいてDU設定値を初期化
        /// </summary>
        /// <param name="spec">ユニット情報</param>
        /// <param name="assistmode_Boost">アシスト比率BOOST名</param>
        /// <param name="assistmode_Trail">アシスト比率TRAIL名</param>
        /// <param name="assistmode_Eco">アシスト比率ECO名</param>
        /// <param name="assistPattrn">アシストシート化判定用モード</param>
        public DuAssistModeSettingData(UnitSpec spec, byte assistPattrn, 
                        string assistmode_Boost, string assistmode_Trail, string assistmode_Eco)
        {
            // This constructor does not chain to this(), so boost, trail and eco start null and no
            // defaults are applied.
            if(spec != null)
            {
                if(spec.ModelNo == "DU-E8000")
                {
                    //DU_E8000は簡易設定なし
                    AssistPattern = assistPattrn;
                }
            }
            // The three objects are created together or not at all. If, for example, only the ECO
            // name is null, boost, trail and eco all stay null.
            if ((assistmode_Boost != null) && (assistmode_Trail != null) && (assistmode_Eco != null))
            {
                // The string constructors set only the name, so ratio, torque and limit stay 0,
                // and AssistModeLabel is then computed from a ratio of 0.
                boost = new Boost(assistmode_Boost);
                trail = new Trail(assistmode_Trail);
                eco = new Eco(assistmode_Eco);
            }
        }

        /// <summary>
        /// DU設定値を初期化
        /// </summary>
        /// <param name="assistPattern">アシスト比率トルクパターン</param>
        public DuAssistModeSettingData(byte assistPattern):this()
        {
            // エクスプローラー（3モード）を指定
            if (assistPattern == 3)
            {
                // The names are set before initAssistAndTorque runs. setValue never touches
                // AssistModeName, so these texts survive the value changes that follow.
                this.boost.AssistModeName = EXPLORER_BOOST_NAME;
                this.trail.AssistModeName = EXPLORER_TRAIL_NAME;
            }
            // カスタマイズ（1モード）を指定
            else if (assistPattern == 4)
            {
                this.boost.AssistModeName = CUSTOMIZE_BOOST_NAME;
            }

            // Patterns 3 and 4 have their own rows. Any other byte, such as 0, 1, 2 or 5, falls to
            // the default row.
            initAssistAndTorque(assistPattern);
        }

        /// <summary>
        /// アシスト比率、トルクを初期化
        /// </summary>
        /// <param name="assistPattern">アシスト比率トルクパターン</param>
        private void initAssistAndTorque(byte assistPattern)
        {
            // The return values of setValue are ignored here. Each call copies one row from the
            // subclass table into that mode's ratio and torque and leaves its limit at 500.
            switch (assistPattern)
            {
                //Low,Medium,Highモードに合わせた初期値
                case 3:
                    // Pattern 3 gives boost 200/70, trail 90/70 and eco 60/30.
                    this.boost.setValue(SELECTED_ASSIST_MODE_2);
                    this.trail.setValue(SELECTED_ASSIST_MODE_2);
                    this.eco.setValue(SELECTED_ASSIST_MODE_1);
                    break;
                //Lowモードに合わせた初期値
                case 4:
                    // Pattern 4 gives boost 150/70, trail 70/70 and eco 60/30.
                    this.boost.setValue(SELECTED_ASSIST_MODE_1);
                    this.trail.setValue(SELECTED_ASSIST_MODE_1);
                    this.eco.setValue(SELECTED_ASSIST_MODE_1);
                    break;
                //以下デフォルトパターン
                //Highモードに合わせた初期値
                case 2:
                // The default row gives boost 300/70, trail 70/70 and eco 60/30. These are the
                // same pairs the parameterless child constructors set, so the names they computed
                // still match the values.
                default:
                    this.boost.setValue(SELECTED_ASSIST_MODE_3);
                    this.trail.setValue(SELECTED_ASSIST_MODE_1);
                    this.eco.setValue(SELECTED_ASSIST_MODE_1);
                    break;
            }

        }
        #region Childクラス
        /// <summary>
        /// アシスト比率、トルク、アシスト比率名を定義するクラス
        /// </summary>
        public class Base
        {
            /// <summary>アシスト比率閾値</summary>
            private readonly ushort MAX_RATIO = 65535;
            /// <summary>最大トルク閾値</summary>
            private readonly ushort MAX_TORQUE = 255;
            /// <summary>MAXアシスト出力閾値</summary>
            private readonly ushort MAX_POWER_LIM = 65535;
            /// <summary>アシスト比率閾値</summary>
            private readonly ushort MIN_RATIO = 0;
            /// <summary>最大トルク閾値</summary>
            private readonly ushort MIN_TORQUE = 0;
            /// <summary>MAXアシスト出力閾値</summary>
            private readonly ushort MIN_POWER_LIM = 0;

            /// <summary>アシスト比率</summary>
            private ushort _assistRatio;
            /// <summary>最大トルク</summary>
            private ushort _maxTorque;
            /// <summary>最大アシスト出力</summary>
            private ushort _assistPowerLimit;
            /// <summary>アシスト比率名</summary>
            private string str;

            /// <summary>アシスト比率</summary>
            protected ushort assistRatio
            {
                get
                {
                    // The protected setters let subclasses and setValue change the value; outside
                    // code can only read it through AssistRatio.
                    return this._assistRatio;
                }
                set
                {
                    this._assistRatio = value;
                }
            }
            /// <summary>最大トルク</summary>
            protected ushort maxTorque
            {
                get
                {
                    return this._maxTorque;
                }
                set
                {
                    this._maxTorque = value;
                }
            }
            /// <summary>最大アシスト出力</summary>
            protected ushort assistPowerLimit
            {
                get
                {
                    return this._assistPowerLimit;
                }
                set
                {
                    this._assistPowerLimit = value;
                }
            }

            /// <summary>
            /// A plain stored text. No setValue overload updates it, so it can drift away from
            /// AssistModeLabel.
            /// </summary>
            public string AssistModeName
            {
                get
                {
                    return str;
                }
                set
                {
                    str = value;
                }
            }

            /// <summary>
            /// アシスト比率名
            /// </summary>
            public string AssistModeLabel
            {
                get
                {
                    // Computed again on every read from the current ratio by the subclass
                    // override. A plain Base returns an empty string.
                    return getAssistAndTorqueKey();
                }
            }

            /// <summary>
            /// アシスト比率をuShortの値(50の倍数)
            /// </summary>
            public ushort AssistRatio
            {
                get
                {
                    return this.assistRatio;
                }
            }
            
            /// <summary>
            /// 最大トルク
            /// </summary>
            public ushort MaxTorque
            {
                get
                {
                    return this.maxTorque;
                }
            }

            /// <summary>
            /// アシスト出力制限値
            /// </summary>
            public ushort AssistPowerLimit
            {
                get
                {
                    return this.assistPowerLimit;
                }
            }

            /// <summary>
            /// アシスト比率とトルクを返す
            /// </summary>
            /// <returns>アシスト比率とトルク</returns>
            public EtubeTuple<ushort, ushort> Tuple
            {
                get
                {
                    // A new tuple is built on each read. The power limit is left out.
                    return new EtubeTuple<ushort, ushort>(this.assistRatio, this.maxTorque);
                }
            }

            /// <summary>
            /// アシスト比率とトルクを指定したキーに基づき一括設定
            /// </summary>
            /// <param name="key">キー</param>
            /// <returns>true:成功 false:失敗</returns>
            public bool setValue(int key)
            {
                try
                {
                    // The lookup runs twice, and each call returns the same pair. This overload
                    // does not clamp and leaves assistPowerLimit unchanged.
                    this.assistRatio = getAssistAndTorqueValue(key).Item1;
                    this.maxTorque = getAssistAndTorqueValue(key).Item2;
                    return true;
                }
                catch
                {
                    // Any exception from the lookup becomes a false result, and the fields may
                    // then be left partly updated.
                    return false ;
                }
            }

            /// <summary>
            /// アシスト比率、トルクを代入
            /// </summary>
            /// <param name="ratio">アシスト比率の値</param>
            /// <param name="torque">トルクの値</param>
            /// <returns>true:成功 false:失敗</returns>
            public bool setValue(ushort ratio, ushort torque)
            {
                try
                {
                    ratio = ratio > MAX_RATIO ? MAX_RATIO : ratio;
                    // Torque is capped at 255, so a torque of 300 is stored as 255. The ratio
                    // passes through unchanged, because every ushort already fits its bounds.
                    torque = torque > MAX_TORQUE ? MAX_TORQUE : torque;
                    ratio = ratio < MIN_RATIO ? MIN_RATIO : ratio;
                    torque = torque < MIN_TORQUE ? MIN_TORQUE : torque;
                    // Both fields are assigned only after clamping, so this overload can store a
                    // torque above 255 on no path.
                    this.assistRatio = ratio;
                    this.maxTorque = torque;
                    return true;
                }
                catch
                {
                    return false;
                }
            }

            /// <summary>
            /// アシスト比率、トルク、最大アシスト出力値を代入
            /// </summary>
            /// <param name="ratio">アシスト比率の値</param>
            /// <param name="torque">トルクの値</param>
            /// <param name="limit">最大アシスト出力の値</param>
            /// <returns>true:成功 false:失敗</returns>
            public bool setValue(ushort ratio, ushort torque, ushort limit)
            {
                try
                {
                    // The two-value overload clamps and stores ratio and torque first; its return
                    // value is not checked.
                    setValue(ratio, torque);
                    limit = limit > MAX_POWER_LIM ? MAX_POWER_LIM : limit;
                    limit = limit < MIN_POWER_LIM ? MIN_POWER_LIM : limit;
                    // Any ushort value is accepted as the limit.
                    this.assistPowerLimit = limit;
                    return true;
                }
                catch
                {
                    return false;
                }
            }

            /// <summary>
            /// 指定キーのアシスト比率とトルクを取得
            /// </summary>
            /// <param name="key">キー</param>
            /// <returns>アシスト比率とトルク</returns>
            protected virtual EtubeTuple<ushort, ushort> getAssistAndTorqueValue(int key)
            {
                // With this default, a plain Base that calls setValue(int) gets a ratio of 0 and a
                // torque of 0 for every key.
                return new EtubeTuple<ushort, ushort>(0, 0);
            }

            /// <summary>
            /// アシスト比率名を取得
            /// </summary>
            /// <returns>アシスト比率名</returns>
            protected virtual string getAssistAndTorqueKey()
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// アシスト比率、トルク、アシスト比率名を定義するクラス(BOOST)
        /// </summary>
        public class Boost : Base
        {
            /// <summary>
            /// Boost値を初期化
            /// すべてNominalを選択
            /// </summary>
            public Boost()
            {
                // Matches the key-3 row of the table below (300, 70), with a limit of 500.
                this.assistRatio = 300;
                this.maxTorque = 70;
                this.assistPowerLimit = 500;
                this.AssistModeName = getAssistAndTorqueKey();
            }

            /// <summary>
            /// Leaves ratio, torque and limit at 0. With a null argument the name also stays null.
            /// </summary>
            public Boost(string strBoost)
            {
                if (strBoost != null)
                {
                    this.AssistModeName = strBoost;
                }
            }

            /// <summary>
            /// アシスト名を取得
            /// </summary>
            /// <returns>アシスト比率</returns>
            protected override string getAssistAndTorqueKey()
            {
                // Boost passes 3 with its current ratio, so the label follows each later setValue.
                return DUSettingDefine.GetStringAssistMode(3, this.assistRatio);
            }
                        
            /// <summary>
            /// 指定キーのアシスト比率とトルクを取得
            /// </summary>
            /// <param name="key">キー(1：Low、2：Medium、3：High)</param>
            /// <returns>アシスト比率とトルク</returns>
            protected override EtubeTuple<ushort, ushort> getAssistAndTorqueValue(int key)
            {
                // Key 1 gives (150, 70) and key 2 gives (200, 70). Key 3 and every other key give
                // (300, 70), so key 9 yields 300.
                switch (key)
                {
                    //low
                    case SELECTED_ASSIST_MODE_1:
                        return new EtubeTuple<ushort, ushort>(150, 70);
                    case SELECTED_ASSIST_MODE_2:
                        return new EtubeTuple<ushort, ushort>(200, 70);
                    case SELECTED_ASSIST_MODE_3:
                    default:
                        return new EtubeTuple<ushort, ushort>(300, 70);
                }
            }
        }

        /// <summary>
        /// アシスト比率、トルク、アシスト比率名を定義するクラス(TRIAL)
        /// </summary>
        public class Trail : Base
        {
            /// <summary>
            /// Trial値を初期化
            /// すべてNominalを選択
            /// </summary>
            public Trail()
            {
                // Matches the key-1 row of the table below, with a limit of 500.
                this.assistRatio = 70;
                this.maxTorque = 70;
                this.assistPowerLimit = 500;
                this.AssistModeName = getAssistAndTorqueKey();
            }

            /// <summary>
            /// Like the Boost string constructor, this sets only the name and leaves the numbers at
            /// 0.
            /// </summary>
            public Trail(string strTrail)
            {
                if (strTrail != null)
                {
                    this.AssistModeName = strTrail;
                }
            }
            /// <summary>
            /// アシスト名を取得
            /// </summary>
            /// <returns>アシスト比率</returns>
            protected override string getAssistAndTorqueKey()
            {
                // Trail passes 2 with its current ratio.
                return DUSettingDefine.GetStringAssistMode(2, this.AssistRatio);
            }
            
            /// <summary>
            /// 指定キーのアシスト比率とトルクを取得
            /// </summary>
            /// <param name="key">キー(1：Low、2：Medium、3：High)</param>
            /// <returns>アシスト比率とトルク</returns>
            protected override EtubeTuple<ushort, ushort> getAssistAndTorqueValue(int key)
            {
                // Key 3 gives (110, 70) and key 2 gives (90, 70). Key 1 and every other key give
                // (70, 70).
                switch (key)
                {
                    case SELECTED_ASSIST_MODE_3:
                        return new EtubeTuple<ushort, ushort>(110, 70);
                    case SELECTED_ASSIST_MODE_2:
                        return new EtubeTuple<ushort, ushort>(90, 70);
                    case SELECTED_ASSIST_MODE_1:
                    default:
                        return new EtubeTuple<ushort, ushort>(70, 70);
                }
            }
        }

        /// <summary>
        /// アシスト比率、トルク、アシスト比率名を定義するクラス(ECO)
        /// </summary>
        public class Eco : Base
        {
            /// <summary>
            /// Eco値を初期化
            /// すべてEconomyを選択
            /// </summary>
            public Eco()
            {
                // These defaults equal the only row in the table below.
                this.assistRatio = 60;
                this.maxTorque = 30;
                this.assistPowerLimit = 500;
                this.AssistModeName = getAssistAndTorqueKey();
            }

            public Eco(string strEco)
            {
                if (strEco != null)
                {
                    this.AssistModeName = strEco;
                }
            }
            /// <summary>
            /// アシスト名を取得
            /// </summary>
            /// <returns>アシスト比率</returns>
            protected override string getAssistAndTorqueKey()
            {
                // Eco passes 1 with its current ratio.
                return DUSettingDefine.GetStringAssistMode(1, this.AssistRatio);
            }

            /// <summary>
            /// 指定キーのアシスト比率とトルクを取得
            /// </summary>
            /// <param name="key">キー(1：Low、2：Medium)</param>
            /// <returns>アシスト比率とトルク</returns>
            protected override EtubeTuple<ushort, ushort> getAssistAndTorqueValue(int key)
            {
                // Every key gives (60, 30), so setValue(int) on Eco leaves ratio 60 and torque 30
                // whatever the key.
                switch (key)
                {
                    case SELECTED_ASSIST_MODE_2:
                    case SELECTED_ASSIST_MODE_1:
                    default:
                        return new EtubeTuple<ushort, ushort>(60, 30);
                }
            }
        }
        #endregion
    }
}
