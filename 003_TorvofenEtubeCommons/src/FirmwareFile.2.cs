using System;
using System.Collections.Generic;

namespace Torvofen.EtubeCommons
{
    /// <summary>
    /// Four-part firmware version. Prototype, invalid and interface-unit builds are marked by
    /// special component values.
    /// </summary>
    public class FirmwareVersion : IComparable, IComparable<FirmwareVersion>, IEquatable<FirmwareVersion>
    {
        public byte Major;
        public byte Minor;
        public byte SubMinor;
        public byte Revision;

        private bool isRevisionDisplay;

        public FirmwareVersion ()
            :this(0, 0, 0, 0)
        {
        }

        public FirmwareVersion(byte major, byte minor, byte subMinor)
            : this(major, minor, subMinor, 0)
        {
        }

        public FirmwareVersion(byte major, byte minor, byte subMinor, byte revision)
        {
            this.Major = major;
            this.Minor = minor;
            this.SubMinor = subMinor;
            this.Revision = revision;
        }

        public bool IsRevisionDisplay
        {
            set { this.isRevisionDisplay = value; }
            get { return this.isRevisionDisplay; }
        }

        public static int GetValue(byte major, byte minor, byte subMinor, byte revision)
        {
            return (major << 20) | (minor << 16) | (subMinor << 8) | revision;
        }

        public int ToInteger()
        {
            return ToInteger(4);
        }

        public int ToInteger(int level)
        {
            byte major = 0 < level ? this.Major : (byte)0;
            byte minor = 1 < level ? this.Minor : (byte)0;
            byte subMinor = 2 < level ? this.SubMinor : (byte)0;
            byte revision = 3 < level ? this.Revision : (byte)0;
            return GetValue(major, minor, subMinor, revision);
        }

        public bool IsPcInterfaceUnitPrototype
        {
            get { return this.Major == 0x0f && this.Minor == 0x0e && this.SubMinor == 0xfe; }
        }

        public bool IsPrototype
        {
            // Any version whose minor part is 15 counts as a prototype.
            get { return this.Minor == 0x0f; }
        }

        public bool IsInvalid
        {
            get { return Major == 0xff && Minor == 0xff && SubMinor == 0xff; }
        }

        public override string ToString()
        {
            if (this.IsInvalid)
            {
                return "N/A";
            }
            if (this.IsRevisionDisplay)
            {
                return ToStringFull();
            }
            return string.Format("{0}.{1}.{2}", Major, Minor, SubMinor);
        }

        public string ToStringFull()
        {
            return string.Format("{0}.{1}.{2}.{3}", Major, Minor, SubMinor, Revision);
        }

        public static FirmwareVersion Minimum
        {
            get { return new FirmwareVersion(); }
        }

        public static FirmwareVersion Invalid
        {
            get { return new FirmwareVersion(0xff, 0xff, 0xff); }
        }

        /// <summary>
        /// Needs at least three dot-separated byte values and returns null otherwise. A fourth part
        /// is optional, and if it fails to parse the revision is left at 0. A null text throws.
        /// </summary>
        public static FirmwareVersion From(string text)
        {
            FirmwareVersion version = null;
            var versions = text.Split('.');
            if (2 < versions.Length)
            {
                byte major = 0;
                byte minor = 0;
                byte subMinor = 0;
                if (Byte.TryParse(versions[0], out major) &&
                    Byte.TryParse(versions[1], out minor) &&
                    Byte.TryParse(versions[2], out subMinor))
                {
                    version = new FirmwareVersion() { Major = major, Minor = minor, SubMinor = subMinor };

                    if (3 < versions.Length)
                    {
                        byte revision = 0;
                        if (Byte.TryParse(versions[3], out revision))
                        {
                            version.Revision = revision;
                        }
                    }
                }
            }

            return version;
        }

        public void Set(byte major, byte minor, byte subMinor, byte revision)
        {
            this.Major = major;
            this.Minor = minor;
            this.SubMinor = subMinor;
            this.Revision = revision;
        }

        public bool Equals(FirmwareVersion other)
        {
            return null != other && ToInteger() == other.ToInteger();
        }

        public int CompareTo(FirmwareVersion other)
        {
            // A null other compares as -1, so every version sorts above null.
            return ToInteger() - (null != other ? other.ToInteger() : -1);
        }

        public int CompareTo(object obj)
        {
            var other = obj as FirmwareVersion;
            if (null == other)
            {
                // The non-generic overload rejects null and other types instead of ranking them.
                throw new ArgumentException();
            }

            return ToInteger() - (null != other ? other.ToInteger() : -1);
        }
    }
    
    public class BootloaderVersion : FirmwareVersion
    {
        public BootloaderVersion ()
            :this(0, 0, 0, 0)
        {
        }
    
        public BootloaderVersion(byte major, byte minor, byte subMinor)
            : this(major, minor, subMinor, 0)
        {
        }
    
        /// <summary>
        /// The last argument is dropped; Revision is always 0 for bootloader versions built
        /// here.
        /// </summary>
        public BootloaderVersion(byte cpuCode, byte bootloaderInstallationCode, byte major, byte minor)
            : base(cpuCode, bootloaderInstallationCode, major, 0)
        {
        }
        
