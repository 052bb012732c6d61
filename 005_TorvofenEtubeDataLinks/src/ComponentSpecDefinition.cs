/*
 * Describes, for each bike component type, which unit specs it supports and how many units of each
 * category may connect. The base class returns neutral defaults. Each subclass supplies a static
 * list of supported specs and its own per-category limits. The derived properties (categories,
 * masters, SmBcr2-connectable specs) all filter SupportedUnits, so a subclass changes them just by
 * overriding that one list. The From factory picks the subclass for a ComponentType. The two unit
 * classes at the end each build one static dummy spec and hand it to every instance.
 */
using System.Collections.Generic;
using System.Linq;
using Torvofen.EtubeData;

namespace Torvofen.EtubeDataLinks
{
	public class ComponentSpec
	{
		public virtual ComponentType ComponentType
		{
			get { return ComponentType.NothingSelected; }
		}

		public virtual IEnumerable<UnitSpec> SupportedUnits
		{
			get { return Enumerable.Empty<UnitSpec>(); }
		}

		public virtual IEnumerable<UnitCategory> SupportedUnitCategories
		{
			// Lazily re-evaluated on each enumeration; Distinct collapses repeats, so specs in
			// categories ST, ST, SW yield ST, SW.
			get { return SupportedUnits.Select(spec => spec.Category).Distinct(); }
		}

		public virtual IEnumerable<UnitSpec> MasterUnitSpecs
		{
			get { return SupportedUnits.Where(s => s.IsMaster); }
		}

		public virtual IEnumerable<UnitSpec> SmBcr2DirectConnectableUnitSpecs
		{
			get { return SupportedUnits.Where(s => s.HasSmBcr2Connector); }
		}


		public string JoinedSmBcr2ConnectableModelNoes
		{
			// Collects the ModelNo of every spec with an SmBcr2 connector and joins them through
			// Unit.GetJoinedModelNo; on the base class the sequence is empty.
			get { return Unit.GetJoinedModelNo(SmBcr2DirectConnectableUnitSpecs.Select(u => u.ModelNo)); }
		}


		/// <summary>
		/// The base allows zero units in every category, so a plain ComponentSpec accepts nothing.
		/// </summary>
		public virtual int GetMaxUnitConnectableCount(UnitCategory cate)
		{
			return 0;
		}

		#region ComponentSpec
		/// <summary>
		/// Creates a new instance on each call; NothingSelected and any unlisted type return null,
		/// so callers must check before use.
		/// </summary>
		public static ComponentSpec From(ComponentType type)
		{
			switch (type)
			{
				case ComponentType.Road:
					return new RoadComponentSpec();
				case ComponentType.MOUNTAIN:
					return new MTBComponentSpec();
				case ComponentType.COMFORT:
					return new ComfortComponentSpec();
				case ComponentType.E_BIKE:
					return new EBikeComponentSpec();
				default:
					return null;
			}
		}
		#endregion
	}

	public class ComfortComponentSpec : ComponentSpec
	{
		public override ComponentType ComponentType
		{
			get { return ComponentType.COMFORT; }
		}

		/// <summary>
		/// Shared by all instances and returned as is by SupportedUnits, so its order is the order
		/// the derived properties enumerate in.
		/// </summary>
		private static List<UnitSpec> supportedUnits = new List<UnitSpec>() 
		{
			SmBmr1Unit.Spec,
			SmBmr2Unit.Spec,
			SmBtr2Unit.Spec,
			ScS705Unit.Spec,
			St6770LUnit.Spec,
			St6770RUnit.Spec,
			St9070LUnit.Spec,
			St9070RUnit.Spec,
			St9071LUnit.Spec,
			St9071RUnit.Spec,
			St6870LUnit.Spec,
			St6870RUnit.Spec,
			St6871LUnit.Spec,
			St6871RUnit.Spec,
			StR785LUnit.Spec,
			StR785RUnit.Spec,
			StS705Unit.Spec,
			SwR600Unit.Spec,
			SwR671LUnit.Spec,
			SwR671RUnit.Spec,
			Sw9071LUnit.Spec,
			Sw9071RUnit.Spec,
			SwS705Unit.Spec,
			MuS705Unit.Spec,
		};

		public override IEnumerable<UnitSpec> SupportedUnits
		{
			get { return supportedUnits; }
		}

