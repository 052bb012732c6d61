/*
 * Holds whichever Unit currently acts as the PC interface and answers questions about it.
 * UpdateInfo is the only way to set that unit. Until it is called, or after it is called with
 * null, IsExist and both type checks return false. ComPortName and IsPowerInfoSend pass through to
 * a PcInterfaceUnit when the held unit is one. Otherwise reads return defaults and writes are
 * dropped.
 */
using Torvofen.SMPCE1COM;

namespace Torvofen.EtubeDataLinks
{
    public class PcInterfaceInfo
    {
        /// <summary>
        /// PCインターフェスのユニット
        /// </summary>
        private Unit unit;
        /// <summary>
        /// ユニットの取得
        /// </summary>
        public Unit Unit
        {
            get { return unit; }
        }

        /// <summary>
        /// PCインターフェースが存在するか
        /// </summary>
        public bool IsExist
        {
            get { return unit != null; }
        }

        /// <summary>
        /// SM-BCR2であるか
        /// </summary>
        public bool IsSmBcr2
        {
            get { return unit != null && unit is SmBcr2Unit; }
        }

        /// <summary>
        /// SM-PCE1であるか
        /// </summary>
        public bool IsSmPce1
        {
            get { return unit != null && unit is SmPce1Unit; }
        }



        /// <summary>
        /// PCインターフェース動作モード
        /// </summary>
        public byte OperationalMode
        {
            get
            {
                // Looks at UnitManager.Master, not the held unit: 0x20 when no master is
                // registered, 0x00 otherwise.
                return UnitManager.Master == null ? (byte)0x20
                                                  : (byte)0x00;
            }
        }

        /// <summary>
        /// 機器情報のリールなど
        /// </summary>
        public PcInterfaceDeviceSpec PcInterfaceDeviceSpec { get; set; }

        /// <summary>
        /// ユニットから通信ポート取得して、パワー情報送信の有無を出力する。
        /// Webなど、BleのPCインターフェースユニットはパワメの送信は有無設定できない。
        /// </summary>
        public bool IsPowerInfoSend
        {
            get
            {
                // If the held unit is null or not a PcInterfaceUnit, there is no setting to read,
                // so the getter reports true.
                var pcInterfaceUnit = unit as PcInterfaceUnit;
                if (pcInterfaceUnit != null)
                {
                    return pcInterfaceUnit.IsPowerInfoSend;
                }
                return true;
            }
            set
            {
                // On a non-PcInterfaceUnit the write is ignored, so reading afterwards returns
                // true, not the value just written.
                var pcInterfaceUnit = unit as PcInterfaceUnit;
                if (pcInterfaceUnit != null)
                {
                    pcInterfaceUnit.IsPowerInfoSend = value;
                }
            }
        }

        /// <summary>
        /// ユニットから通信ポート取得して、COMポートを出力する。
        /// </summary>
        public string ComPortName
        {
            get
            {
                var pcInterfaceUnit = unit as PcInterfaceUnit;
                if (pcInterfaceUnit != null)
                {
                    return pcInterfaceUnit.ComPortName;
                }
                // Returns an empty string rather than null when there is no PcInterfaceUnit.
                return string.Empty;
            }
            set
            {
                var pcInterfaceUnit = unit as PcInterfaceUnit;
                if (pcInterfaceUnit != null)
                {
                    pcInterfaceUnit.ComPortName = value;
                }
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PcInterfaceInfo()
        {
        }

        /// <summary>
        /// PCインターフェースの情報を更新する
        /// </summary>
        /// <param name="_unit">PCインターフェースユニット</param>
        public void UpdateInfo(Unit _unit)
        {
            // The unit is stored before the type test, so IsExist and the type checks see it even
            // when neither branch below runs.
            unit = _unit;
            PcInterfaceUnit pcInterfaceUnit = unit as PcInterfaceUnit;
            if (pcInterfaceUnit != null)
            {
                //リールなどを更新する
                this.PcInterfaceDeviceSpec = pcInterfaceUnit.PcInterfaceDeviceSpec;
            }
            else if (unit == null)
            {
                //リールなどをNULLにする
                this.PcInterfaceDeviceSpec = null;
            }
        }

        /// <summary>
        /// PCインターフェースユニットかを判定する
        /// </summary>
        /// <param name="_unit"></param>
        /// <returns></returns>
        public bool IsPceUnit(Unit _unit)
        {
            // Checks only the argument, not the stored unit; a null argument gives false because
            // "is" never matches null.
            return (_unit is SmPce1Unit || _unit is SmBcr2Unit);
        }
    }
}
