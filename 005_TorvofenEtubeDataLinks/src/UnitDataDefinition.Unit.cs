/*
 * Builds, for each group of unit types named in its UnitDataDefinition attribute, a map from
 * combined acquisition events to the data items for that unit. Every method follows one pattern.
 * It fills a fresh list with a Setting2 sequence, then a use-history sequence, then a
 * failure-history sequence, and stores it under one key that ORs the connection,
 * single-connection, preset-applying, OEM-preset-applying and no-compatibility events. Most
 * methods then store a second, Setting2-only list under the customize, preset-applied,
 * OEM-preset-applied and warranty events. The FD-6770, EW-WU101, SM-EW90A and EW-RS910 methods
 * stop after the first entry. Several models add item sequences named for another model, so
 * editing one such sequence changes every definition that adds it.
 */
using System.Collections.Generic;

namespace Torvofen.EtubeDataLinks {

	/// <summary>
	/// ユニットごとのデータ仕様定義です。
	/// </summary>
	public static partial class UnitDataDefinitions {

		#region BTユニット

		#region BT-DN110

		/// <summary>
		/// BT-DN110 のデータ仕様定義を作成して返します。
		/// </summary>
		/// <returns>BT-DN110 のデータ仕様定義を返します。</returns>
		[UnitDataDefinition(Units = new[] { typeof(BtDn110Unit), })]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateBtDn110UnitDataDefinition() {
			// Each call creates a new dictionary and new lists, so callers get their own map;
			// nothing in these methods caches a result between calls.
			var dictionary = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();
			// The value under the connection-time key keeps the order of the AddRange calls. For
			// example, with 3 setting items, 2 use-history items and 1 failure-history item, the
			// list holds 6 items: indices 0 to 2 are settings, 3 to 4 are use history and 5 is
			// failure history.
			var items = new List<UnitDataDefinitionItem>();

			#region single support to general user (contains maintenance setting parameters, etc)

			// The Setting2 sequence is BmDn100UnitDataDefinitionSetting2 rather than one named for
			// BT-DN110, so any change to that field also changes both entries built here.
			items.AddRange(BmDn100UnitDataDefinitionSetting2);
			// If any field added here were null, AddRange would throw ArgumentNullException and
			// the method would return no dictionary.
			items.AddRange(BtDn110UnitDataDefinitionUseHistory);
			// AddRange does not remove duplicates, so an item present in two of these sequences
			// would appear twice in the list.
			items.AddRange(BtDn110UnitDataDefinitionFailureHistory);
			// The five events are ORed into one key value, so the dictionary gets a single entry
			// for the whole set rather than one entry per event.
			dictionary[
				UnitDataAcquisitionEvent.ConnectionCompleted
				| UnitDataAcquisitionEvent.SingleConnectionCompleted
				| UnitDataAcquisitionEvent.PresetApplying
				| UnitDataAcquisitionEvent.PresetOemApplying
				| UnitDataAcquisitionEvent.NoCompatibility
			] = items;

			#endregion

			#region customize or preset apply to general user

			// A new list is needed because the previous one is already stored as a dictionary
			// value. Clearing and reusing it would empty the connection-time entry as well.
			items = new List<UnitDataDefinitionItem>();
			// Only the setting items go under the post-change and warranty events; no use or
			// failure history is included here.
			items.AddRange(BmDn100UnitDataDefinitionSetting2);
			// This key names a different set of events from the first. Indexer assignment replaces
			// silently rather than throwing, so if the two ORed values were ever equal, this list
			// would overwrite the first.
			dictionary[
				UnitDataAcquisitionEvent.CustomizeCompleted
				| UnitDataAcquisitionEvent.PresetApplied
				| UnitDataAcquisitionEvent.PresetOemApplied
				| UnitDataAcquisitionEvent.WarrantyUpdating
				| UnitDataAcquisitionEvent.WarrantyCompleted
			] = items;

			#endregion

			// The caller receives the concrete lists typed as IEnumerable values, holding the
			// connection-time and post-change entries built above.
			return dictionary;
		}

		#endregion

		#endregion BTユニット




		#region FDユニット

		#region FD-M9050

