/*
 * Defines the DU-E6050 drive unit as a DuE6000Unit with its own static UnitSpec, built once and
 * shared by every instance. Apart from ModelNo and ModelDiscriminationParams it carries the same
 * values as DuE6001Unit, including the DUE6001 firmware file names, the Renesas timing and the
 * thirteen DUUnitLogHelper log items.
 */
using System.Collections.Generic;
using Torvofen.EtubeCommons;
using Torvofen.EtubeData;
using Torvofen.SMPCE1COM;

namespace Torvofen.EtubeDataLinks
{
	public class DuE6050Unit : DuE6000Unit
	{
		static UnitSpec spec_;

		static public UnitSpec Spec
		{
			get { return spec_; }
		}

		static DuE6050Unit()
		{
			// SeriesNo 12 and UnitNo 0 are the same as in DuE6001Unit, so among the identifying
			// fields only the ModelDiscriminationParams bytes and ModelNo tell the two specs
			// apart.
			spec_ = new UnitSpec()
			{
				Category = UnitCategory.DU,
				SeriesNo = 12,
				UnitNo = 0,
				ModelDiscriminationParams = new byte[] { 0x05, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 },
				ModelNo = "DU-E6050",
				MinimumBootloaderGenerationNo = 2,
				MaxConnectCount = 1,
				IsMaster = true,
				Customize = new CustomizeSpec(),
			};
			// Assigned after spec_ exists because the generation entries copy spec_.SeriesNo and
			// spec_.UnitNo, which cannot be read inside spec_'s own initializer.
			spec_.Firmware = new FirmwareSpec()
			{
				DcasFileSpec = new FirmwareFileSpec()
				{
					BaseFileName = "DUE6001-D",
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
						BaseFileName = "DUE6001-M",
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
				DUUnitLogHelper.CreateItemMountingAngle(),
				DUUnitLogHelper.CreateItemAssistPattern(),
				DUUnitLogHelper.CreateItemAutoGearChangeMode(),
				DUUnitLogHelper.CreateItemAutoGearChangeAdjust(),
			};
		}

		public DuE6050Unit(byte slotNo)
			: base(slotNo)
		{
			// Overrides the spec chosen by the DuE6000Unit constructor with the shared DU-E6050
			// spec.
			this.spec = spec_;
		}


	}
}
