using System.Collections.Generic;
using Torvofen.EtubeCommons;
using Torvofen.EtubeData;
using Torvofen.SMPCE1COM;

namespace Torvofen.EtubeDataLinks
{
	/// <summary>
	/// DU-E6010 drive unit, identified by its discrimination bytes since SeriesNo and UnitNo equal
	/// those of DU-E6001 and DU-E6050.
	/// </summary>
	public class DuE6010Unit : DuE6000Unit
	{
		static UnitSpec spec_;

		static public UnitSpec Spec
		{
			get { return spec_; }
		}

		static DuE6010Unit()
		{
			spec_ = new UnitSpec()
			{
				Category = UnitCategory.DU,
				SeriesNo = 12,
				UnitNo = 0,
				ModelDiscriminationParams = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 },
				ModelNo = "DU-E6010",
				MinimumBootloaderGenerationNo = 2,
				MaxConnectCount = 1,
				IsMaster = true,
				Customize = new CustomizeSpec(),
			};
			// Uses DUE6010 DCAS and Renesas firmware files; the timeouts and retry count apply to
			// the Renesas write steps.
			spec_.Firmware = new FirmwareSpec()
			{
				DcasFileSpec = new FirmwareFileSpec()
				{
					BaseFileName = "DUE6010-D",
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
						BaseFileName = "DUE6010-M",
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

			// The unit log has the same items as DU-E6001.
			spec_.UnitLogDefinitions = DuE6001Unit.Spec.UnitLogDefinitions;
		}

		public DuE6010Unit(byte slotNo)
			: base(slotNo)
		{
			this.spec = spec_;
		}


	}
}
