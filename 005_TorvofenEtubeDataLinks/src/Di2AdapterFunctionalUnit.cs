/*
 * Base class for Di2 adapter units that sit in a slot and carry a companion system unit. During
 * recognition, CheckBoschSystem runs the adapter diagnosis through GetSystemCondition and stores
 * the cleaned error flags. For an EW-EX010 it then reads the e-bike version and compatible version
 * through Di2AdapterDataLink. UnitRecognitionException is thrown when the diagnosis cannot run or
 * the version reads fail. Subclass constructors assign SystemUnit.
 */
using System;
using System.Text;
using Torvofen.SMPCE1COM;
using Torvofen.EtubeCommons;
using Commons;

namespace Torvofen.EtubeDataLinks
{
    public abstract class Di2AdapterFunctionalUnit : Unit
    {
        /// <summary>
        /// Set by subclass constructors. CheckBoschSystem writes its Version for an EW-EX010, so it
        /// must be non-null by then.
        /// </summary>
        private Di2AdapterSystemUnit systemTypeUnit_;
        private Di2AdapterError systemConditionOnRecognized_;
        private UnitStatus systemStatusOnRecognized_;
        private FirmwareVersion compatibleSystemVersion_;

        public Di2AdapterFunctionalUnit(byte slotNo)
            : base(slotNo)
        {
        }

        public Di2AdapterSystemUnit SystemUnit
        {
            get { return systemTypeUnit_; }
            protected set { systemTypeUnit_ = value; }
        }

        public Di2AdapterError SystemConditionOnRecognized
        {
            get { return systemConditionOnRecognized_; }
            internal set { systemConditionOnRecognized_ = value; }
        }

        public UnitStatus SystemStatusOnRecognized
        {
            get { return systemStatusOnRecognized_; }
            set { systemStatusOnRecognized_ = value; }
        }

        public FirmwareVersion CompatibleSystemVersion
        {
            get { return compatibleSystemVersion_; }
            set { compatibleSystemVersion_ = value; }
        }

        public EtubeTuple<bool, Di2AdapterError> GetSystemCondition()
        {
            byte[] errorFlags;
            // If DiagnosisUnit reports failure, errorFlags is not used, and the tuple carries
            // false with a zero flag value.
            bool result = SmBmr1Unit.DiagnosisUnit(SlotNo, out errorFlags, 3000);
            if (result == false)
            {
                return EtubeTuple.Create(false, (Di2AdapterError)(ushort)0);
            }

            // Convert demands exactly two bytes, so a diagnosis returning another length throws
            // ArgumentException here.
            var tempError = Di2AdapterErrorConverter.Convert(errorFlags);
            var error = tempError.RemoveNotInUseFlags();

            Log.ApplicationLog("Di2 Adapter diagnosis result: " + error.ToString());

            return EtubeTuple.Create(true, error);
        }

        public void CheckBoschSystem()
        {
            // Runs at most two diagnoses. A first result with any flag set causes a 5-second sleep
            // and one retry, and the second result is kept whatever it is. Trace: count 0 with an
            // error sleeps, count becomes 1, and the next successful diagnosis is stored and
            // breaks the loop.
            int count = 0;
            while(count < 2)
            {
                var result = this.GetSystemCondition();
                if (result.Item1)
                {
                    // Stored before the retry test, so after a retry the second result replaces
                    // the first.
                    this.SystemConditionOnRecognized = result.Item2;

                    // 初回エラーかつ、Di2エラー発生時は５秒後にリトライする
                    if (count == 0 && result.Item2 != Di2AdapterError.None)
                    {
                        System.Threading.Thread.Sleep(5000);
                        count++;
                        continue;
                    }

                    break;
                }
                else
                {
                    // A diagnosis that fails to run is not retried and ends recognition at once.
                    throw new UnitRecognitionException() { Reason = UnitRecognitionError.Di2AdapterError, TargetUnit = this };                   
                }
            }
               

            // Only an EW-EX010 reads versions. Other adapters finish after the diagnosis.
            if (this is EwEx010Unit)
            {
                // EW-EX010の時
                if (this.SystemConditionOnRecognized.IsBoschVersionEnable())
                {

                    this.SystemUnit.Version = Di2AdapterDataLink.GetEBikeVersion(this.SlotNo);
                    // 変速用e-Bikeシステムユニット非接続の時にはErrorレスポンスが返却されるため、チェックを追加
                    if (SystemUnit.Version != null)
                    {
                        this.CompatibleSystemVersion = Di2AdapterDataLink.GetEBikeCompatibleVersion(this.SlotNo);
                    }

                    // エラーはない、かつバージョンチェックで引っかかった
                    if (CompatibleSystemVersion == null)
                    {
                        throw new UnitRecognitionException() { Reason = UnitRecognitionError.Di2AdapterError, TargetUnit = this };
                    }
                }
            }
        }
    }
}