		/// <summary>
		/// FD-M9050 のデータ仕様定義を作成して返します。
		/// </summary>
		/// <returns>FD-M9050 のデータ仕様定義を返します。</returns>
		[UnitDataDefinition(Units = new[] { typeof(FdM9050Unit), })]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateFdM9050UnitDataDefinition() {
			// Same two-entry pattern as BT-DN110, here for FdM9050Unit only.
			var dictionary = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();
			var items = new List<UnitDataDefinitionItem>();

			#region single support to general user (contains maintenance setting parameters, etc)

			// All three sequences are FD-M9050's own. FD-M9070 and FD-9070 also add this use
			// history, and FD-M9070 this failure history, so edits here reach those definitions
			// too.
			items.AddRange(FdM9050UnitDataDefinitionSetting2);
			items.AddRange(FdM9050UnitDataDefinitionUseHistory);
			items.AddRange(FdM9050UnitDataDefinitionFailureHistory);
			dictionary[
				UnitDataAcquisitionEvent.ConnectionCompleted
				| UnitDataAcquisitionEvent.SingleConnectionCompleted
				| UnitDataAcquisitionEvent.PresetApplying
				| UnitDataAcquisitionEvent.PresetOemApplying
				| UnitDataAcquisitionEvent.NoCompatibility
			] = items;

			#endregion

			#region customize or preset apply to general user

			// A fresh list again, so the connection-time entry stored above keeps its three
			// sequences.
			items = new List<UnitDataDefinitionItem>();
			items.AddRange(FdM9050UnitDataDefinitionSetting2);
			dictionary[
				UnitDataAcquisitionEvent.CustomizeCompleted
				| UnitDataAcquisitionEvent.PresetApplied
				| UnitDataAcquisitionEvent.PresetOemApplied
				| UnitDataAcquisitionEvent.WarrantyUpdating
				| UnitDataAcquisitionEvent.WarrantyCompleted
			] = items;

			#endregion

			// Returns both entries for FD-M9050.
			return dictionary;
		}

		#endregion

		#region FD-M9070

		/// <summary>
		/// FD-M9070 のデータ仕様定義を作成して返します。
		/// </summary>
		/// <returns>FD-M9070 のデータ仕様定義を返します。</returns>
		[UnitDataDefinition(Units = new[] { typeof(FdM9070Unit), })]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateFdM9070UnitDataDefinition() {
			// Mixes sources: the setting items are FD-M9070's own, while both history sequences
			// come from FD-M9050.
			var dictionary = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();
			var items = new List<UnitDataDefinitionItem>();

			#region single support to general user (contains maintenance setting parameters, etc)

			// FdM9070UnitDataDefinitionSetting2 is also added by the FD-M8070 method, in both of
			// its entries.
			items.AddRange(FdM9070UnitDataDefinitionSetting2);
			// Use and failure history are the FdM9050 sequences, so FD-M9070 lists the same
			// history items as FD-M9050.
			items.AddRange(FdM9050UnitDataDefinitionUseHistory);
			items.AddRange(FdM9050UnitDataDefinitionFailureHistory);
			dictionary[
				UnitDataAcquisitionEvent.ConnectionCompleted
				| UnitDataAcquisitionEvent.SingleConnectionCompleted
				| UnitDataAcquisitionEvent.PresetApplying
				| UnitDataAcquisitionEvent.PresetOemApplying
				| UnitDataAcquisitionEvent.NoCompatibility
			] = items;

			#endregion

			#region customize or preset apply to general user

			// Only the FD-M9070 setting items go under the post-change events, as in the other
			// two-entry methods.
			items = new List<UnitDataDefinitionItem>();
			items.AddRange(FdM9070UnitDataDefinitionSetting2);
			dictionary[
				UnitDataAcquisitionEvent.CustomizeCompleted
				| UnitDataAcquisitionEvent.PresetApplied
				| UnitDataAcquisitionEvent.PresetOemApplied
				| UnitDataAcquisitionEvent.WarrantyUpdating
				| UnitDataAcquisitionEvent.WarrantyCompleted
			] = items;

			#endregion

			// Returns both entries for FD-M9070.
			return dictionary;
		}

		#endregion

		#region FD-M8070

