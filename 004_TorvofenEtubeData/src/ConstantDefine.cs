namespace Torvofen.EtubeData
{
    /// <summary>
    /// Holds the protocol's shared constants. Several byte values repeat across tables, so a byte's
    /// meaning depends on the packet context it is read in, not on the value alone.
    /// </summary>
    public class ConstantDefine
    {
        /// <summary>
        /// Five rows of three bytes, indexed as [row, column]. The array is public, static and not
        /// readonly, so any caller can change its contents for the whole process.
        /// </summary>
        public static byte[,] zrFirmUpKey = new byte[,]
        {
            {0x00,0x00,0x00},
            {0x00,0x00,0x00},
            {0x00,0x00,0x00},
            {0x00,0x00,0x00},
            {0x00,0x00,0x00},
        };
        /// \~英語
        /// <value>End Reset Command Receive Wait Time</value>
        /// \~日本語
        /// <value>終了中Reset命令受信待ち時間</value>
        public const int END_APPLICATION_RESET_COMMAND_RECEIVE_WAIT_TIME = 100;
        #region 制御情報定義
        /// \~英語
        /// <value>Control Content Division : Control Command</value>
        /// \~日本語
        /// <value>制御内容区分：制御命令</value>
        public const byte CTRLINFO_CONTENT_DIV_CONTROL_COMMAND = 0x00;
        /// \~英語
        /// <value>Control Content Division : D-CAS-A Packet Relay</value>
        /// \~日本語
        /// <value>制御内容区分：D-CAS-Aパケット中継</value>
        public const byte CTRLINFO_CONTENT_DIV_DCAS_A_PACKET_RELAY = 0x40;
        /// \~英語
        /// <value>Control Content Division : Update Protocol</value>
        /// \~日本語
        /// <value>制御内容区分：アップデートプロトコル</value>
        public const byte CTRLINFO_CONTENT_DIV_UPDATE_PROTCOL = 0x80;
        /// \~英語
        /// <value>Direction : Down-link direction</value>
        /// \~日本語
        /// <value>方向：ダウンリンク方向</value>
        public const byte CTRLINFO_DIRECTION_DOWN_LINK = 0x00;
        /// \~英語
        /// <value>Direction : Up-link direction</value>
        /// \~日本語
        /// <value>方向：アップリンク方向</value>
        public const byte CTRLINFO_DIRECTION_UP_LINK = 0x20;
        /// \~英語
        /// <value>Command code divisions control command : Set protocol mode</value>
        /// \~日本語
        /// <value>命令コード区分制御命令：プロトコルモード設定</value>
        public const byte CTRLINFO_COMMAND_CODE_PROTOCOL_MODE_INIT = 0x03;
        /// \~英語
        /// <value>Command code divisions control command : Check protocol mode</value>
        /// \~日本語
        /// <value>命令コード区分制御命令：プロトコルモード設定判定</value>
        public const byte CTRLINFO_COMMAND_CODE_CHECK_PROTOCOL_MODE = 0x04;
        /// \~英語
        /// <value>Command code divisions control command : get firmware revision</value>
        /// \~日本語
        /// <value>命令コード区分制御命令：ファームウェアリビジョン要求</value>
        public const byte CTRLINFO_COMMAND_CODE_GET_FIRMWARE_REVISION = 0x05;
        /// \~英語
        /// <value>Command code divisions control command : Set Target Addres</value>
        /// \~日本語
        /// <value>命令コード区分制御命令：ターゲットアドレス設定</value>
        public const byte CTRLINFO_COMMAND_CODE_SET_TARGET_ADDRESS = 0x06;
        /// \~英語
        /// <value>Command code divisions control command : Check Root</value>
        /// \~日本語
        /// <value>命令コード区分制御命令：経路確認</value>
        public const byte CTRLINFO_COMMAND_CODE_SET_ADDRESS_ALLOCATION = 0x07;
        /// \~英語
        /// <value>data compression</value>
        /// \~日本語
        /// <value>データ圧縮</value>
        public const byte CTRLINFO_DATA_COMPRESSION = 0x20;
        /// \~英語
        /// <value>Relay Div : Data</value>
        /// \~日本語
        /// <value>中継時区分：データ</value>
        public const byte CTRLINFO_RELAY_DIV_DATA = 0x10;
        /// \~英語
        /// <value>Relay Div : Command</value>
        /// \~日本語
        /// <value>中継時区分 ： 命令</value>
        public const byte CTRLINFO_RELAY_DIV_COMMAND = 0x00;
        /// \~英語
        /// <value>Data div : command</value>
        /// \~日本語
        /// <value>データ区分 ： 命令</value>
        public const byte CTRLINFO_DATA_DIV_COMMAND = 0x08;
        /// \~英語
        /// <value>Data div : data</value>
        /// \~日本語
        /// <value>データ区分 ： データ</value>
        public const byte CTRLINFO_DATA_DIV_DATA = 0x00;
        #endregion


        #region データ定義
        /// \~英語
        /// <value>Protocol Mode Init : Protocol Mode = DCAS</value>
        /// \~日本語
        /// <value>プロトコルプロモード設定 ： プロトコルモード = D-CAS</value>
        public const byte DATA_PROTOCOL_MODE_INIT_PROTCOL_MODE_DCAS = 0x00;
        /// \~英語
        /// <value>Protocol Mode Init : Protocol Mode = Update</value>
        /// \~日本語
        /// <value>プロトコルモード設定 : プロトコルモード = アップデート</value>
        public const byte DATA_PROTOCOL_MODE_INIT_PROTCOL_MDOE_UPDATE = 0x40;
        /// \~英語
        /// <value>Protocol Mode Init : BUS Mode = Master</value>
        /// \~日本語
        /// <value>プロトコルプロモード設定 ： BUSモード = マスター</value>
        public const byte DATA_PROTOCOL_MODE_INIT_BUS_MODE_MASTER = 0x20;
        /// \~英語
        /// <value>Protocol Mode Init : BUS Mode = Slave</value>
        /// \~日本語
        /// <value>プロトコルプロモード設定 ： BUSモード = スレーブ</value>
        public const byte DATA_PROTOCOL_MODE_INIT_BUS_MODE_SLAVE = 0x00;
        /// \~英語
        /// <value>Power Control : Power Control</value>
        /// \~日本語
        /// <value>パワーコントロール ： パワーコントロール</value>
        public const byte DATA_POWER_CTRL_POWER_CONTROL = 0;
        /// \~英語
        /// <value>Power Control : Power Limit Unlock</value>
        /// \~日本語
        /// <value>パワーコントロール ： パワー制限解除</value>
        public const byte DATA_POWER_CTRL_POWER_LIMIT_UNLOCK = 1;
        /// \~英語
        /// <value>Power Control : Power Confirm</value>
        /// \~日本語
        /// <value>パワーコントロール ： パワー監視</value>
        public const byte DATA_POWER_CTRL_POWER_CONFIRM = 2;
        /// \~英語
        /// <value>Power Control : Start Discharge of Super Capacitor</value>
        /// \~日本語
        /// <value>パワーコントロール ： スーパーキャパシタ放電 開始</value>
        public const byte DATA_POWER_CTRL_POWER_START_DISCHARGE = 3;
        /// \~英語
        /// <value>Power Control : Stop Discharge of Super Capacitor</value>
        /// \~日本語
        /// <value>パワーコントロール ： スーパーキャパシタ放電 停止</value>
        public const byte DATA_POWER_CTRL_POWER_STOP_DISCHARGE = 4;
        /// \~英語
        /// <value>PNP retry command : PNP retry command</value>
        /// \~日本語
        /// <value>PNP再始動命令 ： PNP再始動命令</value>
        public const byte DATA_PNP_RETRY_COMMAND_PNP_RETRY = 0;
        #endregion

        #region 返送データ定義
        /// \~英語
        /// <value>Response Protocol Mode Init</value>
        /// \~日本語
        /// <value>制御返送：プロトコルモード設定</value>
        public const byte RESPONSE_PROTOCOL_MODE_INIT = 0x23;
        /// \~英語
        /// <value>Response Check protocol Mode</value>
        /// \~日本語
        /// <value>制御返送：プロトコルモード確認</value>
        public const byte RESPONSE_CHECK_PROTOCOL_MODE = 0x24;
        /// \~英語
        /// <value>Response Set Addres</value>
        /// \~日本語
        /// <value>制御返送：アドレス設定</value>
        public const byte RESPONSE_SET_TARGET_ADDRESS = 0x26;
        /// \~英語
        /// <value>Response get firmware revision</value>
        /// \~日本語
        /// <value>制御返送：ファーム情報取得</value>
        public const byte RESPONSE_GET_FIRMWARE_REVISION = 0x25;
        /// \~英語
        /// <value>Response Check Root</value>
        /// \~日本語
        /// <value>制御返送：経路確認</value>
        public const byte RESPONSE_SET_ADDRESS_ALLOCATION = 0x27;
        /// \~英語
        /// <value>Update protocol respond code : Update protocol</value>
        /// \~日本語
        /// <value>アップデートプロトコル応答コード ： アップデートプロトコル</value>
        public const byte RESPONSE_UPDATE_PROTOCOL = 0x88;
        /// \~英語
        /// <value>Response get unit info</value>
        /// \~日本語
        /// <value>制御返送：ユニット情報取得</value>
        public const byte RESPONSE_GET_UNIT_INFO = 0x2D;
        /// \~英語
        /// <value>Response Reset</value>
        /// \~日本語
        /// <value>制御返送：ALL Reset</value>
        public const byte RESPONSE_RESET = 0x30;
        /// \~英語
        /// <value>Response BEACON Off</value>
        /// \~日本語
        /// <value>制御返送：ビーコン停止</value>
        public const byte RESPONSE_BEACON_OFF = 0x36;
        /// \~英語
        /// <value>Response LED On</value>
        /// \~日本語
        /// <value>制御返送：LED点灯</value>
        public const byte RESPONSE_LED_ON = 0x39;
        /// \~英語
        /// <value>Response LED Off</value>
        /// \~日本語
        /// <value>制御返送：LED消灯</value>
        public const byte RESPONSE_LED_OFF = 0x38;
        /// \~英語
        /// <value>Response Power Control</value>
        /// \~日本語
        /// <value>制御返送：パワーコントロール</value>
        public const byte RESPONSE_POWER_CTRL = 0x3A;
        /// \~英語
        /// <value>Response Check use slot No</value>
        /// \~日本語
        /// <value>制御返送：使用スロットNO確認</value>
        public const byte RESPONSE_CHECK_USE_SLOT_NO = 0x3B;
        /// \~英語
        /// <value>Response Check super capacitor voltage reduction</value>
        /// \~日本語
        /// <value>制御返送：スーパーキャパシタ電圧低下チェック</value>
        public const byte RESPONSE_CHECK_SUPER_CAPACITOR_VOLTAGE_LV = 0x3C;
        /// \~英語
        /// <value>Response PNP retry command</value>
        /// \~日本語
        /// <value>制御返送：PNP再始動</value>
        public const byte RESPONSE_PNP_RETRY = 0x3D;
        /// \~英語
        /// <value>Response Update mode change</value>
        /// \~日本語
        /// <value>制御返送：アップデートモード移行</value>
        public const byte RESPONSE_CHANGE_UPDATE_MODE = 0x2E;
        /// \~英語
        /// <value>Response boot loader communication</value>
        /// \~日本語
        /// <value>制御中継：ブートローダ通信</value>
        public const byte RESPONSE_BOOT_LOADER_COMMUNICATION = 0x2F;
        /// \~英語
        /// <value>Response set PC-Equipment connect mode</value>
        /// \~日本語
        /// <value>制御応答：PC-装置通信モード設定</value>
        public const byte RESPONSE_SET_PCE_PC_CONNECT_MODE = 0x2C;
        /// \~英語
        /// <value>Response Error command</value>
        /// \~日本語
        /// <value>制御返送：エラー通知</value>
        public const byte RESPONSE_ERROR_COMMAND = 0x3F;
        /// \~英語
        /// <value>Response PC-Equipment DCC command</value>
        /// \~日本語
        /// <value>制御返送：PC-装置 DCC命令</value>
        public const byte RESPONSE_PCE_DCC_COMMAND = 0x33;
        #endregion

        #region アップデート通信 命令
        /// <summary>
        /// Commands 0x01 to 0x09 overlap the NAK error codes 0x01 to 0x09 below. A reader has to
        /// know whether it is parsing a command or a NAK payload.
        /// </summary>
        public const byte DCAS_UPD_COMM_CMD_FIRMUP1 = 0x01;
        public const byte DCAS_UPD_COMM_CMD_FIRMUP2 = 0x02;
        public const byte DCAS_UPD_COMM_CMD_FIRMUP3 = 0x03;
        public const byte DCAS_UPD_COMM_CMD_FIRMUP4 = 0x04;
        public const byte DCAS_UPD_COMM_CMD_FIRMUP5 = 0x05;
        public const byte DCAS_UPD_COMM_CMD_UP_STOCK_NO = 0x06;
        public const byte DCAS_UPD_COMM_CMD_UP_SERIAL_NUMBER_LOW = 0x07;
        public const byte DCAS_UPD_COMM_CMD_UP_SERIAL_NUMBER_MID = 0x08;
        public const byte DCAS_UPD_COMM_CMD_UP_SERIAL_NUMBER_HIGH = 0x09;
        /// <summary>
        /// Firmware-up ACK and NAK (0x11 and 0x12) are separate from the general ACK and NAK (0x31
        /// and 0x32).
        /// </summary>
        public const byte DCAS_UPD_COMM_RES_FIRMUP_ACK = 0x11;
        public const byte DCAS_UPD_COMM_RES_FIRMUP_NAK = 0x12;
        public const byte DCAS_UPD_COMM_CMD_START = 0x21;
        public const byte DCAS_UPD_COMM_CMD_FIRM_VER = 0x22;
        public const byte DCAS_UPD_COMM_CMD_ERASE_CNT = 0x23;
        public const byte DCAS_UPD_COMM_CMD_SET_ADDR = 0x24;
        public const byte DCAS_UPD_COMM_CMD_CSUM = 0x25;
        public const byte DCAS_UPD_COMM_CMD_CLR_CSUM = 0x26;
        public const byte DCAS_UPD_COMM_CMD_FINISH = 0x27;
        public const byte DCAS_UPD_COMM_CMD_RESET = 0x28;
        public const byte DCAS_UPD_COMM_CMD_SERIAL_NUMBER_LOW = 0x29;
        public const byte DCAS_UPD_COMM_CMD_SERIAL_NUMBER_HIGH = 0x2A;
        public const byte DCAS_UPD_COMM_CMD_SERIAL_NUMBER_HIGH2 = 0x2B;
        public const byte DCAS_UPD_COMM_CMD_BOOTLOADER_VER_LOW = 0x2E;
        public const byte DCAS_UPD_COMM_CMD_BOOTLOADER_VER_HIGH = 0x2F;
        public const byte DCAS_UPD_COMM_CMD_UNIT_STOCK_NO = 0x30;
        public const byte DCAS_UPD_COMM_CMD_PAGE = 0x0A;
        public const byte DCAS_UPD_COMM_CMD_BOOTPATCH_START = 0x45;
        public const byte DCAS_UPD_COMM_CMD_BOOTPATCH_FINISH = 0x46;
        #endregion

        #region アップデート通信 応答
        /// <summary>
        /// Responses are in their own byte range, separate from the 0x21 to 0x30 command range.
        /// Some values still equal codes in other tables: 0x33 is also RESPONSE_PCE_DCC_COMMAND,
        /// and 0x36 is also RESPONSE_BEACON_OFF. Only the update-protocol context tells them apart.
        /// </summary>
        public const byte DCAS_UPD_COMM_RES_ACK = 0x31;
        public const byte DCAS_UPD_COMM_RES_NAK = 0x32;
        public const byte DCAS_UPD_COMM_RES_VERSION = 0x33;
        public const byte DCAS_UPD_COMM_RES_ERASE_CNT = 0x34;
        /// <summary>
        /// The serial number, bootloader version and stock number replies are their command plus
        /// 0x0C. For example, 0x29 gives 0x35, 0x2E gives 0x3A, and 0x30 gives 0x3C. The version
        /// and erase count replies use plus 0x11 instead: 0x22 gives 0x33 and 0x23 gives 0x34.
        /// </summary>
        public const byte DCAS_UPD_COMM_RES_SERIAL_NUMBER_LOW_ACK = 0x35;
        public const byte DCAS_UPD_COMM_RES_SERIAL_NUMBER_HIGH_ACK = 0x36;
        public const byte DCAS_UPD_COMM_RES_SERIAL_NUMBER_HIGH2_ACK = 0x37;
        public const byte DCAS_UPD_COMM_RES_BOOTLOADER_VER_LOW = 0x3A;
        public const byte DCAS_UPD_COMM_RES_BOOTLOADER_VER_HIGH = 0x3B;
        public const byte DCAS_UPD_COMM_RES_UNIT_STOCK_NO = 0x3C;
        #endregion

        #region アップデート通信 NAKエラーコード
        /// <summary>
        /// These codes are carried with a NAK. Their values, 0x01 to 0x09, also appear as command
        /// codes.
        /// </summary>
        public const byte DCAS_UPD_COMM_NAK_ERR_UNEXPECTED_CMD = 0x01;
        public const byte DCAS_UPD_COMM_NAK_ERR_SEQ = 0x02;
        public const byte DCAS_UPD_COMM_NAK_ERR_FLASH_PROG = 0x03;
        public const byte DCAS_UPD_COMM_NAK_ERR_FLASH_ERASE = 0x04;
        public const byte DCAS_UPD_COMM_NAK_ERR_CSUM_PARTIAL = 0x05;
        public const byte DCAS_UPD_COMM_NAK_ERR_CSUM_ALL = 0x06;
        public const byte DCAS_UPD_COMM_NAK_ERR_INVALID_IMAGE_SZ = 0x07;
        public const byte DCAS_UPD_COMM_NAK_ERR_INVALID_IMAGE_TAG = 0x08;
        public const byte DCAS_UPD_COMM_NAK_ERR_ROM_CSUM = 0x09;
        #endregion

        #region 制御情報 中継区分
        /// <summary>
        /// Relay header values are OR-combinations of the header bits defined above. For example,
        /// 0x48 = 0x40 (D-CAS-A relay) | 0x08 (data div command), and 0x68 adds 0x20. 0x70 = 0x40 |
        /// 0x20 | 0x10 (relay div data), and 0x78 is 0x70 | 0x08. 0x88 = 0x80 (update protocol) |
        /// 0x08. 0xF8 sets every bit from 0x80 down to 0x08. If a header bit value changes, these
        /// combined values no longer match it.
        /// </summary>
        public const byte CTRLINFO_STM32_BL_PACKET_RELAY = 0x40;
        public const byte CTRLINFO_RAW_PACKET_RELAY = 0x48;
        public const byte CTRLINFO_DCAS_BL_SPI_PACKET_RELAY = 0x68;
        public const byte CTRLINFO_STM32_BL_SPI_DATA_PACKET_RELAY = 0x70;
        /// <summary>
        /// This differs from the uncompressed value only by 0x08. The separate compression flag
        /// CTRLINFO_DATA_COMPRESSION (0x20) has the same value as the up-link direction bit, so
        /// which one 0x20 means depends on the field it sits in.
        /// </summary>
        public const byte CTRLINFO_STM32_BL_SPI_DATA_PACKET_RELAY_COMPRESSION = 0x78;
        public const byte CTRLINFO_DCAS_BL_SINGLE_PACKET_RELAY = 0x88;
        public const byte CTRLINFO_BOOT_BLE_CHARACTERISTIC_PACKET_RELAY = 0xF8;
        #endregion

        #region 制御情報 命令
        /// <summary>
        /// Command codes 0x03 to 0x07 duplicate the CTRLINFO_COMMAND_CODE_* values above. Both sets
        /// must stay equal.
        /// </summary>
        public const byte CTRLINFO_STM32_SEND_DATA = 0x01;
        public const byte CTRLINFO_STM32_SEND_DATA_COMPRESSION = 0x02;
        public const byte CTRLINFO_SET_PROTOCOL_MODE = 0x03;
        public const byte CTRLINFO_CHECK_PROTOCOL_MODE = 0x04;
        public const byte CTRLINFO_GET_FIRMWARE_REVISION = 0x05;
        public const byte CTRLINFO_SET_TARGET_ADDRESS = 0x06;
        public const byte CTRLINFO_SET_ADDRESS_ALLOCATION = 0x07;
        public const byte CTRLINFO_SET_STM32_BL_CTRL_PARAM = 0x08;
        public const byte CTRLINFO_SET_DCAS_BL_SPI_CTRL_PARAM = 0x09;
        public const byte CTRLINFO_SET_PCE_PC_CONNECT_MODE = 0x0C;
        public const byte CTRLINFO_GET_UNIT_INFO = 0x0D;
        /// <summary>
        /// Each control response code is its command code plus 0x20. For example, 0x10 reset gives
        /// 0x30, 0x1A power control gives 0x3A, 0x0E update mode change gives 0x2E, and 0x1F error
        /// gives 0x3F. Changing a command code without its RESPONSE_* partner breaks that pairing.
        /// </summary>
        public const byte CTRLINFO_RESET = 0x10;
        public const byte CTRLINFO_PCE_DCC_COMMAND = 0x13;
        public const byte CTRLINFO_BEACON_OFF = 0x16;
        public const byte CTRLINFO_LED_OFF = 0x18;
        public const byte CTRLINFO_LED_ON = 0x19;
        public const byte CTRLINFO_POWER_CTRL = 0x1A;
        public const byte CTRLINFO_CHECK_USE_SLOT_NO = 0x1B;
        public const byte CTRLINFO_CHECK_SUPER_CAPACITOR_VOLTAGE_LV = 0x1C;
        public const byte CTRLINFO_PNP_RETRY = 0x1D;
        public const byte CTRLINFO_CHANGE_UPDATE_MODE = 0x0E;
        public const byte CTRLINFO_BOOT_LOADER_COMMUNICATION = 0x0F;
        public const byte CTRLINFO_ERROR_COMMAND = 0x1F;
        public const byte CTRLINFO_UPDATE_PACKET = 0x0B;
        /// <summary>
        /// These are ushort parameter values for the error command, not command bytes.
        /// </summary>
        public const ushort CTRLINFO_PRM_ERROR_COMMAND_ADRESS_RESET = 1;
        public const ushort CTRLINFO_PRM_ERROR_COMMAND_UNIT_NO_REGISTER = 2;
        #endregion

        #region ブートローダー通信
        /// <summary>
        /// Both values are 0xFF, so comparing against either one gives the same result.
        /// </summary>
        public const byte STM32_COMMAND_FUP1 = 0xFF;
        public const byte STM32_COMMAND_FUP2 = 0xFF;
        public const byte STM32_COMMAND_START = 0x01;
        public const byte STM32_COMMAND_FIRM_VER_REQ = 0x02;
        public const byte STM32_COMMAND_UPDATE_CNT_REQ = 0x09;
        /// <summary>
        /// 0x10 is also STM32_INVCMD. Likewise, 0x04 is both STM32_COMMAND_WRITE and
        /// STM32_RESPONSE_UPDATE_CNT, and 0x03 is STM32_RESPONSE_FIRM_VER. Interpretation depends
        /// on whether the byte is sent or received and on its position in the frame.
        /// </summary>
        public const byte STM32_COMMAND_DATA_START = 0x10;
        public const byte STM32_COMMAND_CHECK_SUM = 0x11;
        public const byte STM32_COMMAND_WRITE = 0x04;
        public const byte STM32_COMMAND_WRITE_ADDRESS_SET = 0x05;
        public const byte STM32_COMMAND_CLEAR_CHECK_SUM = 0x06;
        public const byte STM32_COMMAND_FINISH = 0x07;
        public const byte STM32_COMMAND_RESET = 0x08;
        /// <summary>
        /// ACK and NAK have the high bit set (0x80 | 0x01 and 0x80 | 0x02), which keeps them
        /// distinct from every command value listed here.
        /// </summary>
        public const byte STM32_RESPONSE_ACK = 0x81;
        public const byte STM32_RESPONSE_NAK = 0x82;
        public const byte STM32_RESPONSE_FIRM_VER = 0x03;
        public const byte STM32_RESPONSE_UPDATE_CNT = 0x04;
        /// <summary>
        /// The error codes use only the upper nibble: 0x10, 0x20, 0x30, 0x40, 0x60 and 0xF0. Code
        /// that masks off the low nibble still reads the same error.
        /// </summary>
        public const byte STM32_INVCMD = 0x10;
        public const byte STM32_INVSEQ = 0x20;
        public const byte STM32_SIZOVER = 0x30;
        public const byte STM32_CSUMERR = 0x40;
        public const byte STM32_CSUMALERR = 0x60;
        public const byte STM32_EMGERR = 0xF0;
        #endregion

        /// <summary>
        /// Progress values for the STM32 update sequence.
        /// </summary>
        public static class STM32UpdateProgress
        {
            /// <summary>
            /// -1 lies outside the State range of 0 to 12, so it can never be confused with a state
            /// value.
            /// </summary>
            public const int StateIdentifier = -1;

            /// <summary>
            /// The values rise in the order the steps are listed, from NotStarted at 0 to Done at
            /// 8, with Error at 9 and the later additions after it. Inserting a member in the middle
            /// renumbers everything after it, including any stored or compared integers.
            /// </summary>
            public enum State : int
            {
                NotStarted = 0,
                UpdateState = 1,
                Start = 2,
                WriteAddressSet = 3,
                ClearCheckSum = 4,
                SendData = 5,
                Finish = 6,
                Reset = 7,
                Done = 8,
                Error = 9,
                OutMode = 10,
                SumCheck = 11,
                StartSendRenesasUserMat = 12,
            }
        }
    }
}
