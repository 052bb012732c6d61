/*
 * Defines three EW unit models. SmEw67AEUnit is a switch unit with a single Adjust button and a
 * static LED test command. SmEw90AUnit and SmEw90BUnit inherit that button layout and command but
 * carry their own static specs. Each class builds its spec once in its static constructor, filling
 * the identity fields before the firmware generation table that copies them. Instance constructors
 * chain down the hierarchy, so a derived instance first receives the SmEw67AE spec and then has it
 * replaced by its own.
 */
using Commons;
using Torvofen.EtubeCommons;
using Torvofen.SMPCE1COM;
using System.Collections.Generic;

namespace Torvofen.EtubeDataLinks
{
    // SM-EW67-A-E
    public class SmEw67AEUnit : SwitchFunctionalUnit
    {
        private static UnitSpec smEw67AESpec;
        public static UnitSpec Spec => smEw67AESpec;

        static SmEw67AEUnit()
        {
            smEw67AESpec = new UnitSpec()
            {
                Category = UnitCategory.EW,
                SeriesNo = 0x02,
                UnitNo = 0x02,
                ModelNo = "SM-EW67-A-E",
                MaxConnectCount = 1,
                Customize = null
            };

            // Lists two generations, 0 and 2, on substrates 0x01 and 0x02. Only generation 2 sets
            // an explicit bootloader version; generation 0 uses the parameterless
            // BootloaderVersion.
            smEw67AESpec.Firmware = new FirmwareSpec()
            {
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "EW67A",
                    UnitGenerationSpecs = new UnitGenerationInfo[]
                    {
                        new UnitGenerationInfo()
                        {
                            GenerationNo = 0,
                            SubstrateNo = 0x01,
                            BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = smEw67AESpec.SeriesNo,
                            FirmwareUnitNo = smEw67AESpec.UnitNo
                        },
                        new UnitGenerationInfo()
                        {
                            GenerationNo = 2,
                            SubstrateNo = 0x02,

                            /* 新年度品と旧年度品でBLVERが変わっている */
                            BootloaderVersion = new BootloaderVersion(3,2,0,0), /* BLVERの「最後に更新した修正履歴 - メジャー」～「BRD EX-Ver 1000の位」までを指定 */

                            FirmwareSeriesNo = smEw67AESpec.SeriesNo,
                            FirmwareUnitNo = smEw67AESpec.UnitNo
                        },
                    }
                }
            };
        }
        public SmEw67AEUnit(byte slotNo)
            : base(slotNo)
        {
            // Runs after SwitchFunctionalUnit's constructor; the SmEw90 constructors run after
            // this line and overwrite the value again.
            spec = smEw67AESpec;
        }

        protected override IEnumerable<SwitchButton> CreateSwitchButtonDefinition()
        {
            // One Adjust button with SwitchConditionType.None; SmEw90AUnit and SmEw90BUnit reuse
            // this list because they do not override the method.
            return new SwitchButton[] { new SwitchButton(SwitchButtonType.Adjust, SwitchConditionType.None, 0) };
        }

