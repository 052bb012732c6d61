/*
 * Builds a static lookup table from a unit's model number to the guide pictures shown for that
 * unit's switches. Each model maps to an array of SwitchGuideSet, and each set pairs one
 * background GuideInfo with a dictionary from SwitchButtonType to the GuideInfo drawn for that
 * button. The whole table is filled once in the static constructor, which runs before the first
 * read of Of, so every Resources image named here is read at that moment and not when a model is
 * looked up. Most backgrounds sit at the shared CoordinateBase point while button images carry
 * their own literal points; the full-frame switch entries place every image at that base point.
 * Arrays keep their written order, so the position of a set within a model's array is stable for
 * any reader.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.Properties;

namespace Torvofen.EtubeProject.WizardView.Customize
{
    /// <summary>
    /// スイッチガイドの情報を設定する。
    /// </summary>
    public static class GuideSettings
    {
        /// <summary>
        /// 型番別にガイドの情報を取得する。
        /// </summary>
        public static IDictionary<string, IEnumerable<SwitchGuideSet>> Of { get; private set; }

        /// <summary>
        /// ガイド画像の基準座標を示す定数。
        /// </summary>
        private static class CoordinateBase
        {
            /// <summary>
            /// Shared top-left point (20, 31), given to almost every background and to every image
            /// of the full-frame entries. Changing it moves all of those together but leaves every
            /// literal Point as written, because no button point is computed from it. The SC
            /// entries near the end use their own background points instead of this one.
            /// </summary>
            public const int x = 20, y = 31;
        }

        /// <summary>
        /// Runs once, before the first access to Of. Every entry goes through Dictionary.Add, which
        /// throws ArgumentException when the key is already present. An exception thrown here,
        /// whether from a duplicate key or a failing resource read, becomes a
        /// TypeInitializationException on this access and on every later use of GuideSettings. Each
        /// Spec.ModelNo added below must therefore be distinct from every other one.
        /// </summary>
        static GuideSettings()
        {
            // A plain Dictionary with the default string comparer, so lookups are case-sensitive
            // and must match Spec.ModelNo exactly. A model never added here has no entry: reading
            // it through the indexer throws KeyNotFoundException, while TryGetValue returns false.
            Of = new Dictionary<string, IEnumerable<SwitchGuideSet>>();

            #region 左右鍵

            // One set with two buttons. LeftX sits at (78, 143) and LeftY at (93, 162). The
            // matching right unit below keeps nearly the same y values and moves x, for example
            // LeftX at (146, 143).
            Of.Add(St6770LUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    // Each background in this block is positioned at CoordinateBase, that is (20,
                    // 31). The button Points below are fixed literals and are not offsets computed
                    // from that base.
                    Back = new GuideInfo{ Image = Resources.Road_ST6770Lイラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_ST6770L_LX_ON, Location = new Point(78, 143) } },
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.Road_ST6770L_LY_ON, Location = new Point(93, 162) } },
                    }
                }
            });

            // Right-hand unit, yet its button keys are still LeftX and LeftY, the same keys the
            // left unit uses. A lookup by key therefore reads both sides the same way; only the
            // images and points differ, and LeftY moves from y 162 to 163.
            Of.Add(St6770RUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_ST6770Rイラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_ST6770R_RX_ON, Location = new Point(146, 143) } },
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.Road_ST6770R_RY_ON, Location = new Point(126, 163) } },
                    }
                }
            });

            // Uses the Comfort_STS resources. LeftX shares its point (146, 143) with the right
            // ST6770 entry, while LeftY sits one pixel off from that entry at (127, 162).
            Of.Add(StS705Unit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Comfort_STS_イラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Comfort_STS_X_ON, Location = new Point(146, 143) } },
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.Comfort_STS_Y_ON, Location = new Point(127, 162) } },
                    }
                }
            });

            // First model with two sets. The first set adds a Setting button at (47, 53) beside
            // LeftX and LeftY. The second set swaps to a separate background that carries only the
            // Sprint button at (138, 160). Each set's Buttons dictionary holds only its own keys,
            // so Sprint is not found in the first set, and LeftX is not found in the second.
            Of.Add(St9070LUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    // The first set's background differs from the second set's Sprint background,
                    // but both use CoordinateBase, so the two pictures start from the same point.
                    Back = new GuideInfo{ Image = Resources.Road_ST9070L_イラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_ST9070L_X_ON, Location = new Point(80, 144) } },
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.Road_ST9070L_Y_ON, Location = new Point(94, 162) } },
                        { SwitchButtonType.Setting, new GuideInfo{ Image = Resources.Road_ST9070L_A_ON, Location = new Point(47, 53) } },
                    }
                },
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_ST9070L_スプリントSW_背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.Sprint, new GuideInfo{ Image = Resources.Road_ST9070L_スプリントSW_ON, Location = new Point(138, 160) } },
                    }
                },
            });

            // Uses the same layout as the left entry with the points moved: Setting goes from x 47
            // to 150 and Sprint from x 138 to 91. The y values 53 and 160 are unchanged, and LeftX
            // and LeftY sit at y 144 and 163.
            Of.Add(St9070RUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_ST9070R_イラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_ST9070R_X_ON, Location = new Point(146, 144) } },
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.Road_ST9070R_Y_ON, Location = new Point(127, 163) } },
                        { SwitchButtonType.Setting, new GuideInfo{ Image = Resources.Road_ST9070R_A_ON, Location = new Point(150, 53) } },
                    }
                },
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_ST9070R_スプリントSW_背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.Sprint, new GuideInfo{ Image = Resources.Road_ST9070R_スプリントSW_ON, Location = new Point(91, 160) } },
                    }
                },
            });

            // Single set with LeftX and LeftY only. The buttons are placed much higher, at y 72
            // and 91, than the ST6770 and ST9070 buttons, which sit around y 143 to 163.
            Of.Add(St9071LUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_ST9071L_イラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_ST9071L_X_ON, Location = new Point(154, 72) } },
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.Road_ST9071L_Y_ON, Location = new Point(142, 91) } },
                    }
                }
            });

            // Right counterpart. LeftY sits at (64, 92), one pixel lower than the left unit's 91,
            // so the two sides are not exact mirrors in y.
            Of.Add(St9071RUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_ST9071R_イラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_ST9071R_X_ON, Location = new Point(57, 72) } },
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.Road_ST9071R_Y_ON, Location = new Point(64, 92) } },
                    }
                }
            });

            // Builds its first set from the ST6770L images and points and its second set from the
            // ST9070L Sprint set. The values are written out again instead of referring to those
            // entries, so an edit to either source entry does not reach this one.
            Of.Add(St6870LUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    // Same background resource as ST6770L. Both sets of this model start at
                    // CoordinateBase.
                    Back = new GuideInfo{ Image = Resources.Road_ST6770Lイラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_ST6770L_LX_ON, Location = new Point(78, 143) } },
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.Road_ST6770L_LY_ON, Location = new Point(93, 162) } },
                    }
                },
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_ST9070L_スプリントSW_背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.Sprint, new GuideInfo{ Image = Resources.Road_ST9070L_スプリントSW_ON, Location = new Point(138, 160) } },
                    }
                },
            });

            // Same pattern on the right side: the ST6770R buttons in the first set, and the
            // ST9070R Sprint background with point (91, 160) in the second.
            Of.Add(St6870RUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_ST6770Rイラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_ST6770R_RX_ON, Location = new Point(146, 143) } },
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.Road_ST6770R_RY_ON, Location = new Point(126, 163) } },
                    }
                },
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_ST9070R_スプリントSW_背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.Sprint, new GuideInfo{ Image = Resources.Road_ST9070R_スプリントSW_ON, Location = new Point(91, 160) } },
                    }
                },
            });

            // Reuses the ST9071L background and its two button points unchanged, (154, 72) and
            // (142, 91). The data is repeated rather than shared, so an edit to one entry must be
            // made in the other by hand.
            Of.Add(St6871LUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_ST9071L_イラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_ST9071L_X_ON, Location = new Point(154, 72) } },
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.Road_ST9071L_Y_ON, Location = new Point(142, 91) } },
                    }
                }
            });

            // Right counterpart, equal in every value to the ST9071R entry, including LeftY at
            // (64, 92).
            Of.Add(St6871RUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_ST9071R_イラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_ST9071R_X_ON, Location = new Point(57, 72) } },
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.Road_ST9071R_Y_ON, Location = new Point(64, 92) } },
                    }
                }
            });

            // Another single-set left unit built from ST6770L artwork. Unlike ST6870L it has no
            // Sprint set, so its array holds one element.
            Of.Add(StR785LUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_ST6770Lイラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_ST6770L_LX_ON, Location = new Point(78, 143) } },
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.Road_ST6770L_LY_ON, Location = new Point(93, 162) } },
                    }
                }
            });

            // Right counterpart, equal in every value to the ST6770R entry.
            Of.Add(StR785RUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_ST6770Rイラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_ST6770R_RX_ON, Location = new Point(146, 143) } },
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.Road_ST6770R_RY_ON, Location = new Point(126, 163) } },
                    }
                }
            });

            #endregion

            #region シフター

            // Same two sets as ST9070L, with three buttons in the first and Sprint alone in the
            // second, and every image and point repeated.
            Of.Add(StR9150LUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    // Background and button points match the ST9070L first set, so Setting again
                    // sits at (47, 53).
                    Back = new GuideInfo{ Image = Resources.Road_ST9070L_イラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_ST9070L_X_ON, Location = new Point(80, 144) } },
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.Road_ST9070L_Y_ON, Location = new Point(94, 162) } },
                        { SwitchButtonType.Setting, new GuideInfo{ Image = Resources.Road_ST9070L_A_ON, Location = new Point(47, 53) } },
                    }
                },
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_ST9070L_スプリントSW_背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.Sprint, new GuideInfo{ Image = Resources.Road_ST9070L_スプリントSW_ON, Location = new Point(138, 160) } },
                    }
                },
            });

            // Matches ST9070R in both sets, with Setting at (150, 53) and Sprint at (91, 160).
            Of.Add(StR9150RUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_ST9070R_イラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_ST9070R_X_ON, Location = new Point(146, 144) } },
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.Road_ST9070R_Y_ON, Location = new Point(127, 163) } },
                        { SwitchButtonType.Setting, new GuideInfo{ Image = Resources.Road_ST9070R_A_ON, Location = new Point(150, 53) } },
                    }
                },
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_ST9070R_スプリントSW_背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.Sprint, new GuideInfo{ Image = Resources.Road_ST9070R_スプリントSW_ON, Location = new Point(91, 160) } },
                    }
                },
            });

            // New artwork with a single LeftX button at (152, 79). The set has no LeftY, Setting
            // or Sprint key, so a reader asking this set for those buttons finds no entry.
            Of.Add(StR9160LUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    // The STR9160 background, also reused below by StR9180L and StR8060L, is
                    // placed at CoordinateBase like the others.
                    Back = new GuideInfo{ Image = Resources.Road_STR9160L_イラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_STR9160L_X_ON, Location = new Point(152, 79) } },
                    }
                }
            });

            // Right counterpart. LeftX moves from x 152 to 66, and y 79 is kept.
            Of.Add(StR9160RUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_STR9160R_イラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_STR9160R_X_ON, Location = new Point(66, 79) } },
                    }
                }
            });

            // ST9070L's first set alone: LeftX, LeftY and Setting. The Sprint set that StR9150L
            // carries is absent, so the array holds one element.
            Of.Add(StR9170LUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_ST9070L_イラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_ST9070L_X_ON, Location = new Point(80, 144) } },
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.Road_ST9070L_Y_ON, Location = new Point(94, 162) } },
                        { SwitchButtonType.Setting, new GuideInfo{ Image = Resources.Road_ST9070L_A_ON, Location = new Point(47, 53) } },
                    }
                }
            });

            // Right counterpart, equal to the first set of ST9070R with no Sprint set.
            Of.Add(StR9170RUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_ST9070R_イラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_ST9070R_X_ON, Location = new Point(146, 144) } },
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.Road_ST9070R_Y_ON, Location = new Point(127, 163) } },
                        { SwitchButtonType.Setting, new GuideInfo{ Image = Resources.Road_ST9070R_A_ON, Location = new Point(150, 53) } },
                    }
                }
            });

            // Identical to StR9160L, with the same background and the single LeftX at (152, 79).
            Of.Add(StR9180LUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_STR9160L_イラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_STR9160L_X_ON, Location = new Point(152, 79) } },
                    }
                }
            });

            // Identical to StR9160R, with LeftX at (66, 79).
            Of.Add(StR9180RUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_STR9160R_イラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_STR9160R_X_ON, Location = new Point(66, 79) } },
                    }
                }
            });

            // Two sets, holding the same data as StR9150L and ST9070L.
            Of.Add(StR8050LUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_ST9070L_イラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_ST9070L_X_ON, Location = new Point(80, 144) } },
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.Road_ST9070L_Y_ON, Location = new Point(94, 162) } },
                        { SwitchButtonType.Setting, new GuideInfo{ Image = Resources.Road_ST9070L_A_ON, Location = new Point(47, 53) } },
                    }
                },
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_ST9070L_スプリントSW_背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.Sprint, new GuideInfo{ Image = Resources.Road_ST9070L_スプリントSW_ON, Location = new Point(138, 160) } },
                    }
                },
            });

            // Two sets, holding the same data as StR9150R and ST9070R.
            Of.Add(StR8050RUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_ST9070R_イラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_ST9070R_X_ON, Location = new Point(146, 144) } },
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.Road_ST9070R_Y_ON, Location = new Point(127, 163) } },
                        { SwitchButtonType.Setting, new GuideInfo{ Image = Resources.Road_ST9070R_A_ON, Location = new Point(150, 53) } },
                    }
                },
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_ST9070R_スプリントSW_背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.Sprint, new GuideInfo{ Image = Resources.Road_ST9070R_スプリントSW_ON, Location = new Point(91, 160) } },
                    }
                },
            });

            // Same as StR9160L: one set with only LeftX at (152, 79).
            Of.Add(StR8060LUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_STR9160L_イラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_STR9160L_X_ON, Location = new Point(152, 79) } },
                    }
                }
            });

            // Same as StR9160R: one set with only LeftX at (66, 79).
            Of.Add(StR8060RUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_STR9160R_イラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_STR9160R_X_ON, Location = new Point(66, 79) } },
                    }
                }
            });

            // Same as StR9170L: one set with three buttons and no Sprint set.
            Of.Add(StR8070LUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_ST9070L_イラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_ST9070L_X_ON, Location = new Point(80, 144) } },
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.Road_ST9070L_Y_ON, Location = new Point(94, 162) } },
                        { SwitchButtonType.Setting, new GuideInfo{ Image = Resources.Road_ST9070L_A_ON, Location = new Point(47, 53) } },
                    }
                }
            });

            // Same as StR9170R: one set with three buttons and no Sprint set.
            Of.Add(StR8070RUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_ST9070R_イラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_ST9070R_X_ON, Location = new Point(146, 144) } },
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.Road_ST9070R_Y_ON, Location = new Point(127, 163) } },
                        { SwitchButtonType.Setting, new GuideInfo{ Image = Resources.Road_ST9070R_A_ON, Location = new Point(150, 53) } },
                    }
                }
            });
            #endregion

            #region スイッチ
            // Unlike the shifters, the LeftX image here comes from an _A_ resource and LeftY from
            // a _B_ one. LeftX also lies to the right of LeftY, at x 130 against 92.
            Of.Add(SwR600Unit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    // The SWR600 background is placed at CoordinateBase, and both button points
                    // are literals like the ones above.
                    Back = new GuideInfo{ Image = Resources.Road_SWR600イラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_SWR600_A_ON, Location = new Point(130, 148) } },
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.Road_SWR600_B_ON, Location = new Point(92, 138) } },
                    }
                }
            });

            // Both buttons share x 95 and stack vertically: LeftX at y 108 and LeftY 25 pixels
            // lower at 133.
            Of.Add(SwR671LUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_R671Lイラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_R671L_A_ON, Location = new Point(95, 108) } },
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.Road_R671L_B_ON, Location = new Point(95, 133) } },
                    }
                }
            });

            // Keeps the same 25-pixel vertical spacing as the left unit, moved to x 106.
            Of.Add(SwR671RUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_R671Rイラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_R671R_A_ON, Location = new Point(106, 108) } },
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.Road_R671R_B_ON, Location = new Point(106, 133) } },
                    }
                }
            });

            // Uses the Comfort_SWS resources. LeftY is to the left of and slightly below LeftX, at
            // (69, 183) against (124, 177).
            Of.Add(SwS705Unit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Comfort_SWSイラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Comfort_SWS_X_ON, Location = new Point(124, 177) } },
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.Comfort_SWS_Y_ON, Location = new Point(69, 183) } },
                    }
                }
            });

            // Single set with only LeftX at (100, 132).
            Of.Add(Sw9071LUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_SW9071L_イラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_SW9071L_X_ON, Location = new Point(100, 132) } },
                    }
                }
            });

            // Same point (100, 132) as the left unit, drawn with the right-side images.
            Of.Add(Sw9071RUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_SW9071R_イラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_SW9071R_X_ON, Location = new Point(100, 132) } },
                    }
                }
            });

            // Full-frame entry: the background and every button image are drawn from the same
            // CoordinateBase point, not from separate button points. The first set carries
            // Shift2Up and Shift3Up, and the second carries Shift2Down and Shift3Down. Both sets
            // also hold a SwitchButtonType.None key with its own image, so code iterating Buttons
            // meets None as an ordinary entry beside the shift keys.
            Of.Add(SwM9050LUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    // The background and the three button images of this set are numbered
                    // resources in sequence, X01 to X04, all placed at (20, 31).
                    Back = new GuideInfo{ Image = Resources.SW_M9050_L_X01, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.Shift2Up, new GuideInfo{ Image = Resources.SW_M9050_L_X02, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                        { SwitchButtonType.Shift3Up, new GuideInfo{ Image = Resources.SW_M9050_L_X03, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                        { SwitchButtonType.None, new GuideInfo{ Image = Resources.SW_M9050_L_X04, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                    }
                },
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.SW_M9050_L_Y01, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.Shift2Down, new GuideInfo{ Image = Resources.SW_M9050_L_Y02, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                        { SwitchButtonType.Shift3Down, new GuideInfo{ Image = Resources.SW_M9050_L_Y03, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                        { SwitchButtonType.None, new GuideInfo{ Image = Resources.SW_M9050_L_Y04, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                    }
                },
            });

            // Same layout and keys as the left entry, drawn with the _R_ images.
            Of.Add(SwM9050RUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    // As on the left, every image in both sets of this entry starts at
                    // CoordinateBase.
                    Back = new GuideInfo{ Image = Resources.SW_M9050_R_X01, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.Shift2Up, new GuideInfo{ Image = Resources.SW_M9050_R_X02, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                        { SwitchButtonType.Shift3Up, new GuideInfo{ Image = Resources.SW_M9050_R_X03, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                        { SwitchButtonType.None, new GuideInfo{ Image = Resources.SW_M9050_R_X04, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                    }
                },
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.SW_M9050_R_Y01, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.Shift2Down, new GuideInfo{ Image = Resources.SW_M9050_R_Y02, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                        { SwitchButtonType.Shift3Down, new GuideInfo{ Image = Resources.SW_M9050_R_Y03, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                        { SwitchButtonType.None, new GuideInfo{ Image = Resources.SW_M9050_R_Y04, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                    }
                },
            });

            // Repeats SwM9050L exactly, set for set and key for key, including the None entries.
            Of.Add(SwM9050LAUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.SW_M9050_L_X01, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.Shift2Up, new GuideInfo{ Image = Resources.SW_M9050_L_X02, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                        { SwitchButtonType.Shift3Up, new GuideInfo{ Image = Resources.SW_M9050_L_X03, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                        { SwitchButtonType.None, new GuideInfo{ Image = Resources.SW_M9050_L_X04, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                    }
                },
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.SW_M9050_L_Y01, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.Shift2Down, new GuideInfo{ Image = Resources.SW_M9050_L_Y02, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                        { SwitchButtonType.Shift3Down, new GuideInfo{ Image = Resources.SW_M9050_L_Y03, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                        { SwitchButtonType.None, new GuideInfo{ Image = Resources.SW_M9050_L_Y04, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                    }
                },
            });

            // Full-frame like SwM9050L, but with one button per set: LeftX in the first set and
            // LeftY in the second, each beside a None image.
            Of.Add(SwM8050LUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    // The L_SW images used here are shared with SwM8050LA, SwE8000L and SwE8000LS
                    // below.
                    Back = new GuideInfo{ Image = Resources.L_SW_X01, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.L_SW_X02, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                        { SwitchButtonType.None, new GuideInfo{ Image = Resources.L_SW_X03, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                    }
                },
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.L_SW_Y01, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.L_SW_Y02, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                        { SwitchButtonType.None, new GuideInfo{ Image = Resources.L_SW_Y03, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                    }
                },
            });

            // Right counterpart built from the R_SW images, with the same keys and CoordinateBase
            // points as the left entry.
            Of.Add(SwM8050RUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.R_SW_X01, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.R_SW_X02, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                        { SwitchButtonType.None, new GuideInfo{ Image = Resources.R_SW_X03, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                    }
                },
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.R_SW_Y01, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.R_SW_Y02, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                        { SwitchButtonType.None, new GuideInfo{ Image = Resources.R_SW_Y03, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                    }
                },
            });

            // Same data as SwM8050L.
            Of.Add(SwM8050LAUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.L_SW_X01, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.L_SW_X02, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                        { SwitchButtonType.None, new GuideInfo{ Image = Resources.L_SW_X03, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                    }
                },
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.L_SW_Y01, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.L_SW_Y02, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                        { SwitchButtonType.None, new GuideInfo{ Image = Resources.L_SW_Y03, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                    }
                },
            });

            // Three buttons stacked at x 105: LeftX, LeftY and LeftZ at y 76, 124 and 173, which
            // are steps of 48 and 49 pixels. This and the right entry below are the only entries
            // here with a LeftZ key.
            Of.Add(SwE6000LUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    // One background resource serves both the left and the right SWE6000 entries.
                    Back = new GuideInfo{ Image = Resources.EBike_SWE6000イラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.EBike_SWE6000_X_ON, Location = new Point(105, 76) } },
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.EBike_SWE6000_Y_ON, Location = new Point(105, 124) } },
                        { SwitchButtonType.LeftZ, new GuideInfo{ Image = Resources.EBike_SWE6000_Z_ON, Location = new Point(105, 173) } },
                    }
                }
            });

            // Equal in every value to the left entry, background included, so both sides draw the
            // same pictures at the same points.
            Of.Add(SwE6000RUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.EBike_SWE6000イラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.EBike_SWE6000_X_ON, Location = new Point(105, 76) } },
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.EBike_SWE6000_Y_ON, Location = new Point(105, 124) } },
                        { SwitchButtonType.LeftZ, new GuideInfo{ Image = Resources.EBike_SWE6000_Z_ON, Location = new Point(105, 173) } },
                    }
                }
            });

            // Three buttons, with Setting at (110, 160) beside LeftX at (69, 121) and LeftY at
            // (68, 162).
            Of.Add(SwE6010LUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.EBike_SW_E6010_L, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.EBike_SW_E6010_L_X_ON, Location = new Point(69, 121) } },
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.EBike_SW_E6010_L_Y_ON, Location = new Point(68, 162) } },
                        { SwitchButtonType.Setting, new GuideInfo{ Image = Resources.EBike_SW_E6010_L_A_ON, Location = new Point(110, 160) } },
                    }
                }
            });

            // Same images and points as SwE6010L.
            Of.Add(SwE6010LSUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.EBike_SW_E6010_L, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.EBike_SW_E6010_L_X_ON, Location = new Point(69, 121) } },
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.EBike_SW_E6010_L_Y_ON, Location = new Point(68, 162) } },
                        { SwitchButtonType.Setting, new GuideInfo{ Image = Resources.EBike_SW_E6010_L_A_ON, Location = new Point(110, 160) } },
                    }
                }
            });

            // Right counterpart with its own images. LeftX sits at (88, 125) and Setting at (108,
            // 160), so the points do not simply mirror the left unit's.
            Of.Add(SwE6010RUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.EBike_SW_E6010_R, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.EBike_SW_E6010_R_X_ON, Location = new Point(88, 125) } },
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.EBike_SW_E6010_R_Y_ON, Location = new Point(90, 162) } },
                        { SwitchButtonType.Setting, new GuideInfo{ Image = Resources.EBike_SW_E6010_R_A_ON, Location = new Point(108, 160) } },
                    }
                }
            });

            // Uses the same L_SW images and full-frame layout as SwM8050L: LeftX and None in the
            // first set, LeftY and None in the second.
            Of.Add(SwE8000LUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.L_SW_X01, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.L_SW_X02, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                        { SwitchButtonType.None, new GuideInfo{ Image = Resources.L_SW_X03, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                    }
                },
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.L_SW_Y01, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.L_SW_Y02, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                        { SwitchButtonType.None, new GuideInfo{ Image = Resources.L_SW_Y03, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                    }
                },
            });

            // Same data as SwE8000L.
            Of.Add(SwE8000LSUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.L_SW_X01, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.L_SW_X02, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                        { SwitchButtonType.None, new GuideInfo{ Image = Resources.L_SW_X03, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                    }
                },
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.L_SW_Y01, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftY, new GuideInfo{ Image = Resources.L_SW_Y02, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                        { SwitchButtonType.None, new GuideInfo{ Image = Resources.L_SW_Y03, Location = new Point(CoordinateBase.x, CoordinateBase.y) } },
                    }
                },
            });

            // Single LeftX at (129, 141). The right entry below is identical, background included.
            Of.Add(SwR9150LUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_SWR9150_イラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_SWR9150_X_ON, Location = new Point(129, 141) } },
                    }
                }
            });

            // Identical to SwR9150L.
            Of.Add(SwR9150RUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_SWR9150_イラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_SWR9150_X_ON, Location = new Point(129, 141) } },
                    }
                }
            });

            // Single LeftX at (101, 118). The right entry below is identical.
            Of.Add(SwR9160LUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_SWR9160_イラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_SWR9160_X_ON, Location = new Point(101, 118) } },
                    }
                }
            });

            // Identical to SwR9160L.
            Of.Add(SwR9160RUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_SWR9160_イラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.LeftX, new GuideInfo{ Image = Resources.Road_SWR9160_X_ON, Location = new Point(101, 118) } },
                    }
                }
            });
            #endregion

            #region ジャンクションアダプタ

            // Junction adapter entries. Each has one button under the GearMotor key and nothing
            // else, so code reading these sets finds no LeftX or LeftY.
            Of.Add(SmEw67AEUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    // The background is at CoordinateBase, and the single GearMotor image sits at
                    // (133, 191).
                    Back = new GuideInfo{ Image = Resources.Road_JCT_Aイラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.GearMotor, new GuideInfo{ Image = Resources.Road_JCT_C_G, Location = new Point(133, 191) } },
                    }
                }
            });

            // Has its own background and GearMotor image, with the button at (93, 158).
            Of.Add(SmEw90AUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_EW90A_ジャンクションAイラスト, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.GearMotor, new GuideInfo{ Image = Resources.Road_EW90A_JCT_C_G, Location = new Point(93, 158) } },
                    }
                }
            });

            // Has its own background and GearMotor image, with the button at (88, 137).
            Of.Add(SmEw90BUnit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_EW90B_ジャンクションAイラスト, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.GearMotor, new GuideInfo{ Image = Resources.Road_EW90B_JCT_C_G, Location = new Point(88, 137) } },
                    }
                }
            });

            // Again a single GearMotor key, here at (130, 145).
            Of.Add(EwRs910Unit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.Road_EWRS910_イラスト背景, Location = new Point(CoordinateBase.x, CoordinateBase.y) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.GearMotor, new GuideInfo{ Image = Resources.Road_EWRS910_X_ON, Location = new Point(130, 145) } },
                    }
                }
            });
            #endregion

            #region SC用
            // The background is placed at (27, 31), seven pixels right of CoordinateBase on the
            // same y. The only button is GearMotor at (96, 243), lower than any button point
            // above.
            Of.Add(ScM9050Unit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    // This background point is repeated for ScM9051 and ScMt800 below, not taken
                    // from CoordinateBase, so changing the base does not move these three.
                    Back = new GuideInfo{ Image = Resources.SC_M9050_OFF, Location = new Point(27, 31) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.GearMotor, new GuideInfo{ Image = Resources.SC_M9050_SW, Location = new Point(96, 243) } },
                    }
                }
            });

            // This set assigns no Back, so Back keeps the default that SwitchGuideSet gives it,
            // and any reader must handle a set without a background picture. Its two buttons,
            // Power and Lamp, sit side by side at y 257, 48 pixels apart in x.
            Of.Add(ScE6010Unit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.Power, new GuideInfo{ Image = Resources.EBike_SCE6010_SW_Left, Location = new Point(109, 257) } },
                        { SwitchButtonType.Lamp, new GuideInfo{ Image = Resources.EBike_SCE6010_SW_Right, Location = new Point(157, 257) } },
                    }
                }
            });

            // The background point (42, -2) is the only negative coordinate in the table: its top
            // two pixels lie above y 0 of the drawing space.
            Of.Add(ScE8000Unit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    // The Power button at (98, 243) lies two pixels right of the ScM9050 GearMotor
                    // point.
                    Back = new GuideInfo{ Image = Resources.EBike_SCE8000_診断_全黒画面, Location = new Point(42, -2) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.Power, new GuideInfo{ Image = Resources.EBike_SCE8000_SW, Location = new Point(98, 243) } },
                    }
                }
            });

            // Same background, point and GearMotor button as ScM9050.
            Of.Add(ScM9051Unit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.SC_M9050_OFF, Location = new Point(27, 31) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.GearMotor, new GuideInfo{ Image = Resources.SC_M9050_SW, Location = new Point(96, 243) } },
                    }
                }
            });

            // A third model carrying the ScM9050 values, so changing that layout means editing all
            // three entries by hand.
            Of.Add(ScMt800Unit.Spec.ModelNo, new[]{
                new SwitchGuideSet{
                    Back = new GuideInfo{ Image = Resources.SC_M9050_OFF, Location = new Point(27, 31) },
                    Buttons = new Dictionary<SwitchButtonType, GuideInfo>{
                        { SwitchButtonType.GearMotor, new GuideInfo{ Image = Resources.SC_M9050_SW, Location = new Point(96, 243) } },
                    }
                }
            });
            #endregion

        }
    }
}