		/// <summary>
		/// FD-M8070 のデータ仕様定義を作成して返します。
		/// </summary>
		/// <returns>FD-M8070 のデータ仕様定義を返します。</returns>
		[UnitDataDefinition(Units = new[] { typeof(FdM8070Unit), })]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateFdM8070UnitDataDefinition() {
			// FD-M8070 shares its setting items with FD-M9070 but keeps its own history sequences.
			var dictionary = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();
			var items = new List<UnitDataDefinitionItem>();

			#region single support to general user (contains maintenance setting parameters, etc)

			// Setting2 is the FdM9070 sequence here and again in the post-change list below.
			items.AddRange(FdM9070UnitDataDefinitionSetting2);
			items.AddRange(FdM8070UnitDataDefinitionUseHistory);
			// This failure history is also added by the FD-R9150/FD-R8050 method.
			items.AddRange(FdM8070UnitDataDefinitionFailureHistory);
			dictionary[
				UnitDataAcquisitionEvent.ConnectionCompleted
				| UnitDataAcquisitionEvent.SingleConnectionCompleted
				| UnitDataAcquisitionEvent.PresetApplying
				| UnitDataAcquisitionEvent.PresetOemApplying
				| UnitDataAcquisitionEvent.NoCompatibility
			] = items;

			#endregion

			#region customize or preset apply to general user

			items = new List<UnitDataDefinitionItem>();
			// Uses the same FdM9070 setting sequence as the first entry, so both entries of
			// FD-M8070 match FD-M9070's settings.
			items.AddRange(FdM9070UnitDataDefinitionSetting2);
			dictionary[
				UnitDataAcquisitionEvent.CustomizeCompleted
				| UnitDataAcquisitionEvent.PresetApplied
				| UnitDataAcquisitionEvent.PresetOemApplied
				| UnitDataAcquisitionEvent.WarrantyUpdating
				| UnitDataAcquisitionEvent.WarrantyCompleted
			] = items;

			#endregion

			// Returns both entries for FD-M8070.
			return dictionary;
		}

		#endregion

		#region FD-6770

		/// <summary>
		/// FD-6770 のデータ仕様定義を作成して返します。
		/// </summary>
		/// <returns>FD-6770 のデータ仕様定義を返します。</returns>
		[UnitDataDefinition(Units = new[] { typeof(Fd6770Unit), })]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateFd6770UnitDataDefinition() {
			// Builds a single-entry map; this method has no post-change section.
			var dictionary = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();
			var items = new List<UnitDataDefinitionItem>();

			#region single support to general user (contains maintenance setting parameters, etc)

			// All three sequences are FD-6770's own, and no other method in this file adds them.
			items.AddRange(Fd6770UnitDataDefinitionSetting2);
			items.AddRange(Fd6770UnitDataDefinitionUseHistory);
			items.AddRange(Fd6770UnitDataDefinitionFailureHistory);
			// This is the only key stored. The map therefore has no key containing
			// CustomizeCompleted, PresetApplied, PresetOemApplied, WarrantyUpdating or
			// WarrantyCompleted.
			dictionary[
				UnitDataAcquisitionEvent.ConnectionCompleted
				| UnitDataAcquisitionEvent.SingleConnectionCompleted
				| UnitDataAcquisitionEvent.PresetApplying
				| UnitDataAcquisitionEvent.PresetOemApplying
				| UnitDataAcquisitionEvent.NoCompatibility
			] = items;

			#endregion

			// Returns a one-entry map, unlike the FD methods before and after it.
			return dictionary;
		}

		#endregion

		#region FD-9070/FD-6870

		/// <summary>
		/// FD-9070/FD-6870 のデータ仕様定義を作成して返します。
		/// </summary>
		/// <returns>FD-9070/FD-6870 のデータ仕様定義を返します。</returns>
		[UnitDataDefinition(Units = new[] { typeof(Fd9070Unit), typeof(Fd6870Unit), })]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateFd9070UnitDataDefinition() {
			// One definition serves both types in the attribute, Fd9070Unit and Fd6870Unit.
			var dictionary = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();
			var items = new List<UnitDataDefinitionItem>();

			#region single support to general user (contains maintenance setting parameters, etc)

			items.AddRange(Fd9070UnitDataDefinitionSetting2);
			// Mixes sources: the setting and failure-history sequences are FD-9070's own, while
			// the use history is the FdM9050 sequence.
			items.AddRange(FdM9050UnitDataDefinitionUseHistory);
			items.AddRange(Fd9070UnitDataDefinitionFailureHistory);
			dictionary[
				UnitDataAcquisitionEvent.ConnectionCompleted
				| UnitDataAcquisitionEvent.SingleConnectionCompleted
				| UnitDataAcquisitionEvent.PresetApplying
				| UnitDataAcquisitionEvent.PresetOemApplying
				| UnitDataAcquisitionEvent.NoCompatibility
			] = items;

			#endregion

			#region customize or preset apply to general user

			// The post-change entry holds only the FD-9070 setting items.
			items = new List<UnitDataDefinitionItem>();
			items.AddRange(Fd9070UnitDataDefinitionSetting2);
			dictionary[
				UnitDataAcquisitionEvent.CustomizeCompleted
				| UnitDataAcquisitionEvent.PresetApplied
				| UnitDataAcquisitionEvent.PresetOemApplied
				| UnitDataAcquisitionEvent.WarrantyUpdating
				| UnitDataAcquisitionEvent.WarrantyCompleted
			] = items;

			#endregion

			// Returns both entries, shared by the two unit types.
			return dictionary;
		}

