using System.Collections.Generic;
using System.Linq;
using Torvofen.EtubeData;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.Preset;

namespace Torvofen.EtubeProject.WizardView.Customize
{
    /// <summary>
    /// シンクロ変速(シフトモード)の既定値と、FD/RDへの読み書き
    /// </summary>
    public static class SynchroCommons
    {
        #region 定数

        /// <summary>シフトモード1(Comp/Hi)の先頭番号</summary>
        public const byte SynchroMode1 = 0x00;

        /// <summary>シフトモード2(Tour/Lo)の先頭番号</summary>
        public const byte SynchroMode2 = 0x10;

        /// <summary>FDを上げる向き</summary>
        public const int DirectionUp = 0;

        /// <summary>FDを下げる向き</summary>
        public const int DirectionDown = 1;

        #endregion

        #region 既定値

        /// <summary>
        /// 現在の自転車タイプで使える、シフトモードを持つカテゴリ(FD/RD)のユニット
        /// </summary>
        public static IEnumerable<UnitSpec> GetSupportShiftMode(UnitCategory category)
        {
            return ApplicationCommons.CurrentBikeType.SupportedUnits.Where(spec => spec.Category == category);
        }

        /// <summary>
        /// FD型番ごとのフロント歯数パターンの既定値
        /// </summary>
        public static int GetDefaultFcTeeth(string modelNo)
        {
            if (modelNo.Contains(FdR8050Unit.Spec.ModelNo))
            {
                return Constants.FcTeethPtn.DefaultGearteethsRoadFdR8050;
            }
            return modelNo.StartsWith("FD-M") ? Constants.FcTeethPtn.DefaultGearteethsMTB2 : Constants.FcTeethPtn.DefaultGearteethsRoad;
        }

        /// <summary>
        /// RD型番ごとのリア歯数パターンの既定値(型番が空ならロードの既定値)
        /// </summary>
        public static int GetDefaultCsTeeth(string modelNo)
        {
            if (modelNo.Contains(RdR8050GSUnit.Spec.ModelNo))
            {
                return Constants.CsTeethPtn.DefaultGearteethsRoadRdR8050GS;
            }
            return modelNo.StartsWith("RD-M") ? Constants.CsTeethPtn.DefaultGearteethsMTB : Constants.CsTeethPtn.DefaultGearteethsRoad;
        }

        /// <summary>
        /// シフトモードの既定のシフトポイント。FDの段ごとに、上げる点(FD1 Up, FD2 Up...)と下げる点(FD2 Down...)の
        /// RD位置と、FD変速後のRD目標位置。デュアルコントロールレバー(isLever)は変速後の戻しを1段少なくする。
        /// </summary>
        public static void GetDefaultSynchroData(UnitSpec spec, bool isLever, byte mode, out List<SynchroItemInfo> items)
        {
            int fdCount = Constants.FcTeethPtn.Name[GetDefaultFcTeeth(spec.ModelNo)].Split('-').Length;
            int back = (mode == SynchroMode1 ? 2 : 3) - (isLever ? 1 : 0);
            items = new List<SynchroItemInfo>();
            for (int fd = 1; fd < fdCount; fd++)
            {
                items.Add(new SynchroItemInfo { FdPosition = fd, Direction = DirectionUp, RdPosition = mode == SynchroMode1 ? 8 : 9, TargetPosition = (mode == SynchroMode1 ? 8 : 9) - back });
                items.Add(new SynchroItemInfo { FdPosition = fd + 1, Direction = DirectionDown, RdPosition = mode == SynchroMode1 ? 4 : 3, TargetPosition = (mode == SynchroMode1 ? 4 : 3) + back });
            }
        }

        /// <summary>
        /// ロードの既定値(シフトモード1と2、シフトリミットNormal、ギヤポジション制御なし)
        /// </summary>
        public static void GetDefaultSynchroData(bool isLever, out SynchroItemRoadInfo road)
        {
            road = new SynchroItemRoadInfo
            {
                SynchroMode1 = 1,
                SynchroMode2 = isLever ? (byte)1 : (byte)254,
                SynchroShiftLimit = 0,
                GearPositionControl = false,
            };
        }

        /// <summary>
        /// 変速禁止領域の既定値: 最小のFDで下げる向きと、最大のFDで上げる向き
        /// </summary>
        public static List<ProhibitionItemInfo> GetDefaultProhibitionData(UnitSpec rdOrSwitch, UnitSpec fd)
        {
            var list = new List<ProhibitionItemInfo>();
            if (rdOrSwitch == null)
            {
                return list;
            }
            int fdCount = Constants.FcTeethPtn.Name[GetDefaultFcTeeth(fd.ModelNo)].Split('-').Length;
            list.Add(new ProhibitionItemInfo { FdPosition = 1, Direction = DirectionDown });
            list.Add(new ProhibitionItemInfo { FdPosition = fdCount, Direction = DirectionUp });
            return list;
        }

