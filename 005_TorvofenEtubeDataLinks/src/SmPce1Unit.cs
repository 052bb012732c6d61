/*
 * Defines the fixed description of the SM-PCE1 PC interface: its USB identity, unit numbers and a
 * single firmware generation. These are built once in the static constructor and shared by every
 * instance.
 */
namespace Torvofen.EtubeDataLinks
{
	public class SmPce1Unit : PcInterfaceUnit
	{
		#region Public Properties
		/// <summary>
		/// PCインターフェースデバイス情報
		/// </summary>
		public static PcInterfaceDeviceSpec InterfaceDeviceSpec { get; private set; }
		/// <summary>
		/// ユニット情報
		/// </summary>
		public static UnitSpec Spec { get; private set; }
		#endregion

		static SmPce1Unit()
		{
			InterfaceDeviceSpec = new PcInterfaceDeviceSpec()
			{
				Name = "SM-PCE1",
				VenderId = "VID_1E44",
				ProductId = "PID_71F4",
				HasCapacitor = true,
			};
			Spec = new UnitSpec()
			{
				Category = UnitCategory.PCInterface,
				SeriesNo = 0x01,
				UnitNo = 0x09,
				ModelNo = "SM-PCE1",
				MaxConnectCount = 1,
				Customize = null,
				Diagnosis = null,
			};
			// Assigned after Spec exists because the generation entry copies Spec.SeriesNo and
			// Spec.UnitNo; those assignments also set the entry's series and unit flags.
			Spec.Firmware = new FirmwareSpec()
			{
				DcasFileSpec = new FirmwareFileSpec
				{
					BaseFileName = "PCE1",
					UnitGenerationSpecs = new UnitGenerationInfo[]
					{
						new UnitGenerationInfo
						{
							GenerationNo = 0,
							SubstrateNo = 0x01,
							BootloaderVersion = new EtubeCommons.BootloaderVersion(),
							FirmwareSeriesNo = Spec.SeriesNo,
							FirmwareUnitNo = Spec.UnitNo,
						}
					}
				},
				MaxPacketSize = 0x0004
			};
		}

		/// <summary>
		/// ユニットのインスタンスを生成するコンストラクタです。
		/// </summary>
		public SmPce1Unit()
		{
			// Instances point at the shared static spec objects, not at copies of them.
			devSpec = InterfaceDeviceSpec;
			spec = Spec;
		}
	}
}
