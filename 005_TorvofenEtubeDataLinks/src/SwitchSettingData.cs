/*
 * Groups a switch's three position settings, numbered 0, 1 and 2, in a fixed array. Clone builds a
 * fresh set and copies the conditions index by index. Equals compares the arrays element by
 * element through SwitchPositionSetting.Equals.
 */
using System;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// スイッチ設定クラス.
    /// </summary>
    public class SwitchSettingData : IEquatable<SwitchSettingData>
    {
        /// <summary>
        /// スイッチ位置設定リスト.
        /// </summary>
        public readonly SwitchPositionSetting[] Positions;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public SwitchSettingData()
        {
            // The array reference is readonly, but the settings inside stay mutable, so conditions
            // are edited in place.
            this.Positions = new SwitchPositionSetting[] {  
                new SwitchPositionSetting( 0 ),
                new SwitchPositionSetting( 1 ),
                new SwitchPositionSetting( 2 ),
            };
        }

        /// <summary>
        /// 自身の複製を生成する.
        /// </summary>
        /// <returns>自身の複製.</returns>
        public SwitchSettingData Clone()
        {
            // The new instance already holds positions 0–2 from its constructor, so only the four
            // condition fields need copying; both arrays have three entries built the same way.
            var data = new SwitchSettingData();

            for ( int i = 0; i < this.Positions.Length; i++ ) {
                data.Positions[ i ].FrontCondition = this.Positions[ i ].FrontCondition;
                data.Positions[ i ].RearCondition = this.Positions[ i ].RearCondition;
                data.Positions[ i ].CtdCondition = this.Positions[ i ].CtdCondition;
                data.Positions[ i ].AspCondition = this.Positions[ i ].AspCondition;
            }

            return data;
        }

        /// <summary>
        /// このインスタンスを表す文字列表現を返す.
        /// </summary>
        /// <returns>文字列表現.</returns>
        public override string ToString()
        {
            return string.Format( "<SwitchSettingData: {0} items>", this.Positions != null ? this.Positions.Length : 0 );
        }

        /// <summary>
        /// 指定のオブジェクトと等しいかどうかを判定する.
        /// </summary>
        /// <param name="other">指定のオブジェクト.</param>
        /// <returns>判定結果(true:等しい/false:等しくない).</returns>
        public bool Equals( SwitchSettingData other )
        {
            if ( Object.ReferenceEquals( other, null ) ) {
                return false;
            }

            // Two null arrays count as equal; exactly one null counts as unequal.
            if ( Object.ReferenceEquals( this.Positions, null ) ) {
                if ( Object.ReferenceEquals( other.Positions, null ) ) {
                    return true;
                }
                return false;
            }

            if ( Object.ReferenceEquals( other.Positions, null ) ) {
                return false;
            }

            if ( this.Positions.Length != other.Positions.Length ) {
                return false;
            }

            for ( int i = 0; i < this.Positions.Length; i++ ) {
                // Each element comparison includes the Position number as well as all four
                // conditions.
                if ( !this.Positions[ i ].Equals( other.Positions[ i ] ) ) {
                    return false;
                }
            }

            return true;
        }
    }
}
