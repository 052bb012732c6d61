/*
 * Builds the nine preset setting definitions for a suspension switch, three per switch position: a
 * Front choice, a Rear choice and a CTD choice. Each definition is a SelectableSettingItem whose
 * option values are the decimal text of a single byte, with labels from TextTableManager or fixed
 * letters. The positions differ only in their number and in which option starts selected: position
 * 1 starts at the last option of each list (UNLOCKED, D), position 2 at the middle one (FIRM, T),
 * and position 3 at the first one (LOCKED, C). Nothing is cached, so every call to
 * GetSettingDefinitions builds new items.
 */
using System.Collections.Generic;
using System.Linq;
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.EtubeData;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.Preset
{
    /// <summary>
    /// Unit setting helper that only supplies definitions; the UnitSpec goes straight to the base
    /// class and is not read here.
    /// </summary>
    public class SusSwitchSettingHelper : UnitSettingHelper
    {
        #region ParamKeys

        /// <summary>
        /// Each constant becomes the Name of exactly one item returned by GetSettingDefinitions, so
        /// the names are unique within that list.
        /// </summary>
        public static class ParamKeys
        {
            public const string Position1Front = "Position1_Front";
            public const string Position1Rear = "Position1_Rear";
            public const string Position1CTD = "Position1_CTD";
            public const string Position2Front = "Position2_Front";
            public const string Position2Rear = "Position2_Rear";
            public const string Position2CTD = "Position2_CTD";
            public const string Position3Front = "Position3_Front";
            public const string Position3Rear = "Position3_Rear";
            public const string Position3CTD = "Position3_CTD";
        }

        #endregion

        #region コンストラクタ

        public SusSwitchSettingHelper(UnitSpec spec)
            : base(spec)
        {
        }

        #endregion

        #region パブリック メソッド

        /// <summary>
        /// Returns nine items in a fixed order: position 1 Front, Rear, CTD, then the same three
        /// for position 2 and then position 3. Each item gets its own Selections array, so changing
        /// one item's options or selection does not touch the others.
        /// </summary>
        public override IEnumerable<SettingItem> GetSettingDefinitions()
        {
            var settings = new List<SettingItem>();

            // Front and Rear items share one option layout, in this order: LOCKED with value 0xFE,
            // which ToString writes as "254", FIRM with 0x80 as "128", and UNLOCKED with 0x00 as
            // "0". The display name is the localized "Position" text with the position number
            // passed as its {0} argument, followed by " Front"; if that text has no {0}, the
            // number does not appear.
            var pos1FrontItem = new SelectableSettingItem
            {
                Name = ParamKeys.Position1Front,
                DisplayName = string.Format(TextTableManager.GetCommonText("Position"), 1) + " Front",
                Selections =
                    new[]
                        {
                            new SelectableSettingItem.SelectionItem(((byte) 0xFE).ToString(),
                                                                      TextTableManager.GetCommonText("LOCKED")),
                             new SelectableSettingItem.SelectionItem(((byte) 0x80).ToString(),
                                                                      TextTableManager.GetCommonText("FIRM")),
                            new SelectableSettingItem.SelectionItem(((byte)0x00).ToString(),
                                                                      TextTableManager.GetCommonText("UNLOCKED"))
                        },
            };
            // Last() takes the third option, so position 1 Front starts at UNLOCKED ("0");
            // reordering Selections would change this default.
            pos1FrontItem.SelectedItem = pos1FrontItem.Selections.Last();

            settings.Add(pos1FrontItem);

            var pos1RearItem = new SelectableSettingItem
            {
                Name = ParamKeys.Position1Rear,
                DisplayName = string.Format(TextTableManager.GetCommonText("Position"), 1) + " Rear",
                Selections =
                    new[]
                        {
                            new SelectableSettingItem.SelectionItem(((byte) 0xFE).ToString(),
                                                                      TextTableManager.GetCommonText("LOCKED")),
                             new SelectableSettingItem.SelectionItem(((byte) 0x80).ToString(),
                                                                      TextTableManager.GetCommonText("FIRM")),
                            new SelectableSettingItem.SelectionItem(((byte)0x00).ToString(),
                                                                      TextTableManager.GetCommonText("UNLOCKED"))
                        },
            };
            pos1RearItem.SelectedItem = pos1RearItem.Selections.Last();

            settings.Add(pos1RearItem);

            // CTD options are fixed, untranslated letters C, T and D with values "2", "1" and "0",
            // in descending order.
            var pos1CTDItem = new SelectableSettingItem
            {
                Name = ParamKeys.Position1CTD,
                DisplayName = string.Format(TextTableManager.GetCommonText("Position"), 1) + " CTD",
                Selections =
                    new[]
                        {
                            new SelectableSettingItem.SelectionItem(((byte) 0x02).ToString(), "C"),
                            new SelectableSettingItem.SelectionItem(((byte) 0x01).ToString(), "T"),
                            new SelectableSettingItem.SelectionItem(((byte) 0x00).ToString(), "D")
                        },
            };
            // Last() again, so position 1 CTD starts at D ("0").
            pos1CTDItem.SelectedItem = pos1CTDItem.Selections.Last();

            settings.Add(pos1CTDItem);

            var pos2FrontItem = new SelectableSettingItem
            {
                Name = ParamKeys.Position2Front,
                DisplayName = string.Format(TextTableManager.GetCommonText("Position"), 2) + " Front",
                Selections =
                    new[]
                        {
                            new SelectableSettingItem.SelectionItem(((byte) 0xFE).ToString(),
                                                                      TextTableManager.GetCommonText("LOCKED")),
                             new SelectableSettingItem.SelectionItem(((byte) 0x80).ToString(),
                                                                      TextTableManager.GetCommonText("FIRM")),
                            new SelectableSettingItem.SelectionItem(((byte)0x00).ToString(),
                                                                      TextTableManager.GetCommonText("UNLOCKED"))
                        },
            };
            // Position 2 picks its default by value rather than by place: the last option whose
            // Value equals "128", which is FIRM. The match is a string comparison against the
            // byte's decimal text, and Last with a predicate throws InvalidOperationException when
            // no option matches, so removing or re-encoding the FIRM value here would make this
            // method throw.
            pos2FrontItem.SelectedItem = pos2FrontItem.Selections.Last((s) => s.Value == ((byte)0x80).ToString());

            settings.Add(pos2FrontItem);

            var pos2RearItem = new SelectableSettingItem
            {
                Name = ParamKeys.Position2Rear,
                DisplayName = string.Format(TextTableManager.GetCommonText("Position"), 2) + " Rear",
                Selections =
                    new[]
                        {
                            new SelectableSettingItem.SelectionItem(((byte) 0xFE).ToString(),
                                                                      TextTableManager.GetCommonText("LOCKED")),
                             new SelectableSettingItem.SelectionItem(((byte) 0x80).ToString(),
                                                                      TextTableManager.GetCommonText("FIRM")),
                            new SelectableSettingItem.SelectionItem(((byte)0x00).ToString(),
                                                                      TextTableManager.GetCommonText("UNLOCKED"))
                        },
            };
            // Same value lookup as the Front item, so position 2 Rear also starts at FIRM.
            pos2RearItem.SelectedItem = pos2RearItem.Selections.Last((s) => s.Value == ((byte)0x80).ToString());

            settings.Add(pos2RearItem);

            var pos2CTDItem = new SelectableSettingItem
            {
                Name = ParamKeys.Position2CTD,
                DisplayName = string.Format(TextTableManager.GetCommonText("Position"), 2) + " CTD",
                Selections =
                    new[]
                        {
                            new SelectableSettingItem.SelectionItem(((byte) 0x02).ToString(), "C"),
                            new SelectableSettingItem.SelectionItem(((byte) 0x01).ToString(), "T"),
                            new SelectableSettingItem.SelectionItem(((byte) 0x00).ToString(), "D")
                        },
            };
            // Matches the value "1", so position 2 CTD starts at T; the same throw applies if no
            // option has that value.
            pos2CTDItem.SelectedItem = pos2CTDItem.Selections.Last((s) => s.Value == ((byte)0x01).ToString());

            settings.Add(pos2CTDItem);

            var pos3FrontItem = new SelectableSettingItem
            {
                Name = ParamKeys.Position3Front,
                DisplayName = string.Format(TextTableManager.GetCommonText("Position"), 3) + " Front",
                Selections =
                    new[]
                        {
                            new SelectableSettingItem.SelectionItem(((byte) 0xFE).ToString(),
                                                                      TextTableManager.GetCommonText("LOCKED")),
                             new SelectableSettingItem.SelectionItem(((byte) 0x80).ToString(),
                                                                      TextTableManager.GetCommonText("FIRM")),
                            new SelectableSettingItem.SelectionItem(((byte)0x00).ToString(),
                                                                      TextTableManager.GetCommonText("UNLOCKED"))
                        },
            };
            // First() takes LOCKED ("254"), the opposite end of the list from position 1's
            // default.
            pos3FrontItem.SelectedItem = pos3FrontItem.Selections.First();

            settings.Add(pos3FrontItem);

            var pos3RearItem = new SelectableSettingItem
            {
                Name = ParamKeys.Position3Rear,
                DisplayName = string.Format(TextTableManager.GetCommonText("Position"), 3) + " Rear",
                Selections =
                    new[]
                        {
                            new SelectableSettingItem.SelectionItem(((byte) 0xFE).ToString(),
                                                                      TextTableManager.GetCommonText("LOCKED")),
                             new SelectableSettingItem.SelectionItem(((byte) 0x80).ToString(),
                                                                      TextTableManager.GetCommonText("FIRM")),
                            new SelectableSettingItem.SelectionItem(((byte)0x00).ToString(),
                                                                      TextTableManager.GetCommonText("UNLOCKED"))
                        },
            };
            // Rear follows Front, starting at LOCKED.
            pos3RearItem.SelectedItem = pos3RearItem.Selections.First();

            settings.Add(pos3RearItem);

            var pos3CTDItem = new SelectableSettingItem
            {
                Name = ParamKeys.Position3CTD,
                DisplayName = string.Format(TextTableManager.GetCommonText("Position"), 3) + " CTD",
                Selections =
                    new[]
                        {
                            new SelectableSettingItem.SelectionItem(((byte) 0x02).ToString(), "C"),
                            new SelectableSettingItem.SelectionItem(((byte) 0x01).ToString(), "T"),
                            new SelectableSettingItem.SelectionItem(((byte) 0x00).ToString(), "D")
                        },
            };
            // First() takes C ("2"), the opposite end from position 1's D.
            pos3CTDItem.SelectedItem = pos3CTDItem.Selections.First();

            settings.Add(pos3CTDItem);

            // The result is a List typed as IEnumerable, built anew on each call.
            return settings;
        }

        #endregion
    }
}