		#endregion

		#region FD-R9150/FD-R8050

		/// <summary>
		/// FD-R9150/FD-R8050 のデータ仕様定義を作成して返します。
		/// </summary>
		/// <returns>FD-R9150/FD-R8050 のデータ仕様定義を返します。</returns>
		[UnitDataDefinition(Units = new[] { typeof(FdR9150Unit), typeof(FdR8050Unit), })]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateFdR9150UnitDataDefinition() {
			// One definition serves both FdR9150Unit and FdR8050Unit.
			var dictionary = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();
			var items = new List<UnitDataDefinitionItem>();

			#region single support to general user (contains maintenance setting parameters, etc)

			// The setting and use-history sequences are this model's own.
			items.AddRange(FdR9150UnitDataDefinitionSetting2);
			items.AddRange(FdR9150UnitDataDefinitionUseHistory);
			// Failure history is the FdM8070 sequence, so FD-R9150 and FD-R8050 list the same
			// failure items as FD-M8070.
			items.AddRange(FdM8070UnitDataDefinitionFailureHistory);
			dictionary[
				UnitDataAcquisitionEvent.ConnectionCompleted
				| UnitDataAcquisitionEvent.SingleConnectionCompleted
				| UnitDataAcquisitionEvent.PresetApplying
				| UnitDataAcquisitionEvent.PresetOemApplying
				| UnitDataAcquisitionEvent.NoCompatibility
			] = items;

			#endregion

			#region customize or preset apply to general user

			// A new list keeps the three-sequence entry above unchanged.
			items = new List<UnitDataDefinitionItem>();
			items.AddRange(FdR9150UnitDataDefinitionSetting2);
			dictionary[
				UnitDataAcquisitionEvent.CustomizeCompleted
				| UnitDataAcquisitionEvent.PresetApplied
				| UnitDataAcquisitionEvent.PresetOemApplied
				| UnitDataAcquisitionEvent.WarrantyUpdating
				| UnitDataAcquisitionEvent.WarrantyCompleted
			] = items;

			#endregion

			// Returns both entries for the two FD-R types.
			return dictionary;
		}

		#endregion

		#endregion

		#region RD ユニット

		#region RD-M9050GS/RD-M9050SGS

		/// <summary>
		/// RD-M9050GS/RD-M9050SGS のデータ仕様定義を作成して返します。
		/// </summary>
		/// <returns>RD-M9050GS/RD-M9050SGS のデータ仕様定義を返します。</returns>
		[UnitDataDefinition(Units = new[] { typeof(RdM9050GSUnit), typeof(RdM9050SGSUnit), })]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateRdM9050GsUnitDataDefinition() {
			// One definition serves RdM9050GSUnit and RdM9050SGSUnit alike.
			var dictionary = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();
			var items = new List<UnitDataDefinitionItem>();

			#region single support to general user (contains maintenance setting parameters, etc)

			// All three sequences are this model's own. The RD-M8050GS method also adds this
			// Setting2 sequence in both of its entries.
			items.AddRange(RdM9050GsUnitDataDefinitionSetting2);
			items.AddRange(RdM9050GsUnitDataDefinitionUseHistory);
			items.AddRange(RdM9050GsUnitDataDefinitionFailureHistory);
			dictionary[
				UnitDataAcquisitionEvent.ConnectionCompleted
				| UnitDataAcquisitionEvent.SingleConnectionCompleted
				| UnitDataAcquisitionEvent.PresetApplying
				| UnitDataAcquisitionEvent.PresetOemApplying
				| UnitDataAcquisitionEvent.NoCompatibility
			] = items;

			#endregion

			#region customize or preset apply to general user

			// Only the RD-M9050GS setting items go under the post-change events.
			items = new List<UnitDataDefinitionItem>();
			items.AddRange(RdM9050GsUnitDataDefinitionSetting2);
			dictionary[
				UnitDataAcquisitionEvent.CustomizeCompleted
				| UnitDataAcquisitionEvent.PresetApplied
				| UnitDataAcquisitionEvent.PresetOemApplied
				| UnitDataAcquisitionEvent.WarrantyUpdating
				| UnitDataAcquisitionEvent.WarrantyCompleted
			] = items;

			#endregion

			// Returns both entries for the two RD-M9050 types.
			return dictionary;
		}

