/*
 * Wraps one BikeType and computes its supported units, genre, function set and full unit list
 * once, in the constructor, so later reads do not repeat the reflection and LINQ work. The
 * filtering properties build their subsets from the cached SupportedUnits each time they are read.
 */
using System.Linq;

namespace Torvofen.EtubeDataLinks {

	/// <summary>
	/// BikeTypeのwrapperクラス。
	/// 
	/// BikeTypeに対する処理は、本クラスを介して行われる。
	/// 
	/// </summary>
	public class BikeTypeWrapper {

        public BikeType BikeType { get; private set; }
        public System.Collections.Generic.IEnumerable<UnitSpec> SupportedUnits { get; private set; }
        public Genre SupportedGenre { get; private set; }
        public MasterFunc SupportedFunc { get; private set; }
        public System.Collections.Generic.IEnumerable<UnitSpec> SupportedAllUnits { get; private set; }

		/// <summary>
		/// Specification絞込み用のRead-only Property
		/// 
		/// {Master:true}な機種を絞込んだリストを提供する。
		/// </summary>
		public System.Collections.Generic.IEnumerable<UnitSpec> MasterUnitSpecs {
			get {
				// The filter runs again on every read; the stored array itself is never changed.
				return SupportedUnits.Where ((UnitSpec s) => s.IsMaster);
			}
		}

		/// <summary>
		/// Specification絞込み用のRead-only Property
		/// 
		/// {WithChargerSocket:true}な機種を絞込んだリストを提供する。
		/// </summary>
		public System.Collections.Generic.IEnumerable<UnitSpec> WithChargerSocketUnitSpecs {
			get {
				// HasFlag is true when the ChargerSocket bit is set in DefinedKeyFunc, whatever
				// other bits are also set.
				return SupportedUnits.Where ((UnitSpec s) => s.DefinedKeyFunc.HasFlag (KeyFunc.ChargerSocket));
			}
		}

		/// <summary>
		/// Specification絞込み用のRead-only Property
		/// 
		/// {WithChargerSocket:true}な機種のModelNoを連結した文字列を提供する。
		/// </summary>
		public string WithChargerSocketModelNoes {
			get {
				// The model numbers of the charger-socket units are joined into one string by
				// Unit.GetJoinedModelNo.
				return Unit.GetJoinedModelNo(WithChargerSocketUnitSpecs.Select((UnitSpec u)=>u.ModelNo));				
			}
		}

		/// <summary>
		/// The wrapped BikeType plays no part here. ST and SW allow 6 units, Unknown and Other
		/// allow 0, and every other category allows 1.
		/// </summary>
		public int GetMaxUnitConnectableCount(UnitCategory cate)
		{
			switch (cate) {
			case UnitCategory.ST:
			case UnitCategory.SW:
                    return 6;
			case UnitCategory.Unknown:
			case UnitCategory.Other:
				return 0;
			default:
				return 1;
			}
		}

        public override string ToString()
        {
            return BikeType.ToStringEx();
        }

        /// <summary>
        /// The parameterless form wraps BikeType.Unknown, so every support list holds whatever the
        /// Unknown value's lookups return.
        /// </summary>
        public BikeTypeWrapper()
            : this(BikeType.Unknown)
        {
        }

        public BikeTypeWrapper( BikeType bt )
        {
			this.BikeType = bt;
            // ToArray runs the query now, so the stored enumerable is not re-run, with its
            // reflection, each time it is enumerated.
            this.SupportedUnits = bt.GetSupportedUnits().
                Select(t => t.Item1).ToArray();

            this.SupportedGenre = bt.GetSupportedGenre();

            this.SupportedFunc = bt.GetSupportedFunc();

            this.SupportedAllUnits = bt.GetSupportedAllUnits().
                Select(t => t.Item1).ToArray();


        }
	}
}
