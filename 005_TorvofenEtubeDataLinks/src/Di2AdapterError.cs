/*
 * Names the bits of a 16-bit adapter status word as a flags enum, so several conditions can be set
 * at once and tested with bitwise AND. Most names cover one bit, and the aliases at the end group
 * them. Error is the union of three bits, 0x0020 | 0x0100 | 0x0800 = 0x0920. A check like (status
 * & Error) != 0 therefore flags any one of the three, while HasFlag(Error) needs all three.
 */
using System;

namespace Torvofen.EtubeDataLinks {
    [Flags]
    public enum Di2AdapterError : ushort {
        None = 0x0000,
        /// <summary>
        /// Other name of None.
        /// </summary>
        Normal = None,
        NotInUse_b0 = 0x0001,
        NotInUse_b1 = 0x0002,
        NotInUse_b2 = 0x0004,
        NotInUse_b3 = 0x0008,
        NotInUse_b4 = 0x0010,
        CanCommunicationError = 0x0020,
        NotInUse_b6 = 0x0040,
        NoBatteryConnected = 0x0080,
        PowerSupplyCircuitFailure = 0x0100,
        UnsupportedBikeTypeConnected = 0x0200,
        UnsupportedVersionConnected = 0x0400,
        DisableShifting = 0x0800,
        NotInUse_b12 = 0x1000,
        NotInUse_b13 = 0x2000,
        NotInUse_b14 = 0x4000,
        NotInUse_b15 = 0x8000,
        /// <summary>
        /// e-Bikeシステム(バッテリー)がつながっていない
        /// </summary>
        NotConnected = NoBatteryConnected,
        /// <summary>
        /// 車体(PID)の問題なし
        /// </summary>
        PidNormal = None,
        /// <summary>
        /// 対応しない車体(PID)がつながっている
        /// </summary>
        PidMismatch = UnsupportedBikeTypeConnected,
        /// <summary>
        /// 注意(対応しないバージョン。変速はできる)
        /// </summary>
        Caution = UnsupportedVersionConnected,
        /// <summary>
        /// 異常(通信、電源回路、変速不可)
        /// </summary>
        Error = CanCommunicationError | PowerSupplyCircuitFailure | DisableShifting,
    }
}