		#endregion

		#region RD-M8050GS

		/// <summary>
		/// RD-M8050GS のデータ仕様定義を作成して返します。
		/// </summary>
		/// <returns>RD-M8050GS のデータ仕様定義を返します。</returns>
		[UnitDataDefinition(Units = new[] { typeof(RdM8050GSUnit), })]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateRdM8050GsUnitDataDefinition() {
			// RD-M8050GS shares its setting items with RD-M9050GS but keeps its own history
			// sequences.
			var dictionary = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();
			var items = new List<UnitDataDefinitionItem>();

			#region single support to general user (contains maintenance setting parameters, etc)

			// Setting2 is the RdM9050Gs sequence, here and in the post-change list.
			items.AddRange(RdM9050GsUnitDataDefinitionSetting2);
			// This use history, and the failure history below, are also added by the RD-R9150
			// method.
			items.AddRange(RdM8050GsUnitDataDefinitionUseHistory);
			items.AddRange(RdM8050GsUnitDataDefinitionFailureHistory);
			dictionary[
				UnitDataAcquisitionEvent.ConnectionCompleted
				| UnitDataAcquisitionEvent.SingleConnectionCompleted
				| UnitDataAcquisitionEvent.PresetApplying
				| UnitDataAcquisitionEvent.PresetOemApplying
				| UnitDataAcquisitionEvent.NoCompatibility
			] = items;

			#endregion

			#region customize or preset apply to general user

			items = new List<UnitDataDefinitionItem>();
			// Repeats the RdM9050Gs setting sequence so that both entries carry the same settings.
			items.AddRange(RdM9050GsUnitDataDefinitionSetting2);
			dictionary[
				UnitDataAcquisitionEvent.CustomizeCompleted
				| UnitDataAcquisitionEvent.PresetApplied
				| UnitDataAcquisitionEvent.PresetOemApplied
				| UnitDataAcquisitionEvent.WarrantyUpdating
				| UnitDataAcquisitionEvent.WarrantyCompleted
			] = items;

			#endregion

			// Returns both entries for RD-M8050GS.
			return dictionary;
		}

		#endregion

		#region RD-6770

		/// <summary>
		/// RD-6770 のデータ仕様定義を作成して返します。
		/// </summary>
		/// <returns>RD-6770 のデータ仕様定義を返します。</returns>
		[UnitDataDefinition(Units = new[] { typeof(Rd6770Unit), })]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateRd6770UnitDataDefinition() {
			// Unlike the FD-6770 method, this one builds both entries.
			var dictionary = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();
			var items = new List<UnitDataDefinitionItem>();

			#region single support to general user (contains maintenance setting parameters, etc)

			// All three sequences are RD-6770's own.
			items.AddRange(Rd6770UnitDataDefinitionSetting2);
			items.AddRange(Rd6770UnitDataDefinitionUseHistory);
			items.AddRange(Rd6770UnitDataDefinitionFailureHistory);
			dictionary[
				UnitDataAcquisitionEvent.ConnectionCompleted
				| UnitDataAcquisitionEvent.SingleConnectionCompleted
				| UnitDataAcquisitionEvent.PresetApplying
				| UnitDataAcquisitionEvent.PresetOemApplying
				| UnitDataAcquisitionEvent.NoCompatibility
			] = items;

			#endregion

			#region customize or preset apply to general user

			// Post-change entry with the RD-6770 setting items only.
			items = new List<UnitDataDefinitionItem>();
			items.AddRange(Rd6770UnitDataDefinitionSetting2);
			dictionary[
				UnitDataAcquisitionEvent.CustomizeCompleted
				| UnitDataAcquisitionEvent.PresetApplied
				| UnitDataAcquisitionEvent.PresetOemApplied
				| UnitDataAcquisitionEvent.WarrantyUpdating
				| UnitDataAcquisitionEvent.WarrantyCompleted
			] = items;

			#endregion

			// Returns both entries for RD-6770.
			return dictionary;
		}

