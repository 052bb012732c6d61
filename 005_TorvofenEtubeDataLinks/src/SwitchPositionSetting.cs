/*
 * Holds the conditions assigned to one switch position: front and rear shift conditions, a damper
 * condition and an assist condition, keyed by a position number that never changes after
 * construction. IsOverlapped compares only the shift conditions, while Equals compares all five
 * fields, so two settings can overlap without being equal. Clone copies every field into a new
 * instance.
 */
using System;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// スイッチ位置設定クラス.
    /// </summary>
    public class SwitchPositionSetting : IEquatable<SwitchPositionSetting>
    {
        /// <summary>
        /// ダンパー状態条件の値 (D:DESCEND / T:TRAIL / C:CLIMB).
        /// </summary>
        public enum CtdConditions : byte
        {
            /// <summary>
            /// The CtdCondition field is a plain byte, so storing one of these values needs a cast.
            /// </summary>
            D = 0x00,
            T = 0x01,
            C = 0x02,
        }

        /// <summary>
        /// スイッチ位置番号.
        /// </summary>
        public readonly ushort Position;

        /// <summary>
        /// フロント変速状態条件.
        /// </summary>
        public byte FrontCondition;

        /// <summary>
        /// リア変速状態条件.
        /// </summary>
        public byte RearCondition;

        /// <summary>
        /// ダンパー状態条件.
        /// </summary>
        public byte CtdCondition;

        /// <summary>
        /// アシスト状態条件.
        /// </summary>
        public byte AspCondition;

        /// <summary>
        /// 引数付きコンストラクタ.
        /// </summary>
        /// <param name="position">スイッチ位置番号.</param>
        public SwitchPositionSetting( ushort position )
        {
            // Position is readonly, so this is the only place it is set; all condition fields
            // start at 0.
            this.Position = position;
        }

        /// <summary>
        /// 指定した位置設定クラスと競合しているかを取得します.
        /// </summary>
        /// <param name="other">位置設定クラス.</param>
        /// <returns>競合有無(true:競合有り/false:競合無し).</returns>
        public bool IsOverlapped( SwitchPositionSetting other )
        {
            // Damper and assist conditions are ignored. Example: two settings with front 1 and
            // rear 2 overlap even if one has CtdCondition 0 and the other 2.
            return ( this.FrontCondition == other.FrontCondition ) &&
                   ( this.RearCondition == other.RearCondition );
        }

        /// <summary>
        /// トレイル設定の有無を取得します.
        /// (フロントとリアの変速状態に「トレイル」を含むか)
        /// </summary>
        public bool IsTrailSetting
        {
            get
            {
                // True when either shift condition equals 128; damper and assist conditions are
                // not consulted.
                return ( this.FrontCondition==128) || (this.RearCondition==128 );
            }
        }

        /// <summary>
        /// 自身の複製を生成します.
        /// </summary>
        /// <returns>複製.</returns>
        public SwitchPositionSetting Clone()
        {
            // Position goes through the constructor because it cannot be assigned afterwards.
            return new SwitchPositionSetting( this.Position )
            {
                FrontCondition = this.FrontCondition,
                RearCondition = this.RearCondition,
                CtdCondition = this.CtdCondition,
                AspCondition = this.AspCondition,
            };
        }

        /// <summary>
        /// このインスタンスと指定したオブジェクトが等しいかを判定します.
        /// </summary>
        /// <param name="other">比較対象のオブジェクト.</param>
        /// <returns>判定結果(true:等しい/false:等しくない).</returns>
        public bool Equals( SwitchPositionSetting other )
        {
            // A null argument returns false instead of throwing.
            if ( Object.ReferenceEquals( other, null ) ) {
                return false;
            }

            return this.Position == other.Position &&
                   this.FrontCondition == other.FrontCondition &&
                   this.RearCondition == other.RearCondition &&
                   this.CtdCondition == other.CtdCondition &&
                   this.AspCondition == other.AspCondition;
        }

        /// <summary>
        /// このインスタンスを表す文字列表現を返します.
        /// </summary>
        /// <returns>文字列表現.</returns>
        public override string ToString()
        {
            // Shows only the position and the two shift conditions, for example
            // "<SwitchPositionSetting: #1 (3, 128)>".
            return string.Format( "<SwitchPositionSetting: #{0} ({1}, {2})>",
                this.Position, this.FrontCondition, this.RearCondition );
        }
    }
}
