/*
 * Defines three switch-unit types, each holding one static UnitSpec that its static constructor
 * builds once and that Spec exposes. All three specs use series 2 and unit 1 and differ in PartNo,
 * model number and category. They share the same firmware file names and two generation entries.
 * The instance constructor assigns the static spec to the inherited spec field. Each type's
 * CreateSwitchButtonDefinition maps buttons X and Y to a condition type and a byte index.
 * SwR600Unit resolves its log values at call time from whichever unit instance it can find for the
 * slot.
 */
using System.Collections.Generic;
using System.Linq;
using Commons;

namespace Torvofen.EtubeDataLinks {
	public class St6770LUnit : SwitchFunctionalUnit {
		/// <summary>
		/// Built once by the static constructor and returned both by Spec and, through the
		/// constructor, by each instance.
		/// </summary>
		private static UnitSpec stlSpec;

		static St6770LUnit() {
			stlSpec = new UnitSpec {
				Category = UnitCategory.ST,
				SeriesNo = 2,
				UnitNo = 1,
				PartNo = 1,
				ModelNo = "ST-6770-L",
				MaxConnectCount = 6,
				IsBleConnection = true,
				Customize = new SwitchCustomizeSpec {
					SupportConditions = new List<EtubeTuple<byte, string>> {
						EtubeTuple.Create((byte)0, "Front Shift Up"),
						EtubeTuple.Create((byte)1, "Front Shift Down"),
						EtubeTuple.Create((byte)2, "Rear Shift Up"),
						EtubeTuple.Create((byte)3, "Rear Shift Down"),
					},
				},
				RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_St6770_DFly,
			};

			// Assigned after the object initializer because it reads stlSpec.SeriesNo and UnitNo,
			// and stlSpec has no value until the initializer completes.
			stlSpec.Firmware = new FirmwareSpec {
				DcasFileSpec = new FirmwareFileSpec {
					BaseFileName = "ST6770",
					DownloadFileName = new string[] { "ST6770" },
					UnitGenerationSpecs = new UnitGenerationInfo[] {
						new UnitGenerationInfo { GenerationNo = 0, SubstrateNo = 1, BootloaderVersion = new Torvofen.EtubeCommons.BootloaderVersion(), FirmwareSeriesNo = stlSpec.SeriesNo, FirmwareUnitNo = stlSpec.UnitNo }, // HJ
						new UnitGenerationInfo { GenerationNo = 2, SubstrateNo = 2, BootloaderVersion = new Torvofen.EtubeCommons.BootloaderVersion(3, 2, 0, 0), FirmwareSeriesNo = stlSpec.SeriesNo, FirmwareUnitNo = stlSpec.UnitNo }, // HK
					}
				}
			};

			// Both log items come from the shared helper and are keyed "SwitchX" and "SwitchY".
			stlSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem> {
				StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchX"),
				StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchY"),
			};
		}

		/// <summary>
		/// Runs after the static constructor, so stlSpec is always built by the time it is assigned
		/// here.
		/// </summary>
		public St6770LUnit(byte slotNo) : base(slotNo) {
			spec = stlSpec;
		}

		public static UnitSpec Spec {
			get {
				return stlSpec;
			}
		}