		#endregion

		#region RD-9070/RD-6870GS/RD-6870SS

		/// <summary>
		/// RD-9070/RD-6870GS/RD-6870SS のデータ仕様定義を作成して返します。
		/// </summary>
		/// <returns>RD-9070/RD-6870GS/RD-6870SS のデータ仕様定義を返します。</returns>
		[UnitDataDefinition(Units = new[] { typeof(Rd9070Unit), typeof(Rd6870GSUnit), typeof(Rd6870SSUnit), })]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateRd9070UnitDataDefinition() {
			// One definition serves three unit types: Rd9070Unit, Rd6870GSUnit and Rd6870SSUnit.
			var dictionary = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();
			var items = new List<UnitDataDefinitionItem>();

			#region single support to general user (contains maintenance setting parameters, etc)

			// The setting and failure-history sequences carry the Rd9070 prefix, and the use
			// history the Rd9070Gs prefix; all three types read the same list.
			items.AddRange(Rd9070UnitDataDefinitionSetting2);
			items.AddRange(Rd9070GsUnitDataDefinitionUseHistory);
			items.AddRange(Rd9070UnitDataDefinitionFailureHistory);
			dictionary[
				UnitDataAcquisitionEvent.ConnectionCompleted
				| UnitDataAcquisitionEvent.SingleConnectionCompleted
				| UnitDataAcquisitionEvent.PresetApplying
				| UnitDataAcquisitionEvent.PresetOemApplying
				| UnitDataAcquisitionEvent.NoCompatibility
			] = items;

			#endregion

			#region customize or preset apply to general user

			// Only the Rd9070 setting items go under the post-change events.
			items = new List<UnitDataDefinitionItem>();
			items.AddRange(Rd9070UnitDataDefinitionSetting2);
			dictionary[
				UnitDataAcquisitionEvent.CustomizeCompleted
				| UnitDataAcquisitionEvent.PresetApplied
				| UnitDataAcquisitionEvent.PresetOemApplied
				| UnitDataAcquisitionEvent.WarrantyUpdating
				| UnitDataAcquisitionEvent.WarrantyCompleted
			] = items;

			#endregion

			// Returns both entries, shared by the three RD-9070 family types.
			return dictionary;
		}

		#endregion

		#region RD-R9150/RD-R8050GS/RD-R8050SS

		/// <summary>
		/// RD-R9150/RD-R8050GS/RD-R8050SS のデータ仕様定義を作成して返します。
		/// </summary>
		/// <returns>RD-R9150/RD-R8050GS/RD-R8050SS のデータ仕様定義を返します。</returns>
		[UnitDataDefinition(Units = new[] { typeof(RdR9150Unit), typeof(RdR8050GSUnit), typeof(RdR8050SSUnit), })]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateRdR9150UnitDataDefinition() {
			// One definition serves RdR9150Unit, RdR8050GSUnit and RdR8050SSUnit.
			var dictionary = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();
			var items = new List<UnitDataDefinitionItem>();

			#region single support to general user (contains maintenance setting parameters, etc)

			// Only this Setting2 sequence is the model's own.
			items.AddRange(RdR9150UnitDataDefinitionSetting2);
			// Use and failure history are the RdM8050Gs sequences, so in the first entry only the
			// setting items differ from the RD-M8050GS definition.
			items.AddRange(RdM8050GsUnitDataDefinitionUseHistory);
			items.AddRange(RdM8050GsUnitDataDefinitionFailureHistory);
			dictionary[
				UnitDataAcquisitionEvent.ConnectionCompleted
				| UnitDataAcquisitionEvent.SingleConnectionCompleted
				| UnitDataAcquisitionEvent.PresetApplying
				| UnitDataAcquisitionEvent.PresetOemApplying
				| UnitDataAcquisitionEvent.NoCompatibility
			] = items;

			#endregion

			#region customize or preset apply to general user

			// The post-change entry holds the RD-R9150 setting items only.
			items = new List<UnitDataDefinitionItem>();
			items.AddRange(RdR9150UnitDataDefinitionSetting2);
			dictionary[
				UnitDataAcquisitionEvent.CustomizeCompleted
				| UnitDataAcquisitionEvent.PresetApplied
				| UnitDataAcquisitionEvent.PresetOemApplied
				| UnitDataAcquisitionEvent.WarrantyUpdating
				| UnitDataAcquisitionEvent.WarrantyCompleted
			] = items;

			#endregion

			// Returns both entries for the three RD-R types.
			return dictionary;
		}

