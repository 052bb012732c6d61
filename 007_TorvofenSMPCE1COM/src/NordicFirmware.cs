/*
 * Helpers for Intel HEX firmware text. CalculateBinLength scans the records for the address span
 * that data records cover. Convert copies the data bytes into a 0xFF-filled buffer, placing each
 * at an offset from the lowest data address. Crc16ccitt runs a chainable CRC-16-CCITT over a
 * buffer. Size the buffer with CalculateBinLength before calling Convert, because Convert writes
 * up to binLength bytes into ret. NordicErrorException carries a DfuOperationStatus value.
 */
using System;
using Torvofen.EtubeCommons;

namespace Torvofen.SMPCE1COM {
	public class NordicErrorException : Exception {
		public DfuOperationStatus DfuError;

		public NordicErrorException(DfuOperationStatus error) {
			DfuError = error;
		}
	}

	public class NordicFirmware {
		public const int PACKET_SIZE = 20;

		private const byte START_DFU_REQUEST = 0x01;
		private const ushort DeviceType = 0xFFFF;
		private const ushort DeviceRevision = 0xFFFF;
		private const ulong ApplicationVersion = 0xFFFFFFFF;
		private const byte INITIALIZE_DFU_PARAMETERS_REQUEST = 0x02;
		private const byte END_INIT_PACKET = 0x01;

		/// <summary>
		/// Only uppercase hex digits map to 0 to 15; 'a' gives 42, and characters below '0' log an
		/// error and give 0.
		/// </summary>
		private byte ascii2char(byte ascii) {
			if (ascii >= 'A') return ((byte)(ascii - ('A' - 10)));
			if (ascii >= '0') return ((byte)(ascii - '0'));
			Log.CommunicationLog(null, "ascii2char error");
			return 0;
		}

		/// <summary>
		/// Reads two digits, high nibble first, so "3F" gives 0x3F.
		/// </summary>
		private byte readByte(byte[] data, int offset) {
			byte h = ascii2char(data[offset]);
			byte l = ascii2char(data[offset + 1]);

			return ((byte)((h << 4) | l));
		}

		/// <summary>
		/// Reads four digits big-endian, so "1A2B" gives 0x1A2B.
		/// </summary>
		private ushort readAddress(byte[] data, int offset) {
			byte h = readByte(data, offset);
			byte l = readByte(data, offset + 2);

			return ((ushort)((h << 8) | l));
		}

		public int CalculateBinLength(byte[] hex) {
			// Null or empty input returns 0, and so does any record that does not start with ':'.
			if (hex == null || hex.Length == 0) {
				return 0;
			}

			uint max = 0x00000000;
			uint min = 0xFFFFFFFF;
			int offset = 0;
			uint addres = 0x00000000;
			bool isEnd;

			do {
				isEnd = false;
				if (hex[offset++] != ':') {
					return 0;
				}

				byte n = readByte(hex, offset);
				offset += 2;

				ushort address = readAddress(hex, offset);
				offset += 4;

				byte t = readByte(hex, offset);
				offset += 2;

				switch (t) {
					case 0x04:
						uint segH = (uint)readAddress(hex, offset);
						// The check applies only after a nonzero base has been set. The
						// subtraction is unsigned, so a new base below max also wraps to a large
						// value and ends the scan.
						if (addres > 0x00000000) {
							if (((segH << 16) - (max)) >= 65536) {
								isEnd = true;
							}
						}

						addres = (segH << 16);
						break;

					case 0x02:
						uint segS = ((uint)readAddress(hex, offset)) << 4;
						if (addres > 0x00000000) {
							if ((segS - max) >= 65536) {
								isEnd = true;
							}
						}

						addres = segS;
						break;

					case 0x00:
						if (min > (addres + address)) {
							min = addres + address;
						}
						if (max < (addres + address + n)) {
							max = (addres + address + n);
						}
						break;
				}
				if (isEnd) {
					break;
				}
				// Record types 02 and 04 carry 2 data bytes, so this step also skips their address
				// field; the extra 2 skip the record checksum.
				offset += 2 * n;

				offset += 2;

				if (offset < hex.Length && hex[offset] == '\r') offset++;
				if (offset < hex.Length && hex[offset] == '\n') offset++;
			} while (offset < hex.Length);

			uint retLength;

			// Data below 0x1000 is measured from 0x1000. Example: min 0, max 0x2002 gives 0x1002,
			// which rounds up to 0x1004.
			if (min < 0x00001000) {
				retLength = max - 0x00001000;
			}
			else {
				retLength = max - min;
			}

			if ((retLength % 4) != 0) {
				retLength += 4 - retLength % 4;
			}

			return (int)retLength;
		}


		public void Convert(byte[] hex, int binLength, ref byte[] ret) {
			int length = hex.Length;
			int offset = 0;

			uint addres = 0x00000000;
			uint min = 0x00000000;

			// Unwritten bytes stay 0xFF; ret must hold at least binLength bytes.
			for (int i = 0; i < binLength; i++) ret[i] = 0xFF;

			do {
				if (hex[offset++] != ':') {
					return;
				}

				byte n = readByte(hex, offset);
				offset += 2;

				ushort address = readAddress(hex, offset);
				offset += 4;

				byte t = readByte(hex, offset);
				offset += 2;

				switch (t) {
					case 0x04:
						uint segH = (uint)readAddress(hex, offset);
						offset += 4;
						addres = (segH << 16);
						break;

					case 0x02:
						uint segS = ((uint)readAddress(hex, offset)) << 4;
						offset += 4;
						addres = segS;
						break;

					case 0x00:
						// min is set by each data record until it reaches 0x1000 or more, so it
						// ends up as the address of the first data record at or above 0x1000.
						if (min < 0x00001000) {
							min = addres + address;
						}

						// Example: with min 0x1000, a 16-byte record at 0x1010 fills ret[0x10] to
						// ret[0x1F]; records below 0x1000 or past binLength are skipped.
						if ((addres + address) >= 0x00001000 && ((addres + address + n - min) <= binLength)) {
							for (int i = 0; i < n; i++) {
								ret[(addres + address) + i - min] = readByte(hex, offset);
								offset += 2;
							}

						}
						else {
							offset += 2 * n;
						}
						break;

					default:
						offset += 2 * n;
						break;
				}

				offset += 2;

				if (offset < length && hex[offset] == '\r') offset++;
				if (offset < length && hex[offset] == '\n') offset++;
			} while (offset != length);
		}

		/// <summary>
		/// Processes the first length bytes, starting from the crc passed in, so a result can be
		/// fed back in to continue over further chunks.
		/// </summary>
		public ushort Crc16ccitt(ushort crc, byte[] data, int length) {
			for (int i = 0; i < length; i++) {
				crc = (ushort)((crc >> 8) | (crc << 8));
				crc ^= data[i];
				crc ^= (ushort)((crc & 0xFF) >> 4);
				crc ^= (ushort)((ushort)(crc << 8) << 4);
				crc ^= (ushort)((ushort)(ushort)((crc & 0xFF) << 4) << 1);
			}

			return crc;
		}
	}
}
