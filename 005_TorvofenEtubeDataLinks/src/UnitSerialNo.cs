/*
 * Stores a unit serial number in exactly eight bytes and exposes them as a 64-bit value read with
 * BitConverter in platform byte order. The three constructors fill the buffer from a byte array,
 * three 16-bit words or six bytes, zeroing whatever they do not supply. Equality, ordering and the
 * hex string all derive from that 64-bit value.
 */
using System;
using System.Text;

namespace Torvofen.EtubeDataLinks
{
	/// <summary>
	/// ユニットのシリアルナンバー.
	/// </summary>
	[Serializable]
	public class UnitSerialNo : IComparable, IComparable<UnitSerialNo>, IEquatable<UnitSerialNo>
	{
        /// <summary>
        /// シリアルデータ.
        /// </summary>
		private byte[] data;

        /// <summary>
        /// 64bit値.
        /// </summary>
        public long Value
        {
			get
			{
				// On a little-endian machine, data {0x01, 0x02, 0, 0, 0, 0, 0, 0} reads as 0x0201,
				// or 513.
				return BitConverter.ToInt64( this.data, 0 );
			}
        }

        /// <summary>
        /// 生データ.
        /// </summary>
        public byte[] RawData
        {
            get
            {
                // Returns the internal array itself, so writes through it change Value and every
                // later comparison.
                return this.data;
            }
        }

        /// <summary>
        /// 引数付きコンストラクタ.
        /// </summary>
        /// <param name="source">指定バイト配列.</param>
		public UnitSerialNo( byte[] source )
		{
            this.data = new byte[ 8 ];

            // Null leaves all eight bytes zero; a shorter source is zero-padded and a longer one
            // contributes only its first eight bytes.
            if ( source != null ) {
                for ( int i = 0; i < this.data.Length; ++i ) {
                    this.data[ i ] = ( i < source.Length ? source[ i ] : ( byte )0x00 );
                }
            }
        }

        /// <summary>
        /// 引数付きコンストラクタ.
        /// </summary>
        /// <param name="u1">前half-word.</param>
        /// <param name="u2">中half-word.</param>
        /// <param name="u3">後half-word.</param>
		public UnitSerialNo( ushort u1, ushort u2, ushort u3 )
		{
            this.data = new byte[ 8 ];
            // Each word takes two bytes in platform order at offsets 0, 2 and 4, and bytes 6 and 7
            // stay zero; on little-endian, u1 = 0x1234 gives data[0] = 0x34 and data[1] = 0x12.
            byte[] d1 = BitConverter.GetBytes( u1 );
            byte[] d2 = BitConverter.GetBytes( u2 );
            byte[] d3 = BitConverter.GetBytes( u3 );
            Array.Copy( d1, 0, this.data, 0, 2 );
            Array.Copy( d2, 0, this.data, 2, 2 );
            Array.Copy( d3, 0, this.data, 4, 2 );
        }

        /// <summary>
        /// 引数付きコンストラクタ.
        /// </summary>
        /// <param name="b1">byte1.</param>
        /// <param name="b2">byte2.</param>
        /// <param name="b3">byte3.</param>
        /// <param name="b4">byte4.</param>
        /// <param name="b5">byte5.</param>
        /// <param name="b6">byte6.</param>
        public UnitSerialNo( byte b1, byte b2, byte b3, byte b4, byte b5, byte b6 )
        {
            // The top two bytes are zero, so the value is always below 2^48 and non-negative.
            this.data = new byte[] { b1, b2, b3, b4, b5, b6, 0x00, 0x00 };
        }

        /// <summary>
        /// この文字列の表現を返します.
        /// </summary>
        /// <returns>文字列.</returns>
		public override string ToString()
		{
            // Hex without leading zeros, so a value of 10 prints as "A". A value with the top bit
            // set can come only from the byte-array constructor or writes through RawData, and
            // prints as a 16-digit two's-complement string.
            return Convert.ToString( BitConverter.ToInt64( this.data, 0 ), 16 ).ToUpperInvariant();
		}

        /// <summary>
        /// 指定自身が指定のオブジェクトと等しいかを判定する.
        /// </summary>
        /// <param name="other">指定のオブジェクト.</param>
        /// <returns>判定結果(true:等しい/false:等しくない).</returns>
		public bool Equals( UnitSerialNo other )
		{
            // Two serials are equal when their eight bytes read as the same 64-bit value.
            return this.Value == other.Value;
        }

        /// <summary>
        /// 指定のオブジェクトと比較し，同じか大小を判定する.
        /// </summary>
        /// <param name="other">指定のオブジェクト.</param>
        /// <returns>判定結果(0:等しい/1:より大きい/-1:より小さい).</returns>
		public int CompareTo( UnitSerialNo other )
		{
			// The sign of the difference becomes 1, 0 or -1; for example, 5 against 3 gives 2 and
			// so returns 1.
			long result = this.Value - other.Value;

            return ( ( 0 < result ) ? 1 : ( ( result == 0 ) ? 0 : -1 ) );
        }

        /// <summary>
        /// 指定のオブジェクトと比較し，同じか大小を判定する.
        /// </summary>
        /// <param name="obj">指定のオブジェクト.</param>
        /// <returns>判定結果(0:等しい/1:より大きい/-1:より小さい).</returns>
        public int CompareTo( object obj )
        {
            // The exact type check rejects derived types as well as null, both with
            // ArgumentException.
            if ( ( null == obj ) || ( obj.GetType() != typeof( UnitSerialNo ) ) ) {
                throw new ArgumentException();
            }
            return this.CompareTo( ( UnitSerialNo )obj );
        }
	}
}