		#endregion

		#endregion


		#region EWユニット

		#region EW-WU101

		/// <summary>
		/// EW-WU101 のデータ仕様定義を作成して返します。
		/// </summary>
		/// <returns>EW-WU101 のデータ仕様定義を返します。</returns>
		[UnitDataDefinition(Units = new[] { typeof(EwWu101Unit), typeof(EwWu111Unit), })]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateEwWu101UnitDataDefinition() {
			// The attribute also lists EwWu111Unit, so that type gets this same single-entry
			// definition.
			var dictionary = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();
			var items = new List<UnitDataDefinitionItem>();

			#region single support to general user (contains maintenance setting parameters, etc)

			// All three sequences are EW-WU101's own.
			items.AddRange(EwWu101UnitDataDefinitionSetting2);
			items.AddRange(EwWu101UnitDataDefinitionUseHistory);
			items.AddRange(EwWu101UnitDataDefinitionFailureHistory);
			// This is the only entry stored. As with FD-6770, there is no key for the customize,
			// preset-applied or warranty events.
			dictionary[
				UnitDataAcquisitionEvent.ConnectionCompleted
				| UnitDataAcquisitionEvent.SingleConnectionCompleted
				| UnitDataAcquisitionEvent.PresetApplying
				| UnitDataAcquisitionEvent.PresetOemApplying
				| UnitDataAcquisitionEvent.NoCompatibility
			] = items;

			#endregion

			// Returns a one-entry map.
			return dictionary;
		}

		#endregion

		#region SM-EW90A/SM-EW90B

		#region SM-EW90A

		/// <summary>
		/// SM-EW90A/SM-EW90B のデータ仕様定義を作成して返します。
		/// </summary>
		/// <returns>SM-EW90A/SM-EW90B のデータ仕様定義を返します。</returns>
		[UnitDataDefinition(Units = new[] { typeof(SmEw90AUnit), typeof(SmEw90BUnit), })]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateSmEw90AUnitDataDefinition() {
			// One definition serves SmEw90AUnit and SmEw90BUnit, with a single connection-time
			// entry.
			var dictionary = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();
			var items = new List<UnitDataDefinitionItem>();

			#region single support to general user (contains maintenance setting parameters, etc)

			// The EW-RS910 method also adds this Setting2 sequence.
			items.AddRange(SmEw90AUnitDataDefinitionSetting2);
			items.AddRange(SmEw90AUnitDataDefinitionUseHistory);
			items.AddRange(SmEw90AUnitDataDefinitionFailureHistory);
			// This is the only key stored; no post-change list follows.
			dictionary[
				UnitDataAcquisitionEvent.ConnectionCompleted
				| UnitDataAcquisitionEvent.SingleConnectionCompleted
				| UnitDataAcquisitionEvent.PresetApplying
				| UnitDataAcquisitionEvent.PresetOemApplying
				| UnitDataAcquisitionEvent.NoCompatibility
			] = items;

			#endregion

			// Returns a one-entry map for both SM-EW90 types.
			return dictionary;
		}

		#endregion

		#region EW-RS910

		/// <summary>
		/// EW-RS910 のデータ仕様定義を作成して返します。
		/// </summary>
		/// <returns>EW-RS910 のデータ仕様定義を返します。</returns>
		[UnitDataDefinition(Units = new[] { typeof(EwRs910Unit), })]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateEwRs910UnitDataDefinition() {
			// EW-RS910 borrows the SM-EW90A setting items and builds only the connection-time
			// entry.
			var dictionary = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();
			var items = new List<UnitDataDefinitionItem>();

			#region single support to general user (contains maintenance setting parameters, etc)

			// Setting2 is the SmEw90A sequence, while the use and failure history below are
			// EW-RS910's own.
			items.AddRange(SmEw90AUnitDataDefinitionSetting2);
			items.AddRange(EwRs910UnitDataDefinitionUseHistory);
			items.AddRange(EwRs910UnitDataDefinitionFailureHistory);
			dictionary[
				UnitDataAcquisitionEvent.ConnectionCompleted
				| UnitDataAcquisitionEvent.SingleConnectionCompleted
				| UnitDataAcquisitionEvent.PresetApplying
				| UnitDataAcquisitionEvent.PresetOemApplying
				| UnitDataAcquisitionEvent.NoCompatibility
			] = items;

			#endregion

			// Returns a one-entry map, like the other EW methods in this region.
			return dictionary;
		}

