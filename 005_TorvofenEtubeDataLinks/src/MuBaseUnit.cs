/*
 * Base class for suspension units that reads how often the lockout went from off to on in climb
 * mode, descend mode and, when the suspension supports it, trail mode. LoadOperationCount first
 * decides whether trail applies, using the customize spec and GetSuspensionClass. It then reads
 * the counts in order, each only if the previous read succeeded, and stores them, with -1 marking
 * a count that was not read. SetSuspensionClass and GetSuspensionClass are static command helpers
 * that work on a slot number.
 */
using System;
using Torvofen.EtubeData;
using Torvofen.EtubeCommons;
using Torvofen.SMPCE1COM;

namespace Torvofen.EtubeDataLinks
{
    public abstract class MuBaseUnit : Unit
    {
        int climbOperationCount;
        int descendOperationCount;
        int trailOperationCount;

        public MuBaseUnit(byte slotNo)
            : base(slotNo)
        {
        }

        /// <summary>
        /// Throws NotSupportedException unless a subclass overrides it.
        /// </summary>
        public virtual byte GroupNo
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// ロックアウトのOFF→ON回数(Climb)
        /// </summary>
        public int ClimbOperationCount
        {
            get { return climbOperationCount; }
            private set { climbOperationCount = value; }
        }

        /// <summary>
        /// ロックアウトのOFF→ON回数(Descend)
        /// </summary>
        public int DescendOperationCount
        {
            get { return descendOperationCount; }
            private set { descendOperationCount = value; }
        }

        /// <summary>
        /// ロックアウトのOFF→ON回数(Trail)
        /// </summary>
        public int TrailOperationCount
        {
            get { return trailOperationCount; }
            private set { trailOperationCount = value; }
        }

        /// <summary>
        /// Returns true when the last count needed for this unit was read: the trail count if trail
        /// mode applies, otherwise the descend count. Example: a climb read of -1 forces descend
        /// and trail to -1, and the result is false.
        /// </summary>
        public virtual bool LoadOperationCount()
        {
            // Trailモードが設定可能かSMPから取得する
            var isSetTrailMode = false;
            var suspensionCustomizeSpec = this.UnitSpec.Customize as SuspensionCustomizeSpec;
            if (suspensionCustomizeSpec != null)
            {
                // Trail is considered only when more than two modes are configured and the
                // suspension class can be read; class 1 turns it off, and any other class turns it
                // on.
                if (2 < suspensionCustomizeSpec.MaxModeCount)
                {
                    byte suspensionClass;
                    var result = MuBaseUnit.GetSuspensionClass(this.SlotNo, out suspensionClass);
                    if (result)
                    {
                        isSetTrailMode = (suspensionClass != 1);
                    }
                }
            }

            this.ClimbOperationCount = GetOperationCount((byte)LoggingData.SuspensionOperationCount.ClimbLogNumber);
            // Descend is read only after climb succeeded, so one failed read skips the remaining
            // reads.
            if (0 <= this.ClimbOperationCount)
            {
                this.DescendOperationCount = GetOperationCount((byte)LoggingData.SuspensionOperationCount.DescendLogNumber);
            }
            else
            {
                this.DescendOperationCount = -1;
            }

            if (isSetTrailMode && 0 <= this.DescendOperationCount)
            {
                this.TrailOperationCount = GetOperationCount((byte)LoggingData.SuspensionOperationCount.TrailLogNumber);
            }
            else
            {
                this.TrailOperationCount = -1;
            }

            if (isSetTrailMode)
            {
                // In either mode a count of 0 is success; only -1 means the count was not read.
                return (0 <= TrailOperationCount);
            }
            else
            {
                return (0 <= DescendOperationCount);
            }
        }

        /// <summary>
        /// ダンパー操作回数を取得する
        /// </summary>
        /// <param name="logNumber"></param>
        /// <returns></returns>
        public int GetOperationCount(byte logNumber)
        {
            // Returns the raw memory value; LoadOperationCount treats any negative result as a
            // failed read.
            return EtubeDataLinksMemoryData.GetMemoryData(this.SlotNo, logNumber);
        }

        /// <summary>
        /// SuspensionClassを書き込む
        /// </summary>
        /// <param name="slotNo"></param>
        /// <param name="mode"></param>
        public static bool SetSuspensionClass(byte slotNo, byte mode)
        {
            // The one-byte reply must echo the sent mode; the checker compares it with p[0].
            var p = new byte[] { mode };

            var setting = UnitCommandSetting.Make(slotNo, 0x32, 0x98, p)
                .SetCommandName("PCA_PART_SET")       // コマンド名設定
                .SetReplyParamLength(1)
                .SetReplyParamChecker(para => (para[0] == p[0]));       // SMPに送った値とSUから返ってきた値が一致しているか　エラー処理(NG及び0が帰ってきた場合の処理）

            var ret = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);
            return (ret.Result == CommunicationResult.Success);
        }

        // SuspensionClassを読む
        public static bool GetSuspensionClass(byte slotNo, out byte mode)
        {
            // mode stays 0 when the command fails, so check the return value before using it.
            mode = 0;

            var setting = UnitCommandSetting.Make(slotNo, 0x32, 0x9C, new byte[1])
                .SetCommandName("PCA_PART_GET")       // コマンド名設定
                .SetReplyParamLength(1)
                ;
            var ret = EtubeDataLinksUnitCommand.SendReceiveUnitCommand(setting);
            if (ret.Result == CommunicationResult.Success)
            {
                mode = ret.Parameters[0];
            }
            return (ret.Result == CommunicationResult.Success);
        }
    }
}
