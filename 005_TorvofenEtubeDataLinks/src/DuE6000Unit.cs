using System.Collections.Generic;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
	/// <summary>
	/// DU-E6000 drive unit, and the base of the other drive units (DU-E6001, DU-E6002, DU-E6010,
	/// DU-E6012, DU-E6050, DU-E8000, DU-E8080), which replace spec in their constructors.
	/// </summary>
	public class DuE6000Unit : Unit
	{
		static UnitSpec spec_;

		/// <summary>
		/// The battery behind this drive unit, read from the drive unit until a read succeeds; null
		/// when it could not be read.
		/// </summary>
		private Unit batteryUnit;

		/// <summary>
		/// Whether the battery has been read successfully.
		/// </summary>
		private bool isBatteryUnitLoaded;

		static public UnitSpec Spec
		{
			get { return spec_; }
		}

		static DuE6000Unit()
		{
			spec_ = new UnitSpec()
			{
				Category = UnitCategory.DU,
				SeriesNo = 8,
				UnitNo = 0,
				ModelNo = "DU-E6000",
				MinimumBootloaderGenerationNo = 2,
				MaxConnectCount = 1,
				IsMaster = true,
				Customize = new CustomizeSpec(),
			};
			spec_.Firmware = new FirmwareSpec()
			{
				DcasFileSpec = new FirmwareFileSpec()
				{
					BaseFileName = "DUE6000-D",
					UnitGenerationSpecs = new UnitGenerationInfo[] {
						new UnitGenerationInfo {
							GenerationNo = 0,
							SubstrateNo = 1,
							BootloaderVersion = new BootloaderVersion(),
							FirmwareSeriesNo = spec_.SeriesNo,
							FirmwareUnitNo = spec_.UnitNo,
						},
					},
				},
				RenesasSpec = new FirmwareSpec.RenesasFirmwareSpec()
				{
					FileSpec = new FirmwareFileSpec()
					{
						BaseFileName = "DUE6000-M",
						UnitGenerationSpecs = new UnitGenerationInfo[] {
							new UnitGenerationInfo {
								GenerationNo = 0,
								SubstrateNo = 1,
								BootloaderVersion = new BootloaderVersion(),
								FirmwareSeriesNo = spec_.SeriesNo,
								FirmwareUnitNo = spec_.UnitNo,
							},
						},
					},
					WriteAddress = 0x00FC0000,
					UpdateStateTimeout = 6000,
					StartTimeout = 6000,
					WriteAddressSetTimeout = 4000,
					CheckSumTimeout = 2000,
					WaitAfterWrite = 100,
					FinishTimeout = 21000,
					ResetTimeout = 6000,
					MaxRetryCount = 5,
				},
			};

			spec_.UnitLogDefinitions = new List<UnitLogDefinitionItem>
			{
				DUUnitLogHelper.CreateItemTotalDistance(),
				DUUnitLogHelper.CreateItemLamp(),
				DUUnitLogHelper.CreateItemTireCircumference(),
				DUUnitLogHelper.CreateItemRearForm(),
				DUUnitLogHelper.CreateItemRearPowerType(),
				DUUnitLogHelper.CreateItemMaxGear(),
				DUUnitLogHelper.CreateItemFrontTeeth(),
				DUUnitLogHelper.CreateItemRearTeeth(),
				DUUnitLogHelper.CreateItemStartMode(),
				DUUnitLogHelper.CreateItemAssistPattern(),
				DUUnitLogHelper.CreateItemAutoGearChangeMode(),
				DUUnitLogHelper.CreateItemAutoGearChangeAdjust(),
			};
		}

		public DuE6000Unit(byte slotNo)
			: base(slotNo)
		{
			this.spec = spec_;
		}

		/// <summary>
		/// バッテリーユニット。初回にDUからバッテリー種別を読み、種別に合うユニットを作る。
		/// 読めない場合はnull(次に読み直す)。
		/// </summary>
		public Unit BatteryUnit
		{
			get
			{
				if (!isBatteryUnitLoaded)
				{
					batteryUnit = ReadBatteryUnit();
					isBatteryUnitLoaded = batteryUnit != null;
				}
				return batteryUnit;
			}
		}

		/// <summary>
		/// DUからバッテリー種別を読み、そのバッテリーのユニットを返す。
		/// </summary>
		private Unit ReadBatteryUnit()
		{
			// The reply layout depends on the drive unit: true for DU-E6000, false for the
			// DU-E6001 family (series 12), null for the others.
			bool? du = this.spec.SeriesNo == spec_.SeriesNo ? true
				: this.spec.SeriesNo == DuE6001Unit.Spec.SeriesNo ? false : (bool?)null;
			int dufw = (this.Version ?? FirmwareVersion.Invalid).ToInteger();
			var result = new byte[3];
			if (!DUUnitDataLink.GetBatteryParameter(this.SlotNo, result, du, dufw))
			{
				return null;
			}
			switch ((BatteryType)result[0])
			{
				case BatteryType.BtE6000:
					return new BtE6000Unit();
				case BatteryType.BtE6010:
					return new BtE6010Unit();
				case BatteryType.BtE6001:
					return new BtE6001Unit();
				case BatteryType.BtE8010:
					return new BtE8010Unit();
				case BatteryType.BtE8020:
					return new BtE8020Unit();
				default:
					return new BtOthersUnit();
			}
		}
	}
}
