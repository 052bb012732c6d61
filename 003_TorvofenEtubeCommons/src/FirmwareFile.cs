/*
 * Represents a firmware image on disk whose size, full contents and small fields stored at fixed
 * file offsets are each read only on first access and then cached. Create picks a concrete
 * subclass from the unit type string through GetFileType. Each subclass supplies its FileType and
 * the list of embedded fields, and the constructor turns that list into one cached reader per
 * field name. Properties such as SeriesNo or MiconVersion read through those readers and fall back
 * to 0xFF, an empty Version or a default FirmwareVersion when a field is absent. Reset drops every
 * cache so the next access reads the file again.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Commons;

using Torvofen.EtubeData;

namespace Torvofen.EtubeCommons
{
	public abstract class FirmwareFile : IComparable, IComparable<FirmwareFile>
	{
		public static class EmbedInfoNames
		{
			public const string SeriesNo = "SeriesNo";
			public const string UnitNo = "UnitNo";
			public const string DCASVersion = "DCASVersion";
			public const string MiconGenerationNo = "MiconGenerationNo";
			public const string RequiredAppVersion = "RequiredAppVersion";
			public const string VersionMajorMinor = "VersionMajorMinor";
			public const string VersionSubMinor = "VersionSubMinor";
			public const string VersionRevision = "VersionRevision";
			public const string CompatibleVersionMajorMinor = "CompatibleVersionMajorMinor";
			public const string CompatibleVersionSubMinor = "CompatibleVersionSubMinor";
			public const string CompatibleVersionRevision = "CompatibleVersionRevision";
		}

		public class EmbedInfo
		{
			public string Name { get; set; }
			public long Address { get; set; }
			public int Length { get; set; }
			public FirmwareVersion SupportVersion { get; set; }

			/// <summary>
			/// By default a field is one byte long and readable from any firmware version.
			/// </summary>
			public EmbedInfo()
			{
				Length = 1;
				SupportVersion = FirmwareVersion.Minimum;
			}
		}

		private readonly EtubeLazy<long> fileSize;
		private readonly EtubeLazy<byte[]> binaryData;
		/// <summary>
		/// Maps each embedded field name to its cached reader; built once by
		/// InitializeEmbedInfoGetters.
		/// </summary>
		private IDictionary<string, EtubeLazy<byte[]>> embedInfoGetters;

		private static readonly FirmwareVersion requiredAppVersionSupportVersion = new FirmwareVersion(2, 5, 0);

		public static FirmwareVersion RequiredAppVersionSupportVersion { get { return requiredAppVersionSupportVersion; } }

		public string FilePath { get; private set; }
		public string UnitType { get; private set; }
		public FirmwareVersion Version { get; private set; }

		public long FileSize { get { return fileSize.Value; } }
		public byte[] BinaryData { get { return binaryData.Value; } }
		/// <summary>
		/// 0xFF is the fallback when SeriesNo is not declared, is gated off by version, or lies
		/// past the end of the file, since ReadByte returns -1 there and the cast to byte yields
		/// 0xFF.
		/// </summary>
		public bool IsIncludeEmbedInfo { get { return (SeriesNo != 0xFF); } }
		public byte SeriesNo { get { return GetEmbedData1("SeriesNo") ?? 0xFF; } }
		public byte UnitNo { get { return GetEmbedData1("UnitNo") ?? 0xFF; } }
		public byte DCASVersion { get { return GetEmbedData1("DCASVersion") ?? 0xFF; } }
		public byte MiconGenerationNo { get { return GetEmbedData1("MiconGenerationNo") ?? 0xFF; } }
		public Version RequiredAppVersion
		{
			get
			{
				// Uses the first three bytes as major, minor and build; a missing or shorter field
				// gives new Version(), which is 0.0.
				var value = GetEmbedData("RequiredAppVersion");

				if ((value == null) || (value.Length < 3))
					return new Version();

				return new Version(value[0], value[1], value[2]);
			}
		}
		public FirmwareVersion MiconVersion { get { return GetFirmwareVersion("VersionMajorMinor", "VersionSubMinor", "VersionRevision"); } }
		public FirmwareVersion CompatibleVersion { get { return GetFirmwareVersion("CompatibleVersionMajorMinor", "CompatibleVersionSubMinor", "CompatibleVersionRevision"); } }

		public string VersionText { get { return ((Version != null) ? Version.ToString() : string.Empty); } }
		public FirmwareFile This { get { return this; } }

		private FirmwareVersion GetFirmwareVersion(String keyMajorMinor, String keySubMinor, String keyRevision)
		{
			// BitConverter.ToString turns a one-byte field into two hex digits, and each digit
			// becomes one version part: byte 0x12 gives "12", so major is 1 and minor is 2.
			var tmpMajorMinor = BitConverter.ToString(GetEmbedData(keyMajorMinor));
			byte major = 0;
			byte minor = 0;
			if (tmpMajorMinor.Length > 0)
			{
				var radix = 16;
				major = (tmpMajorMinor.Length == 2) ? Convert.ToByte(tmpMajorMinor[0]+"", radix) : (byte)0;
				minor = (tmpMajorMinor.Length == 2) ? Convert.ToByte(tmpMajorMinor[1]+"", radix) : Convert.ToByte(tmpMajorMinor[0]+"", radix);
			}
			var subMinor = GetEmbedData(keySubMinor);
			var revision = GetEmbedData(keyRevision);
			// Sub-minor and revision take the first byte of their fields; if either field is
			// empty, the default FirmwareVersion is returned.
			if (subMinor.Length > 0 && revision.Length > 0)
			{
				return new FirmwareVersion(major, minor, subMinor[0], revision[0]);
			}
			else
			{
				return new FirmwareVersion();
			}
		}

		/// <summary>
		/// Each file type that GetFileType can return has a case here; any other type yields null.
		/// </summary>
		public static FirmwareFile Create(String filePath, String unitType, FirmwareVersion version)
		{
			switch (GetFileType(unitType))
			{
				case FirmwareFileType.DCAS:
					return new DcasFirmwareFile(filePath, unitType, version);
				case FirmwareFileType.Renesas:
					return new RenesasFirmwareFile(filePath, unitType, version);
				case FirmwareFileType.BootPatch:
					return new BootBatchFile(filePath, unitType, version);
				case FirmwareFileType.BootLoader:
					return new NordicBootLoaderFirmwareFile(filePath, unitType, version);
				case FirmwareFileType.SoftDevice:
					return new NordicSoftDeviceFirmwareFile(filePath, unitType, version);
				case FirmwareFileType.Application:
					return new NordicApplicationFirmwareFile(filePath, unitType, version);
				case FirmwareFileType.MspIc1:
					return new MspIc1FirmwareFile(filePath, unitType, version);
				case FirmwareFileType.MspIc2:
					return new MspIc2FirmwareFile(filePath, unitType, version);
			}
			return null;
		}

		public override string ToString()
		{
			return string.Format("<{0}>", Path.GetFileName(FilePath));
		}

		/// <summary>
		/// Tests run in order and the first match wins, so a name with a trailing "-M" or "-M" plus
		/// one digit is Renesas before any other test. A DFU name without a -bt, -sd or -ap suffix
		/// falls through to the FCR9100P tests and then to DCAS.
		/// </summary>
		public static FirmwareFileType GetFileType(String unitType)
		{
			if (unitType.IsMatch("-M[0-9]?$"))
			{
				return FirmwareFileType.Renesas;
			}
			else if (unitType.IsMatch(Constants.Firmware.BootBaseName))
			{ 
				return FirmwareFileType.BootPatch;
			}
			else if (unitType.IsMatch(Constants.Firmware.DfuBaseName))
			{
				if (unitType.IsMatch("-bt[0-9]?$"))
				{
					return FirmwareFileType.BootLoader;
				}
				else if (unitType.IsMatch("-sd[0-9]?$"))
				{
					return FirmwareFileType.SoftDevice;
				}
				else if (unitType.IsMatch("-ap[0-9]?$"))
				{
					return FirmwareFileType.Application;
				}
			}

			// The pattern is anchored at both ends, so it matches only "FCR9100P-" or "FCR9100P-R"
			// as the whole string.
			if (unitType.IsMatch("^FCR9100P-R?$"))
			{
				return FirmwareFileType.MspIc1;
			}
			else if (unitType.IsMatch("^FCR9100P-L?$"))
			{
				return FirmwareFileType.MspIc2;
			}
			return FirmwareFileType.DCAS;
		}

		public abstract FirmwareFileType FileType { get; }

		public abstract IEnumerable<EmbedInfo> GetEmbedInfos();

		/// <summary>
		/// No file access happens here; size, contents and fields are read only when first
		/// requested. GetEmbedInfos is called from this base constructor, so an override runs
		/// before the subclass constructor body.
		/// </summary>
		protected FirmwareFile(String filePath, String unitType, FirmwareVersion version)
		{
			FilePath = filePath;
			UnitType = unitType;
			Version = version;

			fileSize = new EtubeLazy<long>(
				() =>
				{
					var result = 0L;
					var info = new FileInfo(FilePath);
					result = info.Length;
					return result;
				}
			);
			binaryData = new EtubeLazy<byte[]>(
				() =>
				{
					byte[] result = null;
					result = File.ReadAllBytes(FilePath);
					return result;
				}
			);

			InitializeEmbedInfoGetters();
		}

		/// <summary>
		/// Clears the size, content and field caches so that later reads see the current file on
		/// disk.
		/// </summary>
		public void Reset()
		{
			fileSize.Reset();
			binaryData.Reset();

			foreach (var each in embedInfoGetters.Values)
			{
				each.Reset();
			}
		}

		private void InitializeEmbedInfoGetters()
		{
			embedInfoGetters = new Dictionary<string, EtubeLazy<byte[]>>();

			var infos = GetEmbedInfos();

			foreach (var info in infos)
			{
				var localInfo = info;

				EtubeLazy<byte[]> etubeLazy = new EtubeLazy<byte[]>(
					() =>
					{
						// A field that needs a newer firmware than this file's Version yields
						// null, which the properties treat as absent.
						if (Version.ToInteger() < localInfo.SupportVersion.ToInteger())
						{
							return null;
						}

						// The buffer is allocated before the existence check, so a missing file or
						// a failed read returns zero-filled or partly filled bytes, not null.
						var bytes = new byte[localInfo.Length];

						if (File.Exists(FilePath))
						{
							try
							{
								using (var stream = File.OpenRead(FilePath))
								{
									// Address is an absolute offset from the start of the file.
									stream.Seek(localInfo.Address, SeekOrigin.Begin);

									for (var j = 0; j < bytes.Length; j++)
									{
										bytes[j] = (byte)stream.ReadByte();
									}
								}
							}
							catch (Exception exception)
							{
								Log.ExceptionLog(exception);
							}
						}

						return bytes;
					});

				// If two infos share a Name, the later one replaces the earlier.
				embedInfoGetters[localInfo.Name] = etubeLazy;
			}
		}

		private byte[] GetEmbedData(String embedInfoName)
		{
			// A name that the subclass does not declare yields null instead of throwing.
			if (!embedInfoGetters.ContainsKey(embedInfoName))
			{
				return null;
			}

			var etubeLazy = embedInfoGetters[embedInfoName];

			return etubeLazy.Value;
		}

		private byte? GetEmbedData1(String embedInfoName)
		{
			var value = GetEmbedData(embedInfoName);

			if ((value == null) || (value.Length < 1))
				return null;

			return value[0];
		}

		public int CompareTo(object obj)
		{
			return CompareTo(obj as FirmwareFile);
		}

		public int CompareTo(FirmwareFile other)
		{
			// Orders by the integer form of Version; a null other, or one with a null Version,
			// counts as -1, so this file compares greater whenever its own integer is 0 or more.
			return Version.ToInteger() -
				((other != null) && (other.Version != null) ? other.Version.ToInteger() : -1);
		}
	}
}
