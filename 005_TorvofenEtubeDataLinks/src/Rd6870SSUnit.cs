/*
 * Defines the RD-6870-SS unit on top of Rd6770Unit by giving it its own UnitSpec. The static
 * constructor builds one spec before the class is first used, and each instance, as well as the
 * static Spec property, refers to that single object.
 */
using System.Collections.Generic;

namespace Torvofen.EtubeDataLinks
{
	/// <summary>
	/// RD-6870-SS Functional Unit.
	/// </summary>
	public class Rd6870SSUnit : Rd6770Unit
	{
		public Rd6870SSUnit(byte slotNo)
			: base(slotNo)
		{
			this.spec = unitSpec;
		}

		public static UnitSpec Spec
		{
			get { return Rd6870SSUnit.unitSpec; }
		}

		static Rd6870SSUnit()
		{
			unitSpec = new UnitSpec()
			{
				Category = UnitCategory.RD,
				SeriesNo = 7,
				UnitNo = 4,
				PartNo = 0,
				ModelNo = "RD-6870-SS",
				MaxConnectCount = 1,
				IsBleConnection = true,		// TECH_CLIENT-2121
				Customize = new CustomizeSpec()
			};

			// TECH_CLIENT-424
			unitSpec.Firmware = new FirmwareSpec()
			{
				DcasFileSpec = new FirmwareFileSpec()
				{
					BaseFileName = "RD9070",
					DownloadFileName = new string[] { "RD9070" },
					UnitGenerationSpecs = new UnitGenerationInfo[] {
						new UnitGenerationInfo(){
							GenerationNo = 0,
							SubstrateNo = 1,					// RD-9070 マイコン基板
							BootloaderVersion = new Torvofen.EtubeCommons.BootloaderVersion(),
							FirmwareSeriesNo = Rd9070Unit.Spec.SeriesNo,
							FirmwareUnitNo = Rd9070Unit.Spec.UnitNo,
						}
					}
				}
			};

			// TECH_CLIENT-47 TECH_CLIENT-48 TECH_CLIENT-49 TECH_CLIENT-50
			unitSpec.UnitLogDefinitions = new List<UnitLogDefinitionItem>()
			{
				RDUnitLogHelper.CreateItemSynchroCs(),
				RDUnitLogHelper.CreateItemShiftSpeed(),
				RDUnitLogHelper.CreateItemAdjustLevel(),
			};
		}

		private static UnitSpec unitSpec;
	}
}
