using System.Collections.Generic;

namespace Torvofen.EtubeCommons
{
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
