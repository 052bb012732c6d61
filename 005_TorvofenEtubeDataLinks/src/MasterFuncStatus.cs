/*
 * Records, for one MasterFunc, the checks that decide whether it can be used, with internal
 * setters so only this assembly fills them in. Enabled is recomputed on every read and is true
 * only when the bike type supports the function, all required key functions exist and no
 * prohibiting function exists. AssumedKeyFuncExist and NeedNotice play no part in it, and
 * NeedNotice starts as true.
 */
using Torvofen.EtubeData;

namespace Torvofen.EtubeDataLinks
{
    public class MasterFuncStatus
    {
        public MasterFunc TargetFunc { get; private set; }

        public bool SupportedByCurrentBikeType { get; internal set; }

        public bool AssumedKeyFuncExist { get; internal set; }

        public bool AllRequiredKeyFuncExist { get; internal set; }

        public bool ProhibitFuncExist { get; internal set; }

        public bool Enabled
        {
            get
            {
                return 
                    this.SupportedByCurrentBikeType &&
                    this.AllRequiredKeyFuncExist &&
                    (this.ProhibitFuncExist == false);
            }
        }

        public bool NeedNotice { get; internal set; }

        public MasterFuncStatus(MasterFunc taragetFunc)
        {
            this.TargetFunc = taragetFunc;
            this.NeedNotice = true;
        }

        public override string ToString()
        {
            var result = 
                string.Format(
                    "<#MasterFuncStatus <Target={0}, Enabled={1}>>",
                    this.TargetFunc,
                    this.Enabled);

            return result;
        }
    }
}
