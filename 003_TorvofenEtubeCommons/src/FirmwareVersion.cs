/*
 * Holds a four-part firmware version as public byte fields and packs it into one integer for
 * equality and ordering. It can parse a version from dotted text and format it back. Fixed byte
 * patterns mark invalid and prototype versions. BootloaderVersion reuses the same storage but
 * always prints all four parts.
 */
using System;
using System.Collections.Generic;

namespace Torvofen.EtubeCommons
{
    public class FirmwareVersion : IComparable, IComparable<FirmwareVersion>, IEquatable<FirmwareVersion>
    {
        public byte Major;
        public byte Minor;
        public byte SubMinor;
        public byte Revision;

        /// <summary>
        /// Off by default; when set, ToString includes the revision.
        /// </summary>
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

        /// <summary>
        /// Depends on Minor alone; the prototype filters in FirmwareFileManager use it.
        /// </summary>
        public bool IsPrototype
        {
            get { return this.Minor == 0x0f; }
        }

        public bool IsInvalid
        {
            // Revision is not checked, so Invalid and any 255.255.255.x count as invalid.
            get { return Major == 0xff && Minor == 0xff && SubMinor == 0xff; }
        }

        /// <summary>
        /// The invalid check runs first, so an invalid version prints "N/A" even when
        /// IsRevisionDisplay is set.
        /// </summary>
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
        /// Needs at least three dot-separated parts that each parse as a byte (0–255); otherwise it
        /// returns null, as for "1.2" or "1.2.300". A fourth part sets Revision only if it parses,
        /// so "1.2.3.x" gives 1.2.3.0. Any parts after the fourth are ignored.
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

        /// <summary>
        /// Compares packed integers only; IsRevisionDisplay plays no part.
        /// </summary>
        public bool Equals(FirmwareVersion other)
        {
            return null != other && ToInteger() == other.ToInteger();
        }

        /// <summary>
        /// A null other counts as -1, so every version compares greater than null.
        /// </summary>
        public int CompareTo(FirmwareVersion other)
        {
            return ToInteger() - (null != other ? other.ToInteger() : -1);
        }

        /// <summary>
        /// Throws ArgumentException for null or for an object that is not a FirmwareVersion.
        /// </summary>
        public int CompareTo(object obj)
        {
            var other = obj as FirmwareVersion;
            if (null == other)
            {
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
        /// Always prints four parts, ignoring both IsRevisionDisplay and the invalid check.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}.{1}.{2}.{3}", this.Major, this.Minor, this.SubMinor, this.Revision);
        }
    }
}