		/// <summary>
		/// X uses SW_A with index 0 and Y uses SW_B with index 1; the right-hand unit and SW-R600
		/// use indexes 3 and 2 instead.
		/// </summary>
		protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition() {
			return new SwitchButton[] {
					new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_A, (byte)0),
					new SwitchButton(SwitchButtonType.Y, SwitchConditionType.SW_B, (byte)1)
				};
		}
	}

	public class St6770RUnit : SwitchFunctionalUnit {
		private static UnitSpec strSpec;

		static St6770RUnit() {
			strSpec = new UnitSpec {
				Category = UnitCategory.ST,
				SeriesNo = 2,
				UnitNo = 1,
				PartNo = 2,
				ModelNo = "ST-6770-R",
				MaxConnectCount = 6,
				IsBleConnection = true,
				Customize = new SwitchCustomizeSpec {
					SupportConditions = new List<EtubeTuple<byte, string>> {
						EtubeTuple.Create((byte)0, "Front Shift Up"),
						EtubeTuple.Create((byte)1, "Front Shift Down"),
						EtubeTuple.Create((byte)2, "Rear Shift Up"),
						EtubeTuple.Create((byte)3, "Rear Shift Down"),
					},
				},
				RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_St6770_DFly,
			};

			// Set after the initializer for the same reason as in St6770LUnit: it reads strSpec's
			// own numbers.
			strSpec.Firmware = new FirmwareSpec {
				DcasFileSpec = new FirmwareFileSpec {
					BaseFileName = "ST6770",
					DownloadFileName = new string[] { "ST6770" },
					UnitGenerationSpecs = new UnitGenerationInfo[] {
						new UnitGenerationInfo { GenerationNo = 0, SubstrateNo = 1, BootloaderVersion = new Torvofen.EtubeCommons.BootloaderVersion(), FirmwareSeriesNo = strSpec.SeriesNo, FirmwareUnitNo = strSpec.UnitNo }, // HJ
						new UnitGenerationInfo { GenerationNo = 2, SubstrateNo = 2, BootloaderVersion = new Torvofen.EtubeCommons.BootloaderVersion(3, 2, 0, 0), FirmwareSeriesNo = strSpec.SeriesNo, FirmwareUnitNo = strSpec.UnitNo }, // HK
					}
				}
			};

			strSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem> {
				StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchX"),
				StUnitLogHelper.CreateUnitLogDefinitionItem("SwitchY"),
			};
		}

		/// <summary>
		/// Assigns the R-side spec; it differs from the L spec only in PartNo and ModelNo.
		/// </summary>
		public St6770RUnit(byte slotNo) : base(slotNo) {
			spec = strSpec;
		}

		public static UnitSpec Spec {
			get {
				return strSpec;
			}
		}

		/// <summary>
		/// Same condition types as the left unit, but X uses index 3 and Y uses index 2.
		/// </summary>
		protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition() {
			return new SwitchButton[] {
					new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_A, (byte)3),
					new SwitchButton(SwitchButtonType.Y, SwitchConditionType.SW_B, (byte)2)
				};
		}
	}

	public class SwR600Unit : SwitchFunctionalUnit {
		private static UnitSpec swSpec;

		static SwR600Unit() {
			swSpec = new UnitSpec {
				Category = UnitCategory.SW,
				SeriesNo = 2,
				UnitNo = 1,
				PartNo = 3,
				ModelNo = "SW-R600",
				MaxConnectCount = 6,
				IsBleConnection = true,
				Customize = new SwitchCustomizeSpec {
					SupportConditions = new List<EtubeTuple<byte, string>> {
						EtubeTuple.Create((byte)0, "Front Shift Up"),
						EtubeTuple.Create((byte)1, "Front Shift Down"),
						EtubeTuple.Create((byte)2, "Rear Shift Up"),
						EtubeTuple.Create((byte)3, "Rear Shift Down"),
					},
				},
				RequireDflySettingVersion = CompatibilityConfig.RequiredFirmwareVersion_St6770_DFly,
			};

			// The generation entries take their series and unit numbers from St6770LUnit.Spec,
			// which runs that type's static constructor first; both values equal this spec's own
			// (2 and 1).
			swSpec.Firmware = new FirmwareSpec {
				DcasFileSpec = new FirmwareFileSpec {
					BaseFileName = "ST6770",
					DownloadFileName = new string[] { "ST6770" },
					UnitGenerationSpecs = new UnitGenerationInfo[] {
						new UnitGenerationInfo { GenerationNo = 0, SubstrateNo = 1, BootloaderVersion = new Torvofen.EtubeCommons.BootloaderVersion(), FirmwareSeriesNo = St6770LUnit.Spec.SeriesNo, FirmwareUnitNo = St6770LUnit.Spec.UnitNo }, // HJ
						new UnitGenerationInfo { GenerationNo = 2, SubstrateNo = 2, BootloaderVersion = new Torvofen.EtubeCommons.BootloaderVersion(3, 2, 0, 0), FirmwareSeriesNo = St6770LUnit.Spec.SeriesNo, FirmwareUnitNo = St6770LUnit.Spec.UnitNo }, // HK
					}
				}
			};

			// CD-U9000・SM-SW-R600間の通電時、互いのログを取得するために、定義をコピーせず参照させる
			swSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem> {
				new UnitLogDefinitionItem {
					// Each delegate assumes a unit for the slot exists either in UnitManager or in
					// the preset connecting list, and returns null when loading the switch
					// condition fails.
					Key = "SwitchX",
					UnitKey = null,
					GetUnitLogData = (slotNo) => {
						// ロガー等から呼び出される際はSwitchFunctionalUnitのインスタンスが得られるはず
						var u = UnitManager.Get(slotNo) as SwitchFunctionalUnit;
						// CD-U9000等から呼び出された場合はまだ接続確立していないのでインスタンスが得られないので、
						// 他のSwitchFunctionalUnitからスイッチ対応定義情報を引き出して使いまわす
						if (u == null) u = UnitManager.PresetConnectingUnitList.FirstOrDefault(aui => aui.SlotNo == slotNo) as SwitchFunctionalUnit;
						// スイッチ詳細情報取得
						if (u.LoadSwitchCondition() == false) return null;
						// First throws if the unit defines no X button, so the unit's button list
						// must contain one.
						var x = u.Buttons.First(s => s.ButtonType == SwitchButtonType.X);
						return x.ConditionValue;
					},
				},
				new UnitLogDefinitionItem {
					Key = "SwitchY",
					UnitKey = null,
					GetUnitLogData = (slotNo) => {
						// ロガー等から呼び出される際はSwitchFunctionalUnitのインスタンスが得られるはず
						var u = UnitManager.Get(slotNo) as SwitchFunctionalUnit;
						// CD-U9000等から呼び出された場合はまだ接続確立していないのでインスタンスが得られないので、
						// 他のSwitchFunctionalUnitからスイッチ対応定義情報を引き出して使いまわす
						if (u == null) u = UnitManager.PresetConnectingUnitList.FirstOrDefault(aui => aui.SlotNo == slotNo) as SwitchFunctionalUnit;
						// スイッチ詳細情報取得
						if (u.LoadSwitchCondition() == false) return null;
						// Same lookup as SwitchX but for the Y button.
						var y = u.Buttons.First(s => s.ButtonType == SwitchButtonType.Y);
						return y.ConditionValue;
					},
				},
			};
		}

		public SwR600Unit(byte slotNo) : base(slotNo) {
			spec = swSpec;
		}

		public static UnitSpec Spec {
			get {
				return swSpec;
			}
		}

		/// <summary>
		/// Unlike the ST units, X is paired with SW_B and Y with SW_A, on indexes 3 and 2.
		/// </summary>
		protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition() {
			return new SwitchButton[] {
					new SwitchButton(SwitchButtonType.X, SwitchConditionType.SW_B, (byte)3),
					new SwitchButton(SwitchButtonType.Y, SwitchConditionType.SW_A, (byte)2)
				};
		}
	}
}