        /// <summary>
        /// Always prints all four parts, whatever IsRevisionDisplay is set to.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}.{1}.{2}.{3}", this.Major, this.Minor, this.SubMinor, this.Revision);
        }
    }

    public class MspIc1FirmwareFile : FirmwareFile
    {
        public override FirmwareFileType FileType
        {
            get { return FirmwareFileType.MspIc1; }
        }

        public MspIc1FirmwareFile(string filePath, string unitType, FirmwareVersion version)
            : base(filePath, unitType, version)
        { }

        public override IEnumerable<EmbedInfo> GetEmbedInfos()
        {
            // Byte offsets of values embedded in the image; RequiredAppVersion spans three bytes.
            return new EmbedInfo[]
              { 
                  new EmbedInfo { Name = "VersionMajorMinor", Address = 0x04 }
                , new EmbedInfo { Name = "VersionSubMinor", Address = 0x05 }
                , new EmbedInfo { Name = "VersionRevision", Address = 0x06 }
                , new EmbedInfo { Name = "SeriesNo", Address = 0x18 }
                , new EmbedInfo { Name = "UnitNo", Address = 0x19 }
                , new EmbedInfo { Name = "CompatibleVersionMajorMinor", Address = 0x08 }
                , new EmbedInfo { Name = "CompatibleVersionSubMinor", Address = 0x09 }
                , new EmbedInfo { Name = "CompatibleVersionRevision", Address = 0x0a }
                , new EmbedInfo { Name = "RequiredAppVersion", Address = 0x0c, Length=3 }
              };
        }
    }
    
    public class MspIc2FirmwareFile : MspIc1FirmwareFile
    {
        public override FirmwareFileType FileType
        {
            get { return FirmwareFileType.MspIc2; }
        }

        public MspIc2FirmwareFile(string filePath, string unitType, FirmwareVersion version)
            : base(filePath, unitType, version)
        { }
    }

    public class RenesasFirmwareFile : FirmwareFile
    {
        public RenesasFirmwareFile(string filePath, string unitType, FirmwareVersion version)
            : base(filePath, unitType, version)
        { }

        public override FirmwareFileType FileType
        {
            get { return FirmwareFileType.Renesas; }
        }

        public override IEnumerable<EmbedInfo> GetEmbedInfos()
        {
            return new EmbedInfo[]
              { 
                  new EmbedInfo { Name = "VersionMajorMinor", Address = 0x08 }
                , new EmbedInfo { Name = "VersionSubMinor", Address = 0x09 }
                , new EmbedInfo { Name = "VersionRevision", Address = 0x0a }
                , new EmbedInfo { Name = "SeriesNo", Address = 14 }
                , new EmbedInfo { Name = "UnitNo", Address = 15 }
                , new EmbedInfo { Name = "CompatibleVersionMajorMinor", Address = 0x10 }
                , new EmbedInfo { Name = "CompatibleVersionSubMinor", Address = 0x11 }
                , new EmbedInfo { Name = "CompatibleVersionRevision", Address = 0x12 }
              };
        }
    }

    public class NordicApplicationFirmwareFile : FirmwareFile
    {
        public NordicApplicationFirmwareFile(string filePath, string unitType, FirmwareVersion version)
            : base(filePath, unitType, version)
        { }

        public override FirmwareFileType FileType
        {
            get { return FirmwareFileType.Application; }
        }

        public override IEnumerable<EmbedInfo> GetEmbedInfos()
        {
            // Nordic images carry no embedded fields at fixed offsets.
            return new EmbedInfo[0];
        }
        
    }
    
    public class NordicBootLoaderFirmwareFile : NordicApplicationFirmwareFile
    {
        public override FirmwareFileType FileType
        {
            get { return FirmwareFileType.BootLoader; }
        }

        public NordicBootLoaderFirmwareFile(string filePath, string unitType, FirmwareVersion version)
            : base(filePath, unitType, version)
        { }
    }
    
    public class NordicSoftDeviceFirmwareFile : NordicApplicationFirmwareFile
    {
        public override FirmwareFileType FileType
        {
            get { return FirmwareFileType.SoftDevice; }
        }

        public NordicSoftDeviceFirmwareFile(string filePath, string unitType, FirmwareVersion version)
            : base(filePath, unitType, version)
        { }
    }

    public class DcasFirmwareFile : FirmwareFile
    {
        public DcasFirmwareFile(string filePath, string unitType, FirmwareVersion version)
            : base(filePath, unitType, version)
        { }

        public override FirmwareFileType FileType
        {
            get { return FirmwareFileType.DCAS; }
        }

        public override IEnumerable<EmbedInfo> GetEmbedInfos()
        {
            // Byte offsets of the values embedded in a DCAS image header.
            return new EmbedInfo[]
              {
                  new EmbedInfo { Name = "SeriesNo", Address = 0x10 }
                , new EmbedInfo { Name = "UnitNo", Address = 0x11 }
                , new EmbedInfo { Name = "DCASVersion", Address = 0x12 }
                , new EmbedInfo { Name = "RequiredAppVersion", Address = 0x13, Length = 3, SupportVersion = RequiredAppVersionSupportVersion }
              };
        }
    }

    public class BootBatchFile : FirmwareFile
    {
        public BootBatchFile(string filePath, string unitType, FirmwareVersion version)
            : base(filePath, unitType, version)
        { }

        public override FirmwareFileType FileType
        {
            get { return FirmwareFileType.BootPatch; }
        }

        public override IEnumerable<EmbedInfo> GetEmbedInfos()
        {
            // A boot patch names the micon generation it is made for.
            return new EmbedInfo[]
              {
                  new EmbedInfo { Name = "MiconGenerationNo", Address = 0x10 }
              };
        }
    }
}
