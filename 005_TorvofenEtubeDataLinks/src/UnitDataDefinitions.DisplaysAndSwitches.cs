/*
 * Builds, for groups of unit types, a table that links unit data definition items to acquisition
 * events. Every builder follows the same pattern. A new dictionary gets two entries, each keyed by
 * a bitwise OR of several UnitDataAcquisitionEvent values. The connection and preset-applying key
 * maps to the unit's settings items, then its use-history items, then its failure-history items.
 * The customize, preset-applied and warranty key maps to the settings items alone. Many item
 * collections are shared between builders, so several unit families get the same items, and the
 * attribute on each builder lists the unit types it covers.
 */
using System;
using System.Collections.Generic;

using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks {
	public static partial class UnitDataDefinitions {

		#region ScMt800

		/// <summary>
		/// Both types listed in Units share this one definition, so any change to the lists below
		/// applies to both of them.
		/// </summary>
		[UnitDataDefinition(
			Units = new Type[] { typeof(ScMt800Unit), typeof(ScM9051Unit) }
		)]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateScMt800UnitDataDefinition() {

			// A new dictionary is made on every call, so separate callers never get the same
			// instance, and nothing is cached in this method.
			var dict = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

			{
				// The braces scope list, value and key to this block so the second block can reuse
				// the same names. AddRange keeps insertion order, so the combined list holds every
				// settings item first, then every use-history item, then every failure-history
				// item.
				var list = new List<UnitDataDefinitionItem>();
				list.AddRange(ScMt800UnitDataDefinitionSetting2);
				list.AddRange(ScMt800UnitDataDefinitionUseHistory);
				list.AddRange(ScMt800UnitDataDefinitionFailureHistory);

				// value is the same List reference, not a copy, so the dictionary stores this list
				// object itself.
				var value = list;

				// The five flags are ORed into a single key value, so this entry is stored once
				// under the combined value and not once per event. None of these five event names
				// appears in the second key.
				var key =
					UnitDataAcquisitionEvent.ConnectionCompleted |
					UnitDataAcquisitionEvent.SingleConnectionCompleted |
					UnitDataAcquisitionEvent.PresetApplying |
					UnitDataAcquisitionEvent.PresetOemApplying |
					UnitDataAcquisitionEvent.NoCompatibility;
				// The indexer assignment replaces an existing entry with an equal key instead of
				// throwing as Add would. Both entries survive while the two combined keys differ,
				// but if edits ever made them equal, the second block would silently overwrite
				// this one.
				dict[key] = value;
			}

			{
				// This entry holds only settings items, with no history for these events. It gets
				// its own List, so changing one entry's list leaves the other unchanged, even
				// though both take their elements from the same settings collection.
				var list = new List<UnitDataDefinitionItem>();
				list.AddRange(ScMt800UnitDataDefinitionSetting2);

				var value = list;

				// Dictionary compares keys by equality. A lookup with only one of these events,
				// for example PresetApplied alone, matches this entry only if that value equals
				// the whole combined key.
				var key =
					UnitDataAcquisitionEvent.CustomizeCompleted |
					UnitDataAcquisitionEvent.PresetApplied |
					UnitDataAcquisitionEvent.PresetOemApplied |
					UnitDataAcquisitionEvent.WarrantyUpdating |
					UnitDataAcquisitionEvent.WarrantyCompleted;
				dict[key] = value;
			}

			// The returned dictionary always has exactly two entries.
			return dict;
		}

		/// <summary>
		/// ScM9050Unit reuses the ScMt800 settings collection but has its own use-history and
		/// failure-history collections. Its second entry therefore has the same content as the
		/// ScMt800 one.
		/// </summary>
		[UnitDataDefinition(
			Units = new Type[] { typeof(ScM9050Unit) }
		)]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateScM9050UnitDataDefinition() {

			var dict = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

			{
				var list = new List<UnitDataDefinitionItem>();
				// Settings come from ScMt800UnitDataDefinitionSetting2, so editing that collection
				// also changes what this unit gets.
				list.AddRange(ScMt800UnitDataDefinitionSetting2);
				list.AddRange(ScM9050UnitDataDefinitionUseHistory);
				list.AddRange(ScM9050UnitDataDefinitionFailureHistory);

				var value = list;

				var key =
					UnitDataAcquisitionEvent.ConnectionCompleted |
					UnitDataAcquisitionEvent.SingleConnectionCompleted |
					UnitDataAcquisitionEvent.PresetApplying |
					UnitDataAcquisitionEvent.PresetOemApplying |
					UnitDataAcquisitionEvent.NoCompatibility;
				dict[key] = value;
			}

			{
				var list = new List<UnitDataDefinitionItem>();
				list.AddRange(ScMt800UnitDataDefinitionSetting2);

				var value = list;

				var key =
					UnitDataAcquisitionEvent.CustomizeCompleted |
					UnitDataAcquisitionEvent.PresetApplied |
					UnitDataAcquisitionEvent.PresetOemApplied |
					UnitDataAcquisitionEvent.WarrantyUpdating |
					UnitDataAcquisitionEvent.WarrantyCompleted;
				dict[key] = value;
			}

			return dict;
		}

		/// <summary>
		/// ScE8000Unit uses three collections of its own, and none of them is used by any other
		/// builder in this file.
		/// </summary>
		[UnitDataDefinition(
			Units = new Type[] { typeof(ScE8000Unit) }
		)]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateScE8000UnitDataDefinition() {

			var dict = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

			{
				var list = new List<UnitDataDefinitionItem>();
				// Order is the same as everywhere else: settings, then use history, then failure
				// history.
				list.AddRange(ScE8000UnitDataDefinitionSetting2);
				list.AddRange(ScE8000UnitDataDefinitionUseHistory);
				list.AddRange(ScE8000UnitDataDefinitionFailureHistory);

				var value = list;

				var key =
					UnitDataAcquisitionEvent.ConnectionCompleted |
					UnitDataAcquisitionEvent.SingleConnectionCompleted |
					UnitDataAcquisitionEvent.PresetApplying |
					UnitDataAcquisitionEvent.PresetOemApplying |
					UnitDataAcquisitionEvent.NoCompatibility;
				dict[key] = value;
			}

			{
				var list = new List<UnitDataDefinitionItem>();
				list.AddRange(ScE8000UnitDataDefinitionSetting2);

				var value = list;

				var key =
					UnitDataAcquisitionEvent.CustomizeCompleted |
					UnitDataAcquisitionEvent.PresetApplied |
					UnitDataAcquisitionEvent.PresetOemApplied |
					UnitDataAcquisitionEvent.WarrantyUpdating |
					UnitDataAcquisitionEvent.WarrantyCompleted;
				dict[key] = value;
			}

			return dict;
		}

		#endregion ScMt800

		#region SwS705 series

		/// <summary>
		/// The SwS705 collections are the most reused in this file. The settings collection also
		/// feeds the SwR600, SwR671 and SwM8050 builders. The use-history collection also feeds
		/// Sw9071, SwR600 and SwR671, so edits to either reach all of those units.
		/// </summary>
		[UnitDataDefinition(
			Units = new Type[] { typeof(SwS705Unit) }
		)]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateSwS705UnitDataDefinition() {

			var dict = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

			{
				var list = new List<UnitDataDefinitionItem>();
				list.AddRange(SwS705UnitDataDefinitionSetting2);
				list.AddRange(SwS705UnitDataDefinitionUseHistory);
				list.AddRange(SwS705UnitDataDefinitionFailureHistory);

				var value = list;

				var key =
					UnitDataAcquisitionEvent.ConnectionCompleted |
					UnitDataAcquisitionEvent.SingleConnectionCompleted |
					UnitDataAcquisitionEvent.PresetApplying |
					UnitDataAcquisitionEvent.PresetOemApplying |
					UnitDataAcquisitionEvent.NoCompatibility;
				dict[key] = value;
			}

			{
				var list = new List<UnitDataDefinitionItem>();
				list.AddRange(SwS705UnitDataDefinitionSetting2);

				var value = list;

				var key =
					UnitDataAcquisitionEvent.CustomizeCompleted |
					UnitDataAcquisitionEvent.PresetApplied |
					UnitDataAcquisitionEvent.PresetOemApplied |
					UnitDataAcquisitionEvent.WarrantyUpdating |
					UnitDataAcquisitionEvent.WarrantyCompleted;
				dict[key] = value;
			}

			return dict;
		}

		/// <summary>
		/// SwE6000LUnit and SwE6000RUnit share one definition, built only from SwE6000 collections.
		/// </summary>
		[UnitDataDefinition(
			Units = new Type[] { typeof(SwE6000LUnit), typeof(SwE6000RUnit) }
		)]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateSwE6000UnitDataDefinition() {

			var dict = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

			{
				var list = new List<UnitDataDefinitionItem>();
				list.AddRange(SwE6000UnitDataDefinitionSetting2);
				list.AddRange(SwE6000UnitDataDefinitionUseHistory);
				list.AddRange(SwE6000UnitDataDefinitionFailureHistory);

				var value = list;

				var key =
					UnitDataAcquisitionEvent.ConnectionCompleted |
					UnitDataAcquisitionEvent.SingleConnectionCompleted |
					UnitDataAcquisitionEvent.PresetApplying |
					UnitDataAcquisitionEvent.PresetOemApplying |
					UnitDataAcquisitionEvent.NoCompatibility;
				dict[key] = value;
			}

			{
				var list = new List<UnitDataDefinitionItem>();
				list.AddRange(SwE6000UnitDataDefinitionSetting2);

				var value = list;

				var key =
					UnitDataAcquisitionEvent.CustomizeCompleted |
					UnitDataAcquisitionEvent.PresetApplied |
					UnitDataAcquisitionEvent.PresetOemApplied |
					UnitDataAcquisitionEvent.WarrantyUpdating |
					UnitDataAcquisitionEvent.WarrantyCompleted;
				dict[key] = value;
			}

			return dict;
		}

		/// <summary>
		/// Only SwM9050RUnit is covered here. SwM9050LUnit and SwM9050LAUnit use the next builder,
		/// which swaps in a different settings collection but keeps these two history collections.
		/// </summary>
		[UnitDataDefinition(
			Units = new Type[] { typeof(SwM9050RUnit) }
		)]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateSwM9050UnitDataDefinition() {

			var dict = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

			{
				var list = new List<UnitDataDefinitionItem>();
				list.AddRange(SwM9050UnitDataDefinitionSetting2);
				list.AddRange(SwM9050UnitDataDefinitionUseHistory);
				list.AddRange(SwM9050UnitDataDefinitionFailureHistory);

				var value = list;

				var key =
					UnitDataAcquisitionEvent.ConnectionCompleted |
					UnitDataAcquisitionEvent.SingleConnectionCompleted |
					UnitDataAcquisitionEvent.PresetApplying |
					UnitDataAcquisitionEvent.PresetOemApplying |
					UnitDataAcquisitionEvent.NoCompatibility;
				dict[key] = value;
			}

			{
				var list = new List<UnitDataDefinitionItem>();
				list.AddRange(SwM9050UnitDataDefinitionSetting2);

				var value = list;

				var key =
					UnitDataAcquisitionEvent.CustomizeCompleted |
					UnitDataAcquisitionEvent.PresetApplied |
					UnitDataAcquisitionEvent.PresetOemApplied |
					UnitDataAcquisitionEvent.WarrantyUpdating |
					UnitDataAcquisitionEvent.WarrantyCompleted;
				dict[key] = value;
			}

			return dict;
		}

		[UnitDataDefinition(
			Units = new Type[] { typeof(SwM9050LUnit), typeof(SwM9050LAUnit) }
		)]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateSwM9050LUnitDataDefinition() {

			var dict = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

			{
				var list = new List<UnitDataDefinitionItem>();
				// Settings come from SwM9050LUnitDataDefinitionSetting2 while both history
				// collections are the SwM9050 ones. This definition differs from the preceding one
				// only in its settings items.
				list.AddRange(SwM9050LUnitDataDefinitionSetting2);
				list.AddRange(SwM9050UnitDataDefinitionUseHistory);
				list.AddRange(SwM9050UnitDataDefinitionFailureHistory);

				var value = list;

				var key =
					UnitDataAcquisitionEvent.ConnectionCompleted |
					UnitDataAcquisitionEvent.SingleConnectionCompleted |
					UnitDataAcquisitionEvent.PresetApplying |
					UnitDataAcquisitionEvent.PresetOemApplying |
					UnitDataAcquisitionEvent.NoCompatibility;
				dict[key] = value;
			}

			{
				var list = new List<UnitDataDefinitionItem>();
				// The second entry therefore differs from the SwM9050RUnit one, because each uses
				// a different settings collection.
				list.AddRange(SwM9050LUnitDataDefinitionSetting2);

				var value = list;

				var key =
					UnitDataAcquisitionEvent.CustomizeCompleted |
					UnitDataAcquisitionEvent.PresetApplied |
					UnitDataAcquisitionEvent.PresetOemApplied |
					UnitDataAcquisitionEvent.WarrantyUpdating |
					UnitDataAcquisitionEvent.WarrantyCompleted;
				dict[key] = value;
			}

			return dict;
		}

		/// <summary>
		/// Sw9071 mixes sources: it has its own settings and failure history but takes its use
		/// history from SwS705.
		/// </summary>
		[UnitDataDefinition(
			Units = new Type[] { typeof(Sw9071LUnit), typeof(Sw9071RUnit) }
		)]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateSw9071UnitDataDefinition() {

			var dict = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

			{
				var list = new List<UnitDataDefinitionItem>();
				list.AddRange(Sw9071UnitDataDefinitionSetting2);
				// Because of this borrowed use history, the combined list reads Sw9071 settings,
				// SwS705 use history, Sw9071 failure history, in that order.
				list.AddRange(SwS705UnitDataDefinitionUseHistory);
				list.AddRange(Sw9071UnitDataDefinitionFailureHistory);

				var value = list;

				var key =
					UnitDataAcquisitionEvent.ConnectionCompleted |
					UnitDataAcquisitionEvent.SingleConnectionCompleted |
					UnitDataAcquisitionEvent.PresetApplying |
					UnitDataAcquisitionEvent.PresetOemApplying |
					UnitDataAcquisitionEvent.NoCompatibility;
				dict[key] = value;
			}

			{
				var list = new List<UnitDataDefinitionItem>();
				list.AddRange(Sw9071UnitDataDefinitionSetting2);

				var value = list;

				var key =
					UnitDataAcquisitionEvent.CustomizeCompleted |
					UnitDataAcquisitionEvent.PresetApplied |
					UnitDataAcquisitionEvent.PresetOemApplied |
					UnitDataAcquisitionEvent.WarrantyUpdating |
					UnitDataAcquisitionEvent.WarrantyCompleted;
				dict[key] = value;
			}

			return dict;
		}

		/// <summary>
		/// SwR600Unit differs from SwS705Unit only in its failure-history collection. Its settings
		/// and use history are the SwS705 ones, so its second entry has the same content as the
		/// SwS705 one.
		/// </summary>
		[UnitDataDefinition(
			Units = new Type[] { typeof(SwR600Unit) }
		)]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateSwR600UnitDataDefinition() {

			var dict = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

			{
				var list = new List<UnitDataDefinitionItem>();
				list.AddRange(SwS705UnitDataDefinitionSetting2);
				list.AddRange(SwS705UnitDataDefinitionUseHistory);
				list.AddRange(SwR600UnitDataDefinitionFailureHistory);

				var value = list;

				var key =
					UnitDataAcquisitionEvent.ConnectionCompleted |
					UnitDataAcquisitionEvent.SingleConnectionCompleted |
					UnitDataAcquisitionEvent.PresetApplying |
					UnitDataAcquisitionEvent.PresetOemApplying |
					UnitDataAcquisitionEvent.NoCompatibility;
				dict[key] = value;
			}

			{
				var list = new List<UnitDataDefinitionItem>();
				list.AddRange(SwS705UnitDataDefinitionSetting2);

				var value = list;

				var key =
					UnitDataAcquisitionEvent.CustomizeCompleted |
					UnitDataAcquisitionEvent.PresetApplied |
					UnitDataAcquisitionEvent.PresetOemApplied |
					UnitDataAcquisitionEvent.WarrantyUpdating |
					UnitDataAcquisitionEvent.WarrantyCompleted;
				dict[key] = value;
			}

			return dict;
		}

		/// <summary>
		/// SwR671 combines SwS705 settings and use history with the Sw9071 failure history, so it
		/// has no collection of its own.
		/// </summary>
		[UnitDataDefinition(
			Units = new Type[] { typeof(SwR671LUnit), typeof(SwR671RUnit) }
		)]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateSwR671UnitDataDefinition() {

			var dict = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

			{
				var list = new List<UnitDataDefinitionItem>();
				list.AddRange(SwS705UnitDataDefinitionSetting2);
				list.AddRange(SwS705UnitDataDefinitionUseHistory);
				// The failure history here is the Sw9071 one, so edits to
				// Sw9071UnitDataDefinitionFailureHistory affect both the Sw9071 and SwR671 types.
				list.AddRange(Sw9071UnitDataDefinitionFailureHistory);

				var value = list;

				var key =
					UnitDataAcquisitionEvent.ConnectionCompleted |
					UnitDataAcquisitionEvent.SingleConnectionCompleted |
					UnitDataAcquisitionEvent.PresetApplying |
					UnitDataAcquisitionEvent.PresetOemApplying |
					UnitDataAcquisitionEvent.NoCompatibility;
				dict[key] = value;
			}

			{
				var list = new List<UnitDataDefinitionItem>();
				list.AddRange(SwS705UnitDataDefinitionSetting2);

				var value = list;

				var key =
					UnitDataAcquisitionEvent.CustomizeCompleted |
					UnitDataAcquisitionEvent.PresetApplied |
					UnitDataAcquisitionEvent.PresetOemApplied |
					UnitDataAcquisitionEvent.WarrantyUpdating |
					UnitDataAcquisitionEvent.WarrantyCompleted;
				dict[key] = value;
			}

			return dict;
		}

		#endregion SwS705 series

		#region SwM8050 series

		/// <summary>
		/// SwM8050RUnit takes its settings from SwS705 and both histories from SwM8050. Its second
		/// entry therefore matches the SwS705, SwR600 and SwR671 ones in content.
		/// </summary>
		[UnitDataDefinition(
			Units = new Type[] { typeof(SwM8050RUnit) }
		)]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateSwM8050UnitDataDefinition() {

			var dict = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

			{
				var list = new List<UnitDataDefinitionItem>();
				list.AddRange(SwS705UnitDataDefinitionSetting2);
				list.AddRange(SwM8050UnitDataDefinitionUseHistory);
				list.AddRange(SwM8050UnitDataDefinitionFailureHistory);

				var value = list;

				var key =
					UnitDataAcquisitionEvent.ConnectionCompleted |
					UnitDataAcquisitionEvent.SingleConnectionCompleted |
					UnitDataAcquisitionEvent.PresetApplying |
					UnitDataAcquisitionEvent.PresetOemApplying |
					UnitDataAcquisitionEvent.NoCompatibility;
				dict[key] = value;
			}

			{
				var list = new List<UnitDataDefinitionItem>();
				list.AddRange(SwS705UnitDataDefinitionSetting2);

				var value = list;

				var key =
					UnitDataAcquisitionEvent.CustomizeCompleted |
					UnitDataAcquisitionEvent.PresetApplied |
					UnitDataAcquisitionEvent.PresetOemApplied |
					UnitDataAcquisitionEvent.WarrantyUpdating |
					UnitDataAcquisitionEvent.WarrantyCompleted;
				dict[key] = value;
			}

			return dict;
		}

		[UnitDataDefinition(
			Units = new Type[] { typeof(SwM8050LUnit), typeof(SwM8050LAUnit) }
		)]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateSwM8050LUnitDataDefinition() {

			var dict = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

			{
				var list = new List<UnitDataDefinitionItem>();
				// The three builders in this region all use the SwM8050 use-history and
				// failure-history collections, and they differ only in their settings collection.
				list.AddRange(SwM8050LUnitDataDefinitionSetting2);
				list.AddRange(SwM8050UnitDataDefinitionUseHistory);
				list.AddRange(SwM8050UnitDataDefinitionFailureHistory);

				var value = list;

				var key =
					UnitDataAcquisitionEvent.ConnectionCompleted |
					UnitDataAcquisitionEvent.SingleConnectionCompleted |
					UnitDataAcquisitionEvent.PresetApplying |
					UnitDataAcquisitionEvent.PresetOemApplying |
					UnitDataAcquisitionEvent.NoCompatibility;
				dict[key] = value;
			}

			{
				var list = new List<UnitDataDefinitionItem>();
				list.AddRange(SwM8050LUnitDataDefinitionSetting2);

				var value = list;

				var key =
					UnitDataAcquisitionEvent.CustomizeCompleted |
					UnitDataAcquisitionEvent.PresetApplied |
					UnitDataAcquisitionEvent.PresetOemApplied |
					UnitDataAcquisitionEvent.WarrantyUpdating |
					UnitDataAcquisitionEvent.WarrantyCompleted;
				dict[key] = value;
			}

			return dict;
		}

		/// <summary>
		/// SwE8000LUnit and SwE8000LSUnit get their own settings collection but the SwM8050 history
		/// collections.
		/// </summary>
		[UnitDataDefinition(
			Units = new Type[] { typeof(SwE8000LUnit), typeof(SwE8000LSUnit) }
		)]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateSwE8000LUnitDataDefinition() {

			var dict = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

			{
				var list = new List<UnitDataDefinitionItem>();
				list.AddRange(SwE8000LUnitDataDefinitionSetting2);
				// Use history and failure history here are the SwM8050 collections, which are
				// shared with both other builders in this region.
				list.AddRange(SwM8050UnitDataDefinitionUseHistory);
				list.AddRange(SwM8050UnitDataDefinitionFailureHistory);

				var value = list;

				var key =
					UnitDataAcquisitionEvent.ConnectionCompleted |
					UnitDataAcquisitionEvent.SingleConnectionCompleted |
					UnitDataAcquisitionEvent.PresetApplying |
					UnitDataAcquisitionEvent.PresetOemApplying |
					UnitDataAcquisitionEvent.NoCompatibility;
				dict[key] = value;
			}

			{
				var list = new List<UnitDataDefinitionItem>();
				list.AddRange(SwE8000LUnitDataDefinitionSetting2);

				var value = list;

				var key =
					UnitDataAcquisitionEvent.CustomizeCompleted |
					UnitDataAcquisitionEvent.PresetApplied |
					UnitDataAcquisitionEvent.PresetOemApplied |
					UnitDataAcquisitionEvent.WarrantyUpdating |
					UnitDataAcquisitionEvent.WarrantyCompleted;
				dict[key] = value;
			}

			return dict;
		}

		#endregion SwM8050 series

		#region SwR9150 series

		/// <summary>
		/// One definition covers four unit types, the L and R types of SwR9150 and SwR9160, and all
		/// four use only SwR9150 collections.
		/// </summary>
		[UnitDataDefinition(
			Units = new Type[] { typeof(SwR9150LUnit), typeof(SwR9150RUnit), typeof(SwR9160LUnit), typeof(SwR9160RUnit) }
		)]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateSwR9150UnitDataDefinition() {

			var dict = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

			{
				var list = new List<UnitDataDefinitionItem>();
				list.AddRange(SwR9150UnitDataDefinitionSetting2);
				list.AddRange(SwR9150UnitDataDefinitionUseHistory);
				list.AddRange(SwR9150UnitDataDefinitionFailureHistory);

				var value = list;

				var key =
					UnitDataAcquisitionEvent.ConnectionCompleted |
					UnitDataAcquisitionEvent.SingleConnectionCompleted |
					UnitDataAcquisitionEvent.PresetApplying |
					UnitDataAcquisitionEvent.PresetOemApplying |
					UnitDataAcquisitionEvent.NoCompatibility;
				dict[key] = value;
			}

			{
				var list = new List<UnitDataDefinitionItem>();
				list.AddRange(SwR9150UnitDataDefinitionSetting2);

				var value = list;

				var key =
					UnitDataAcquisitionEvent.CustomizeCompleted |
					UnitDataAcquisitionEvent.PresetApplied |
					UnitDataAcquisitionEvent.PresetOemApplied |
					UnitDataAcquisitionEvent.WarrantyUpdating |
					UnitDataAcquisitionEvent.WarrantyCompleted;
				dict[key] = value;
			}

			return dict;
		}

		/// <summary>
		/// Three unit types share the SwE6010 collections, and none of these collections appears in
		/// another builder in this file.
		/// </summary>
		[UnitDataDefinition(
			Units = new Type[] { typeof(SwE6010LUnit), typeof(SwE6010LSUnit), typeof(SwE6010RUnit) }
		)]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateSwE6010UnitDataDefinition() {

			var dict = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

			{
				var list = new List<UnitDataDefinitionItem>();
				list.AddRange(SwE6010UnitDataDefinitionSetting2);
				list.AddRange(SwE6010UnitDataDefinitionUseHistory);
				list.AddRange(SwE6010UnitDataDefinitionFailureHistory);

				var value = list;

				var key =
					UnitDataAcquisitionEvent.ConnectionCompleted |
					UnitDataAcquisitionEvent.SingleConnectionCompleted |
					UnitDataAcquisitionEvent.PresetApplying |
					UnitDataAcquisitionEvent.PresetOemApplying |
					UnitDataAcquisitionEvent.NoCompatibility;
				dict[key] = value;
			}

			{
				var list = new List<UnitDataDefinitionItem>();
				list.AddRange(SwE6010UnitDataDefinitionSetting2);

				var value = list;

				var key =
					UnitDataAcquisitionEvent.CustomizeCompleted |
					UnitDataAcquisitionEvent.PresetApplied |
					UnitDataAcquisitionEvent.PresetOemApplied |
					UnitDataAcquisitionEvent.WarrantyUpdating |
					UnitDataAcquisitionEvent.WarrantyCompleted;
				dict[key] = value;
			}

			return dict;
		}

		#endregion SwR9150 series
		
		#region BmDn100 series

		/// <summary>
		/// BmDn100Unit uses only BmDn100 collections, in the same two-entry layout as the other
		/// builders.
		/// </summary>
		[UnitDataDefinition(
			Units = new Type[] { typeof(BmDn100Unit) }
		)]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateBmDn100UnitDataDefinition() {

			var dict = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();

			{
				var list = new List<UnitDataDefinitionItem>();
				list.AddRange(BmDn100UnitDataDefinitionSetting2);
				list.AddRange(BmDn100UnitDataDefinitionUseHistory);
				list.AddRange(BmDn100UnitDataDefinitionFailureHistory);

				var value = list;

				var key =
					UnitDataAcquisitionEvent.ConnectionCompleted |
					UnitDataAcquisitionEvent.SingleConnectionCompleted |
					UnitDataAcquisitionEvent.PresetApplying |
					UnitDataAcquisitionEvent.PresetOemApplying |
					UnitDataAcquisitionEvent.NoCompatibility;
				dict[key] = value;
			}

			{
				var list = new List<UnitDataDefinitionItem>();
				list.AddRange(BmDn100UnitDataDefinitionSetting2);

				var value = list;

				var key =
					UnitDataAcquisitionEvent.CustomizeCompleted |
					UnitDataAcquisitionEvent.PresetApplied |
					UnitDataAcquisitionEvent.PresetOemApplied |
					UnitDataAcquisitionEvent.WarrantyUpdating |
					UnitDataAcquisitionEvent.WarrantyCompleted;
				dict[key] = value;
			}

			// Both lists in the result are new List instances made on this call, so a caller that
			// changes them does not change later results.
			return dict;
		}

		#endregion BmDn100 series
	}

}