		#endregion

		#region SM-MU70

		/// <summary>
		/// SM-MU70 のデータ仕様定義を作成して返します。
		/// </summary>
		/// <returns>SM-MU70 のデータ仕様定義を返します。</returns>
		[UnitDataDefinition(Units = new[] { typeof(SmMu70Unit), })]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateSmMu70UnitDataDefinition() {
			// Returns to the two-entry pattern for SmMu70Unit.
			var dictionary = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();
			var items = new List<UnitDataDefinitionItem>();

			#region single support to general user (contains maintenance setting parameters, etc)

			// All three sequences are SM-MU70's own. The SM-MU71 method also adds this failure
			// history.
			items.AddRange(SmMu70UnitDataDefinitionSetting2);
			items.AddRange(SmMu70UnitDataDefinitionUseHistory);
			items.AddRange(SmMu70UnitDataDefinitionFailureHistory);
			dictionary[
				UnitDataAcquisitionEvent.ConnectionCompleted
				| UnitDataAcquisitionEvent.SingleConnectionCompleted
				| UnitDataAcquisitionEvent.PresetApplying
				| UnitDataAcquisitionEvent.PresetOemApplying
				| UnitDataAcquisitionEvent.NoCompatibility
			] = items;

			#endregion

			#region customize or preset apply to general user

			// Post-change entry with the SM-MU70 setting items only.
			items = new List<UnitDataDefinitionItem>();
			items.AddRange(SmMu70UnitDataDefinitionSetting2);
			dictionary[
				UnitDataAcquisitionEvent.CustomizeCompleted
				| UnitDataAcquisitionEvent.PresetApplied
				| UnitDataAcquisitionEvent.PresetOemApplied
				| UnitDataAcquisitionEvent.WarrantyUpdating
				| UnitDataAcquisitionEvent.WarrantyCompleted
			] = items;

			#endregion

			// Returns both entries for SM-MU70.
			return dictionary;
		}

		#endregion

		#region SM-MU71

		/// <summary>
		/// SM-MU71 のデータ仕様定義を作成して返します。
		/// </summary>
		/// <returns>SM-MU71 のデータ仕様定義を返します。</returns>
		[UnitDataDefinition(Units = new[] { typeof(SmMu71Unit), })]
		private static IDictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>> CreateSmMu71UnitDataDefinition() {
			// SM-MU71 keeps its own setting and use-history sequences but shares failure history
			// with SM-MU70.
			var dictionary = new Dictionary<UnitDataAcquisitionEvent, IEnumerable<UnitDataDefinitionItem>>();
			var items = new List<UnitDataDefinitionItem>();

			#region single support to general user (contains maintenance setting parameters, etc)

			items.AddRange(SmMu71UnitDataDefinitionSetting2);
			items.AddRange(SmMu71UnitDataDefinitionUseHistory);
			// Failure history is the SmMu70 sequence, so the two models list the same failure
			// items.
			items.AddRange(SmMu70UnitDataDefinitionFailureHistory);
			dictionary[
				UnitDataAcquisitionEvent.ConnectionCompleted
				| UnitDataAcquisitionEvent.SingleConnectionCompleted
				| UnitDataAcquisitionEvent.PresetApplying
				| UnitDataAcquisitionEvent.PresetOemApplying
				| UnitDataAcquisitionEvent.NoCompatibility
			] = items;

			#endregion

			#region customize or preset apply to general user

			// A fresh list again, so the three-sequence entry stays intact.
			items = new List<UnitDataDefinitionItem>();
			items.AddRange(SmMu71UnitDataDefinitionSetting2);
			dictionary[
				UnitDataAcquisitionEvent.CustomizeCompleted
				| UnitDataAcquisitionEvent.PresetApplied
				| UnitDataAcquisitionEvent.PresetOemApplied
				| UnitDataAcquisitionEvent.WarrantyUpdating
				| UnitDataAcquisitionEvent.WarrantyCompleted
			] = items;

			#endregion

			// Returns both entries for SM-MU71.
			return dictionary;
		}

		#endregion

		#endregion

		#endregion
	}
}