        #endregion

        #region 読み書き

        /// <summary>
        /// FDからシフトモードのシフトポイントを読む(読む点はitemsのFD位置と向き)
        /// </summary>
        public static bool GetSynchroData(Unit fd, byte mode, List<SynchroItemInfo> items)
        {
            foreach (var item in items)
            {
                byte rd, target;
                if (MUUnitDataLink.GetSynchro(fd.SlotNo, mode, (byte)item.Direction, (byte)item.FdPosition, out rd, out target) != Torvofen.SMPCE1COM.CommunicationResult.Success)
                {
                    return false;
                }
                item.RdPosition = rd;
                item.TargetPosition = target;
            }
            return true;
        }

        /// <summary>
        /// FD/RDから今のシフトモードの設定(歯数パターン、シフトポイント、シフトリミット、ギヤポジション制御)を読む。
        /// 歯数パターンを持たない(古いファームウェアの)ユニットは既定値を使う。
        /// </summary>
        public static bool LoadSynchromap(Unit fd, Unit rd, SynchromapSettingData data)
        {
            int fcTeethPtn, csTeethPtn;
            data.FcTeethPtn = MUUnitDataLink.GetFcTeethPtn(fd, out fcTeethPtn) ? fcTeethPtn : GetDefaultFcTeeth(fd.UnitSpec.ModelNo);
            data.CsTeethPtn = MUUnitDataLink.GetCsTeethPtn(rd, out csTeethPtn) ? csTeethPtn : GetDefaultCsTeeth(rd.UnitSpec.ModelNo);
            data.TargetRDUnit = rd.UnitSpec;
            byte interval, okRdMax, substitute;
            if (!GetSynchroData(fd, SynchroMode1, data.SynchroItem1)
                || !GetSynchroData(fd, SynchroMode2, data.SynchroItem2)
                || !MUUnitDataLink.GetShiftInterval(fd.SlotNo, out interval)
                || MUUnitDataLink.GetSubstitutionMovementCnt(rd.SlotNo, 1, (byte)Constants.FcTeethPtn.Name[data.FcTeethPtn].Split('-').Length, out okRdMax, out substitute) != Torvofen.SMPCE1COM.CommunicationResult.Success)
            {
                return false;
            }
            data.SynchroItemRoad.SynchroShiftLimit = interval;
            data.SynchroItemRoad.GearPositionControl = okRdMax != 0;
            return true;
        }

        /// <summary>
        /// FDにシフトモードのシフトポイントを書く。変更前(before)と同じ点は書かない。
        /// </summary>
        public static bool SetSynchroData(Unit fd, byte mode, List<SynchroItemInfo> items, List<SynchroItemInfo> before)
        {
            foreach (var item in items)
            {
                if (before != null && before.Any(b => b.FdPosition == item.FdPosition && b.Direction == item.Direction
                                                      && b.RdPosition == item.RdPosition && b.TargetPosition == item.TargetPosition))
                {
                    continue;
                }
                if (!MUUnitDataLink.SetSynchro(fd.SlotNo, mode, (byte)item.Direction, (byte)item.FdPosition, (byte)item.RdPosition, (byte)item.TargetPosition))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// シフトリミット(シンクロ変速の間隔: 0 Normal, 1 Slow, 2 Very slow)をFDに書く
        /// </summary>
        public static bool SetShiftLimitData(Unit fd, byte shiftLimit)
        {
            return MUUnitDataLink.SetShiftInverval(fd.SlotNo, shiftLimit);
        }

        /// <summary>
        /// ギヤポジション制御(FD変速時にRDが動ける段数)をRDに書く。制御しない場合は0段。
        /// </summary>
        public static bool SetProhibitionData(Unit rd, Unit fd, bool gearPositionControl)
        {
            byte fdCount = (byte)Constants.FcTeethPtn.Name[GetDefaultFcTeeth(fd.UnitSpec.ModelNo)].Split('-').Length;
            byte max = (byte)(rd.UnitSpec.MinimumBootloaderGenerationNo < 3 ? RoadSettingProhibitedArea.RdPositionMaxGen2 : RoadSettingProhibitedArea.RdPositionMaxGen3);
            return MUUnitDataLink.SetSubstitutionMovementCnt(rd.SlotNo, fdCount, fdCount, gearPositionControl ? max : (byte)0, (byte)RoadSettingProhibitedArea.FreamPositon)
                   == Torvofen.SMPCE1COM.CommunicationResult.Success;
        }

        #endregion
    }
}