		/// <summary>
		/// ST and SW allow up to six units, Unknown and Other none, every other category exactly
		/// one; for example ST gives 6, Other gives 0.
		/// </summary>
		public override int GetMaxUnitConnectableCount(UnitCategory cate)
		{
			switch (cate)
			{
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
	}

	public class EBikeComponentSpec : ComponentSpec
	{
		public override ComponentType ComponentType
		{
			get { return ComponentType.E_BIKE; }
		}

		/// <summary>
		/// The same ST/SW/Unknown/Other limits as the comfort spec apply to this shorter list.
		/// </summary>
		private static List<UnitSpec> supportedUnits = new List<UnitSpec>()
		{
			DuE6000Unit.Spec,
			ScE6000Unit.Spec,
			SwE6000LUnit.Spec,
			SwE6000RUnit.Spec,
			SwS705Unit.Spec,
			MuS705Unit.Spec,
		};

		public override IEnumerable<UnitSpec> SupportedUnits
		{
			get { return supportedUnits; }
		}

		public override int GetMaxUnitConnectableCount(UnitCategory cate)
		{
			switch (cate)
			{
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
	}

	public class RoadComponentSpec : ComponentSpec
	{
		public override ComponentType ComponentType
		{
			get { return ComponentType.Road; }
		}

		/// <summary>
		/// The blank line splits the list into two groups; the split has no effect on lookups, only
		/// list order matters.
		/// </summary>
		private static List<UnitSpec> supportedUnits = new List<UnitSpec>() 
		{
			SmBmr1Unit.Spec,
			SmBmr2Unit.Spec,
			SmBtr2Unit.Spec,
			St6770LUnit.Spec,
			St6770RUnit.Spec,
			St9070LUnit.Spec,
			St9070RUnit.Spec,
			St9071LUnit.Spec,
			St9071RUnit.Spec,
			StS705Unit.Spec,
			SwR600Unit.Spec,
			SwR671LUnit.Spec,
			SwR671RUnit.Spec,
			Sw9071LUnit.Spec,
			Sw9071RUnit.Spec,
			SwS705Unit.Spec,
			SmEw67AEUnit.Spec,
			SmEw90AUnit.Spec,
			SmEw90BUnit.Spec,
			Fd6770Unit.Spec,
			Fd9070Unit.Spec,
			Rd6770Unit.Spec,
			Rd9070Unit.Spec,

			St6870LUnit.Spec,
			St6870RUnit.Spec,
			St6871LUnit.Spec,
			St6871RUnit.Spec,
			StR785LUnit.Spec,
			StR785RUnit.Spec,
			Fd6870Unit.Spec,
			Rd6870SSUnit.Spec,
			Rd6870GSUnit.Spec,
			ScS705Unit.Spec,
			SmEww01Unit.Spec,
		};

		public override IEnumerable<UnitSpec> SupportedUnits
		{
			get { return supportedUnits; }
		}

		public override int GetMaxUnitConnectableCount(UnitCategory cate)
		{
			switch (cate)
			{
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
	}

	public class MTBComponentSpec : ComponentSpec
	{
		public override ComponentType ComponentType
		{
			get { return ComponentType.MOUNTAIN; }
		}

		private static List<UnitSpec> supportedUnits = new List<UnitSpec>() 
		{
			SmBmr1Unit.Spec,
			SmBmr2Unit.Spec,
			SwRl70Unit.Spec,
			SmMu70Unit.Spec,
			SmMu75Unit.Spec,
		};

		public override IEnumerable<UnitSpec> SupportedUnits
		{
			get { return supportedUnits; }
		}

		/// <summary>
		/// ST and SW are not special-cased here, so they fall through to the default limit of one
		/// unit.
		/// </summary>
		public override int GetMaxUnitConnectableCount(UnitCategory cate)
		{
			switch (cate)
			{
				case UnitCategory.Unknown:
				case UnitCategory.Other:
					return 0;
				default:
					return 1;
			}
		}
	}


	public class SwRl70LUnit : Unit
	{
		private static UnitSpec l70Spec;
		/// <summary>
		/// The static constructor runs once per type before first use, so every SwRl70LUnit shares
		/// this one spec.
		/// </summary>
		static SwRl70LUnit() 
		{
			l70Spec = new UnitSpec
			{
				SeriesNo = 3,
				UnitNo = 0xFF,
				ModelNo = "Control switch (FOX #820-00-878) on side L",
				ShortModelNo = "L70",
				IsDummy = true,
			};
		}

		/// <summary>
		/// The slot number goes to the base Unit constructor, then the shared dummy spec replaces
		/// whatever spec the base set.
		/// </summary>
		public SwRl70LUnit(byte slotNo) : base(slotNo)
		{
			spec = l70Spec; // special controll 
		}

		public static UnitSpec Spec
		{
			get { return l70Spec; }
		}
	}

	public class SwRl70RUnit : Unit
	{
		private static UnitSpec r70Spec;
		/// <summary>
		/// Mirrors the L class, with its own ModelNo and ShortModelNo but the same SeriesNo, UnitNo
		/// and dummy flag.
		/// </summary>
		static SwRl70RUnit() 
		{
			r70Spec = new UnitSpec
			{
				SeriesNo = 3,
				UnitNo = 0xFF,
				ModelNo = "Control switch (FOX #820-00-878) on side R",
				ShortModelNo = "R70",
				IsDummy = true,
			};
		}

		public SwRl70RUnit(byte slotNo) : base(slotNo)
		{
			spec = r70Spec; // special controll 
		}

		/// <summary>
		/// Gives access to the spec without an instance, as the component specs do when they list
		/// supported units.
		/// </summary>
		public static UnitSpec Spec
		{
			get { return r70Spec; }
		}
	}
}