        /// <summary>
        /// Static, so it can target any slot without an instance. It builds a command with a
        /// one-byte payload named DSP_TEST_SET, sends it and waits for the reply, then returns true
        /// only when the reply result is Success and false for every other CommunicationResult.
        /// </summary>
        public static bool SendLED(byte slotNo, byte sendLedData)
        {
            UnitCommandSetting command = UnitCommandSetting.Make(slotNo, 0x05, 0x28, new byte[] { sendLedData })
                .SetCommandName("DSP_TEST_SET");
            UnitCommandReply result = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(command);
            return result.Result == Torvofen.SMPCE1COM.CommunicationResult.Success;
        }
    }

    public class SmEw90AUnit : SmEw67AEUnit
    {
        private static UnitSpec unitSpec;
        /// <summary>
        /// This class declares its own static Spec, which hides the inherited one, so
        /// SmEw90AUnit.Spec yields this model's spec while SmEw67AEUnit.Spec still yields the base
        /// model's.
        /// </summary>
        public static UnitSpec Spec => unitSpec;

        static SmEw90AUnit()
        {
            unitSpec = new UnitSpec()
            {
                Category = UnitCategory.EW,
                SeriesNo = 0x04,
                UnitNo = 0x02,
                ModelNo = "SM-EW90-A",
                MaxConnectCount = 1,
                IsBleConnection = true
            };

            // Same two-generation layout as the base model, but generation 2 uses bootloader
            // version 3,2,4,0 and both entries copy this spec's SeriesNo 0x04.
            unitSpec.Firmware = new FirmwareSpec()
            {
                DcasFileSpec = new FirmwareFileSpec()
                {
                    BaseFileName = "SMEW90A",
                    DownloadFileName = new string[]
                    {
                        "SMEW90A",
                    },
                    UnitGenerationSpecs = new UnitGenerationInfo[]
                    {
                        new UnitGenerationInfo()
                        {
                            GenerationNo = 0,
                            SubstrateNo = 0x01,
                            BootloaderVersion = new BootloaderVersion(),
                            FirmwareSeriesNo = unitSpec.SeriesNo,
                            FirmwareUnitNo = unitSpec.UnitNo
                        },
						// 新世代品の追加
                        new UnitGenerationInfo()
                        {
                           GenerationNo = 2,
                           SubstrateNo = 0x02,

                           // BLVERの「最後に更新した修正履歴 - メジャー」～「BRD EX-Ver 1000の位」までを指定
                           BootloaderVersion = new BootloaderVersion(3,2,4,0), 

                           FirmwareSeriesNo = unitSpec.SeriesNo,
                           FirmwareUnitNo = unitSpec.UnitNo
                        },
                    }
                }
            };
		}

		public SmEw90AUnit(byte slotNo)
			: base(slotNo)
		{
			// Replaces the SmEw67AE spec that the base constructor assigned.
			spec = unitSpec;
		}
	}

	public class SmEw90BUnit : SmEw67AEUnit
	{
		private static UnitSpec unitSpec;
		public static UnitSpec Spec => unitSpec;

		/// <summary>
		/// Differs from SmEw90AUnit only in SeriesNo 0x05, the model name and the file names; the
		/// generation table has the same shape and the same generation 2 bootloader version.
		/// </summary>
		static SmEw90BUnit()
		{
			unitSpec = new UnitSpec()
			{
				Category = UnitCategory.EW,
				SeriesNo = 0x05,
				UnitNo = 0x02,
				ModelNo = "SM-EW90-B",
				MaxConnectCount = 1,
				IsBleConnection = true
			};

			unitSpec.Firmware = new FirmwareSpec()
			{
				DcasFileSpec = new FirmwareFileSpec()
				{
					BaseFileName = "SMEW90B",
					DownloadFileName = new string[]
					{
						"SMEW90B",
					},
					UnitGenerationSpecs = new UnitGenerationInfo[]
					{
						new UnitGenerationInfo()
						{
							GenerationNo = 0,
							SubstrateNo = 0x01,
							BootloaderVersion = new BootloaderVersion(),
							FirmwareSeriesNo = unitSpec.SeriesNo,
							FirmwareUnitNo = unitSpec.UnitNo
						},
						// 新世代品の追加
						new UnitGenerationInfo()
						{
						   GenerationNo = 2,
						   SubstrateNo = 0x02,

                           // BLVERの「最後に更新した修正履歴 - メジャー」～「BRD EX-Ver 1000の位」までを指定
						   BootloaderVersion = new BootloaderVersion(3,2,4,0),

						   FirmwareSeriesNo = unitSpec.SeriesNo,
						   FirmwareUnitNo = unitSpec.UnitNo
						},
					}
				}
			};
		}

		public SmEw90BUnit(byte slotNo)
			: base(slotNo)
		{
			// Replaces the SmEw67AE spec set by the base constructor, as in SmEw90AUnit.
			spec = unitSpec;
		}
	}
}
