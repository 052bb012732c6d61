using System;
using System.Collections.Generic;
using System.Linq;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeCommons;
using System.Drawing;
using Commons;

namespace Torvofen.EtubeProject
{
    public class BikeViewBaseSet
    {
        private static readonly HomeName[] ChartGruopListRoad = new HomeName[] { 
            HomeName.MASTER, HomeName.JUNCTION, HomeName.STSW, HomeName.RSHIFT, HomeName.FSHIFT, HomeName.EWW, HomeName.UNKNOWN };

        private static readonly HomeName[] ChartGruopListMTB = new HomeName[] { 
            HomeName.MASTER, HomeName.JUNCTION, HomeName.STSW, HomeName.RSHIFT, HomeName.FSHIFT, HomeName.EWW, HomeName.SUSFRONT, HomeName.SUSREAR, HomeName.SUSCONTROL, HomeName.UNKNOWN };

        private static readonly HomeName[] ChartGruopListComfort = new HomeName[] { 
            HomeName.MASTER, HomeName.JUNCTION, HomeName.STSW, HomeName.RSHIFT, HomeName.UNKNOWN };

        private static readonly HomeName[] ChartGruopListEBIKE = new HomeName[] { 
            HomeName.BATTERY, HomeName.MASTER, HomeName.JUNCTION, HomeName.STSW, HomeName.RSHIFT, HomeName.UNKNOWN };

        private static readonly HomeName[] ChartGruopListSingle = new HomeName[]{
            HomeName.BATTERY };

        #region ChartImageKey
        /// <summary>
        /// グラフ用画像情報の切り替え情報を取得します。
        /// </summary>
        /// <param name="item">UnitSpec</param>
        /// <param name="display">null：情報なし、false：接続なし、true：接続あり</param>
        /// <param name="isPosition">取得する情報がポジション設定か？デフォルトはポジション設定</param>
        /// <returns>切り替え情報</returns>
        private static ChartImageKey GetViewInfomationKey(UnitSpec item, bool? display, bool isPosition)
        {
            string iKey = string.Empty;
            string gKey = string.Empty;
            HomeName nKey = HomeName.NOSTRING;

            if (display.HasValue)
            {
                // display.HasValue is already true here, so isDisp equals display.Value.
                bool isDisp = display.Value && display.HasValue;
                switch (item.Category)
                {
                    case UnitCategory.BMR:
                        if (item.ModelNo == Smrd79AUnit.Spec.ModelNo)
                        {
                            iKey = isDisp ? "SM_EWW01" : "MasterError";
                        }
                        else
                        {
                        iKey = isDisp ? "SM_BMR2" : "MasterError";
                        }
                        // EBIKE has no short master slot in the layout, so it always uses the long
                        // one.
                        gKey = isDisp && ApplicationCommons.CurrentBikeType.BikeType != BikeType.CityTrekking ? "MasterShortL" : "MasterLong";
                        nKey = HomeName.MASTER;
                        break;
                    case UnitCategory.BTR2:
                        iKey = isDisp ? "ST_BT2" : "MasterError";
                        gKey = isDisp && ApplicationCommons.CurrentBikeType.BikeType != BikeType.CityTrekking ? "MasterShortR" : "MasterLong";
                        nKey = HomeName.MASTER;
                        break;
                    case UnitCategory.DU:
                    case UnitCategory.Di2Adapter:
                        iKey = isDisp ? "DU_E6000" : "MasterError";
                        // The display overrides the image key even when not connected, so it never
                        // shows the error image.
                        if (item.Category == UnitCategory.Di2Adapter)
                        {
                            iKey = "EW_EX010";
                        }
                        gKey = "MasterLong";
                        nKey = HomeName.MASTER;
                        break;
                    case UnitCategory.BT:
                    case UnitCategory.Other:
                        iKey = isDisp ? "BT_E6000" : "BtError";
                        gKey = "Battery";
                        // Built-in batteries sit in the battery row; wire-type batteries are named
                        // as the e-bike system.
                        nKey = item.Category == UnitCategory.BT ? HomeName.BATTERY : HomeName.EBIKESYSTEM;
                        break;
                    case UnitCategory.SC:
                    case UnitCategory.EW:

                        // On EBIKE position setup, wiring units are shown as unknown because the
                        // EBIKE layout has its junction row under a different role.
                        if (ApplicationCommons.CurrentBikeType.BikeType == BikeType.CityTrekking && isPosition)
                        {
                            iKey = "UnknownError";
                            gKey = "Unknown";
                            nKey = HomeName.UNKNOWN;
                        }
                        else
                        {
                            iKey = "JunctionError";
                            gKey = "Junction";
                            nKey = HomeName.JUNCTION;
                            if (isDisp)
                            {
                                switch (item.ModelNo)
                                {
                                    case "SM-EW67-A-E":
                                        iKey = "SM_EW67_A_E";
                                        break;
                                    case "SM-EW90-A":
                                    case "SM-EW90-B":
                                        iKey = "SM_EW90_A";
                                        break;
                                    case "SC-S705":
                                    case "SC-M9050":
                                        iKey = "SC_M9050";
                                        break;
                                    case "SC-E6000":
                                        iKey = "SC_E6010";
                                        break;
                                    case "SC-E6010":
                                        iKey = "SC_E6010";
                                        break;
                                }
                            }
                        }
                        break;
                    case UnitCategory.FD:
                        iKey = isDisp ? "front_derailleur" : "FshiftError";
                        gKey = "FrontShiftingLong";
                        nKey = HomeName.FSHIFT;
                        if (isDisp)
                        {
                            //Di2コンポ～ネントの時のみ
                            if (ApplicationCommons.CurrentBikeType.BikeType == BikeType.Road)
                            {
                                switch (item.ModelNo)
                                {
                                    case "FD-6770":
                                        gKey = "FrontShiftingShortL";
                                        break;
                                    case "FD-9070":
                                    case "FD-6870":
                                        gKey = "FrontShiftingShortR";
                                        break;
                                }
                            }
                        }
                        break;
                    case UnitCategory.RD:
                    case UnitCategory.MU:
                        // This model has its own image; every other rear unit uses the generic
                        // derailleur image.
                        string rKey = item.ModelNo == "MU-S705" ? "MU_S705" : "rear_derailleur";
                        iKey = isDisp ? rKey : "RshiftError";
                        gKey = "RearShiftingLong";
                        nKey = HomeName.RSHIFT;
                        if (isDisp)
                        {
                            //Di2コンポ～ネントの時のみ
                            if (ApplicationCommons.CurrentBikeType.BikeType == BikeType.Road)
                            {
                                switch (item.ModelNo)
                                {
                                    case "RD-6770":
                                    case "RD-6770-A":
                                    case "RD-7970-A":
                                        gKey = "RearShiftingShortL";
                                        break;
                                    case "RD-9070":
                                    case "RD-6870-GS":
                                    case "RD-6870-SS":
                                        gKey = "RearShiftingShortR";
                                        break;
                                }
                            }
                        }
                        break;
                    case UnitCategory.FSUS:
                        iKey = isDisp ? "SM_MU70" : "SusFrontError";
                        gKey = "SusFrontFork";
                        nKey = HomeName.SUSFRONT;
                        break;
                    case UnitCategory.RSUS:
                        iKey = isDisp ? "SM_MU75" : "SusRearError";
                        gKey = "SusRearShock";
                        nKey = HomeName.SUSREAR;
                        break;
                    case UnitCategory.SUSSW:
                        iKey = isDisp ? "SW_RL70" : "SusControlError";
                        gKey = "SusControlSwitch";
                        nKey = HomeName.SUSCONTROL;
                        break;
                    case UnitCategory.ST:
                    case UnitCategory.SW:
                        nKey = HomeName.STSW;

                        if (isDisp)
                        {
                            // Every connected switch or lever starts in the StSwL group; its final
                            // X and Y come from UnitControlLocation.
                            gKey = "StSwL";

                            // A model not listed here leaves the image key empty, and GetImageInfo
                            // then returns null for it.
                            switch (item.ModelNo)
                            {
                                case "ST-6770-L": iKey = "shift_brake_lever"; break;
                                case "ST-6770-R": iKey = "shift_brake_lever"; break;
                                case "ST-9070-L": iKey = "shift_brake_lever"; break;
                                case "ST-9070-R": iKey = "shift_brake_lever"; break;
                                case "ST-S705": iKey = "shift_brake_lever"; break;
                                case "ST-R785-L": iKey = "shift_brake_lever"; break;
                                case "ST-R785-R": iKey = "shift_brake_lever"; break;
                                case "ST-6870-L": iKey = "shift_brake_lever"; break;
                                case "ST-6870-R": iKey = "shift_brake_lever"; break;
                                case "ST-6871-L": iKey = "shift_brake_lever"; break;
                                case "ST-6871-R": iKey = "shift_brake_lever"; break;
                                case "ST-9071-L": iKey = "ST_RS9071R"; break;
                                case "ST-9071-R": iKey = "ST_RS9071R"; break;
                                case "SW-R600": iKey = "SW_R600"; break;
                                case "SW-S705": iKey = "SW_R600"; break;
                                case "SW-R671-L": iKey = "SW_9071"; break;
                                case "SW-R671-R": iKey = "SW_9071"; break;
                                case "SW-9071-L": iKey = "SW_9071"; break;
                                case "SW-9071-R": iKey = "SW_9071"; break;
                                case "SW-E6000 for Assist": iKey = "SW_E6000"; break;
                                case "SW-E6000": iKey = "SW_E6000"; break;
                                case "SW-E6000 for Shift": iKey = "SW_E6000"; break;
                                case "SW-M9050-L": iKey = "shisting_switch"; break;
                                case "SW-M9050-R": iKey = "shisting_switch"; break;
                            }
                        }
                        else
                        {
                            iKey = "StSwError";
                            gKey = "StSwError";
                        }
                        break;
                    case UnitCategory.EWW:
                        nKey = HomeName.EWW;
                        iKey = isDisp ? "SM_EWW01" : "EwwError";
                        gKey = "Wireless";
                        break;
                    case UnitCategory.Unknown:
                    default:
                        nKey = HomeName.UNKNOWN;
                        iKey = "UnknownError";
                        gKey = "Unknown";
                        break;
                }
            }
            else
            {
                nKey = HomeName.UNKNOWN;
                iKey = "UnknownError";
                gKey = "Unknown";
            }
            return new ChartImageKey { imageKey = iKey, groupKey = gKey, nameKey = nKey };
        }

        /// <summary>
        ///  UnitCategoryが1つの場合の情報を取得します。
        /// </summary>
        /// <param name="display">切り替え情報取得完了通知</param>
        /// <returns>UNITINFOMATION</returns>
        public static ChartImageKey GetViewInfomationKeySingle(UnitSpec item, bool? display)
        {
            return GetViewInfomationKey(item, display, true);
        }
        #endregion ChartImageKey

        #region Image
        /// <summary>
        /// 引数に応じて、企画書で決められた画像と表示文字列の位置と切り替え情報を取得する
        /// </summary>
        /// <param name="unit">Unit</param>
        /// <param name="progress">進捗情報</param>
        /// <param name="category">UnitCategoryのリスト</param>
        /// <returns>UNITINFOMATION</returns>
        public static UnitImageInformation GetImageInfo(Unit unit, StSwDisplayCount progress, List<UnitCategory> category, IDictionary<string, SetViewInfomation> viewInfos)
        {
            return GetImageInfo(unit, progress, category, viewInfos, true);
        }

        /// <summary>
        /// 引数に応じて、企画書で決められた画像と表示文字列の位置と切り替え情報を取得する
        /// </summary>
        /// <param name="unit">Unit</param>
        /// <param name="progress">StSwDisplayCount</param>
        /// <param name="category">UnitCategoryのリスト</param>
        /// <param name="isPosition">取得する情報がポジション設定か？デフォルトはポジション設定</param>
        /// <returns>UNITINFOMATION</returns>
        public static UnitImageInformation GetImageInfo(Unit unit, StSwDisplayCount progress, List<UnitCategory> category, IDictionary<string, SetViewInfomation> viewInfos, bool isPosition)
        {
            // These two statuses suppress the unit entirely, and ReSetBaseInfomation sets
            // ConnectOnlyShiftDrive on unknown-model units so they are dropped on the next pass.
            if (unit.Status == UnitStatus.AssistUnitNotMatched || unit.Status == UnitStatus.ConnectOnlyShiftDrive)
            {
                return null;
            }

            bool? isDisp = null;
            // An undefined status only counts as not connected when its category is in the
            // caller's list; otherwise display stays null and the unit is drawn as unknown.
            if (unit.Status == UnitStatus.NotConnect || unit.Status == UnitStatus.NoCommunication ||
                ((unit.Status == UnitStatus.Undefined) && category.Any(r => r.In(new UnitCategory[] { unit.UnitSpec.Category }))))
            {
                isDisp = false;
            }
            else if (unit.Status != UnitStatus.Undefined)
            {
                isDisp = true;
            }

            ChartImageKey imageInfo = GetViewInfomationKey(unit.UnitSpec, isDisp, isPosition);

            // A group key with no layout entry for the current bike type yields no image; for
            // example, the short derailleur keys only exist for ROAD.
            if ((string.IsNullOrEmpty(imageInfo.imageKey) || !(viewInfos.ContainsKey(imageInfo.groupKey))))
            {
                return null;
            }
            UnitImageInformation unitImageInfo = new UnitImageInformation
            {
                Unit = unit,
                ImageNamePrefix = imageInfo.imageKey,
                SetViewInfo = new SetViewInfomation(viewInfos[imageInfo.groupKey]),
                ChartGroupDispName = imageInfo.nameKey.ToString()
            };

            // Switches and levers get a per-side row, except an error entry for a known model,
            // which stays at the fixed StSwError position.
            if (unitImageInfo.Unit.UnitSpec.Category.In(new UnitCategory[] { UnitCategory.ST, UnitCategory.SW }) &&
                !(imageInfo.imageKey == "StSwError" && !unitImageInfo.Unit.UnitSpec.ModelNo.Contains(UnknownUnit.Spec.ModelNo)))
            {
                unitImageInfo.SetViewInfo.Location = UnitControlLocation(progress, unitImageInfo, isPosition);
            }
            return unitImageInfo;
        }


        /// <summary>
        /// STとSWの場合の位置を解決
        /// </summary>
        /// <returns>画像表示位置</returns>
        private static Point UnitControlLocation(StSwDisplayCount progress, UnitImageInformation info, bool isPosition)
        {
            int max = 0;
            //STSWの場合
            if (info.Unit.UnitSpec.ModelNo.Contains("L") || info.Unit.UnitSpec.ModelNo.Contains("SW-E6000 for Assist"))
            {
                max = progress.Left;
                info.SetViewInfo.Location.X = 202;
                
                    if (progress.Left < 3)
                    {
                        progress.Left = ++max;
                    }
                    else
                    {
                        info.SetViewInfo.Location.X = 369;
                        max = ++progress.Right;
                    }
                
            }
            else
            {
                max = progress.Right;
                info.SetViewInfo.Location.X = 369;
                
                    if (progress.Right < 3)
                    {
                        progress.Right = ++max;
                    }
                    else
                    {
                        info.SetViewInfo.Location.X = 202;
                        max = ++progress.Left;
                    }
                
            }

            // Position setup starts the rows at 210 and other setups at 293; rows are 40 apart, so
            // row 3 lands at y + 80, e.g. 290 when y is 210.
            int y = isPosition ? 210 : 293;
            // max is the 1-based row within the chosen column; any value above 3 leaves the Y
            // values untouched, so only the first three rows per side are positioned.
            switch (max)
            {
                case 1:
                    info.SetViewInfo.Location.Y = y;
                    info.SetViewInfo.DefaultPanelLocation.Y = y - 6;
                    info.SetViewInfo.LineStartPoint.Y = y + 15;
                    break;
                case 2:
                    info.SetViewInfo.Location.Y = y + 40;
                    info.SetViewInfo.DefaultPanelLocation.Y = y + 49;
                    info.SetViewInfo.LineStartPoint.Y = y + 55;
                    break;
                case 3:
                    info.SetViewInfo.Location.Y = y + 80;
                    info.SetViewInfo.DefaultPanelLocation.Y = y + 104;
                    info.SetViewInfo.LineStartPoint.Y = y + 95;
                    break;
            }

            // The right column is detected from the X set above; 355 is also accepted as
            // right-side, although only 202 and 369 are assigned here.
            if (info.SetViewInfo.Location.X == 355 || info.SetViewInfo.Location.X == 369)
            {
                info.SetViewInfo.DefaultPanelLocation.X = 160;
                info.SetViewInfo.LineStartPoint.X = 409;
            }
            else
            {
                info.SetViewInfo.DefaultPanelLocation.X = 10;
                info.SetViewInfo.LineStartPoint.X = 232;
            }
            return info.SetViewInfo.Location;
        }

        /// <summary>
        /// BikeViewBaseInfomation情報を再設定する
        /// </summary>
        /// <param name="bgImageInfos">BikeViewBaseInfomation</param>
        /// <param name="unitImageInfo">UnitImageInformation</param>
        /// <returns>BikeViewBaseInfomation</returns>
        public static BikeViewBaseInfomation ReSetBaseInfomation(BikeViewBaseInfomation bgImageInfos, UnitImageInformation unitImageInfo, bool compatibilityError)
        {
            // Unknown-model units sharing this spec are hidden once a unit resolves to a real
            // group, unless they are not connected or already unmatched.
            if (unitImageInfo.ChartGroupDispName != HomeName.UNKNOWN.ToString())
            {
                UnitManager.AllConnectingUnitList
                    .Where(r =>
                    r.UnitSpec == unitImageInfo.Unit.UnitSpec
                    && r.UnitSpec.ModelNo.Contains(UnknownUnit.Spec.ModelNo)
                    && !r.Status.In(UnitStatus.NotConnect, UnitStatus.AssistUnitNotMatched))
                        .ForEach(r => r.Status = UnitStatus.ConnectOnlyShiftDrive);
            }


            //不正な組み合わせによるエラーから切り替わるかどうか
            if (compatibilityError)
            {
                bgImageInfos.UnitFrame1.Width = 338;
                bgImageInfos.UnitFrame2 = Rectangle.Empty;
                bgImageInfos.UnitTitle1 = string.Empty;
                bgImageInfos.UnitTitle2 = string.Empty;
                bgImageInfos.ConnectStatus = BikeViewUnitStat.Connecting;
                bgImageInfos.ConnectType = true;
            }

            //接続状態から、微結線データを見て、線の向きを決めていく。
            if (bgImageInfos.ConnectType)
                bgImageInfos.ConnectStatus = BikeViewUnitStat.Connecting;
            else
            {
                //OutsideBox3.Left+OutsideBox3.Width = 369である。
                if (unitImageInfo.SetViewInfo.LineStartPoint.X > 369)
                    bgImageInfos.ConnectStatus = BikeViewUnitStat.ConnectingRight;
                else
                    bgImageInfos.ConnectStatus = BikeViewUnitStat.ConnectLift;
            }
            return bgImageInfos;
        }

        /// <summary>
        /// 画面表示座標を定義する
        /// </summary>
        /// <returns>画面表示座標を格納したIDictionary</returns>
        internal static IDictionary<string, SetViewInfomation> SetViewInfo()
        {
            return SetViewInfo(false);
        }

        /// <summary>
        /// 搭載パーツの数に応じて画面座標を定義する。
        /// </summary>
        /// <param name="isDi2Adapter"></param>
        /// <returns></returns>
        internal static IDictionary<string, SetViewInfomation> SetViewInfo(bool isDi2Adapter)
        {
            // Keys must be unique; each group adds fixed key names, so a list containing the same
            // group twice would throw on Add.
            Dictionary<string, SetViewInfomation> SetViewInfos = new Dictionary<string, SetViewInfomation>();
            List<HomeName> chartGroupList = null;

            //車種によって切り替えます。
            switch (ApplicationCommons.CurrentBikeType.BikeType)
            {

                case BikeType.Road:
                    chartGroupList = new List<HomeName>(ChartGruopListRoad);
                    break;
                case BikeType.MTB:
                    chartGroupList = new List<HomeName>(ChartGruopListMTB);
                    break;
                case BikeType.UrbanCity:
                    chartGroupList = new List<HomeName>(ChartGruopListComfort);
                    break;
                case BikeType.CityTrekking:
                    chartGroupList = new List<HomeName>(ChartGruopListEBIKE);
                    break;
                case BikeType.Single:
                    chartGroupList = new List<HomeName>(ChartGruopListSingle);
                    break;
            }

            SetViewInfoCreate(SetViewInfos, chartGroupList, isDi2Adapter);
            // Entries with no line start get a default start at X 323, 28 below their top.
            foreach (var dat in SetViewInfos.Values)
            {
                if (dat.LineStartPoint == Point.Empty)
                {
                    dat.LineStartPoint = new Point(323, dat.Location.Y + 28);
                }

            }

            return SetViewInfos;

        }



        /// <summary>
        /// 画面座標を作成する。 
        /// </summary>
        /// <param name="setViewInfos"></param>
        /// <param name="viewKey">画面表示パーツ数</param>
        /// <param name="isDi2Adapter">Di2アダプターかどうか</param>
        private static void SetViewInfoCreate(IDictionary<string, SetViewInfomation> setViewInfos, List<HomeName> viewKey, bool isDi2Adapter)
        {
            // Rows are stacked by offset from the previous row: MASTER and BATTERY reset to 36,
            // and later groups add their own height, so the order of the group list sets the
            // layout.
            int location = 0;

            foreach (var dat in viewKey)
            {
                switch (dat)
                {
                    case HomeName.BATTERY:
                    case HomeName.EBIKESYSTEM:

                        location = 36;
                        setViewInfos.Add("Battery",
                            new SetViewInfomation // battery
                            {
                                Location = new Point(275, location),
                                DefaultPanelLocation = new Point(19, location + 34),
                            }
                        );
                        break;

                    case HomeName.MASTER:

                        location = 36;
                        if (ApplicationCommons.CurrentBikeType.BikeType != BikeType.CityTrekking)
                        {
                            setViewInfos.Add("MasterShortL",
                            new SetViewInfomation // MasterShortL
                            {
                                Location = new Point(191, location),
                                DefaultPanelLocation = new Point(19, location + 34),
                                LineStartPoint = new Point(264, location + 28)
                            });

                            setViewInfos.Add("MasterShortR",
                                new SetViewInfomation // MasterShortR
                                {
                                    Location = new Point(370, location),
                                    DefaultPanelLocation = new Point(19, location + 34),
                                    LineStartPoint = new Point(443, location + 28)
                                });
                        }
                        else
                        {
                            // On EBIKE the battery row takes Y 36, so the long master moves down
                            // one row to 119.
                            location += 83;
                        }
                        setViewInfos.Add("MasterLong",
                            new SetViewInfomation // MasterLong
                            {
                                Location = new Point(275, location),
                                DefaultPanelLocation = new Point(19, location + 34),
                            });
                        break;
                    case HomeName.JUNCTION:
                        // With a Di2 adapter the junction row is left out and the next row moves
                        // up by 83.
                        if (!isDi2Adapter)
                        {
                            location += 83;

                            setViewInfos.Add("Junction",
                                new SetViewInfomation // Junction
                                {
                                    Location = new Point(275, location),
                                    DefaultPanelLocation = new Point(19, location + 34),
                                }
                            );
                        }
                        break;
                    case HomeName.STSW:

                        location += 83;

                        setViewInfos.Add("StSwL",
                            new SetViewInfomation // StSwL
                            {
                                Location = new Point(191, location),
                                DefaultPanelLocation = new Point(19, location + 47),
                                LineStartPoint = new Point(264, location + 39)
                            });

                        setViewInfos.Add("StSwR",
                            new SetViewInfomation // StSwR
                            {
                                Location = new Point(370, location),
                                DefaultPanelLocation = new Point(19, location + 47),
                                LineStartPoint = new Point(443, location + 39)
                            });

                        setViewInfos.Add("StSwError",
                            new SetViewInfomation // StSwError
                            {
                                Location = new Point(275, location + 40),
                                DefaultPanelLocation = new Point(19, location + 47),
                            });
                        break;

                    case HomeName.RSHIFT:

                        // The switch and lever row is three rows tall, so the next row is 160
                        // below it, e.g. 202 then 362.
                        location += 160;
                        if (ApplicationCommons.CurrentBikeType.BikeType == BikeType.Road)
                        {
                            setViewInfos.Add("RearShiftingShortL",
                            new SetViewInfomation // RearShiftingShortL
                            {
                                Location = new Point(191, location),
                                DefaultPanelLocation = new Point(19, location + 47),
                                LineStartPoint = new Point(264, location + 39)
                            });

                            setViewInfos.Add("RearShiftingShortR",
                                new SetViewInfomation // RearShiftingShortR
                                {
                                    Location = new Point(370, location),
                                    DefaultPanelLocation = new Point(19, location + 47),
                                    LineStartPoint = new Point(443, location + 39)
                                });
                        }

                        setViewInfos.Add("RearShiftingLong",
                            new SetViewInfomation // RearShiftingLong
                            {
                                Location = new Point(275, location),
                                DefaultPanelLocation = new Point(19, location + 47),
                            });
                        break;
                    case HomeName.FSHIFT:

                        location += 110;

                        if (ApplicationCommons.CurrentBikeType.BikeType == BikeType.Road)
                        {
                            setViewInfos.Add("FrontShiftingShortL",
                                    new SetViewInfomation // FrontShiftingShortL
                                    {
                                        Location = new Point(191, location),
                                        DefaultPanelLocation = new Point(19, location + 47),
                                        LineStartPoint = new Point(264, location + 39)
                                    });

                            setViewInfos.Add("FrontShiftingShortR",
                                new SetViewInfomation // FrontShiftingShortR
                                {
                                    Location = new Point(370, location),
                                    DefaultPanelLocation = new Point(19, location + 47),
                                    LineStartPoint = new Point(443, location + 39)
                                });
                        }

                        setViewInfos.Add("FrontShiftingLong",
                            new SetViewInfomation // FrontShiftingLong
                            {
                                Location = new Point(275, location),
                                DefaultPanelLocation = new Point(19, location + 47),
                            });
                        break;

                    case HomeName.EWW:

                        location += 110;
                        setViewInfos.Add("Wireless",
                            new SetViewInfomation // Wireless
                            {
                                Location = new Point(275, location),
                                DefaultPanelLocation = new Point(19, location + 34),
                            }
                        );
                        break;
                    case HomeName.SUSFRONT:
                        location += 83;

                        setViewInfos.Add("SusFrontFork",
                            new SetViewInfomation // SusFrontFork
                            {
                                Location = new Point(275, location),
                                DefaultPanelLocation = new Point(19, location + 47),
                                LineStartPoint = new Point(323, location + 39)
                            });
                        break;
                    case HomeName.SUSREAR:
                        location += 110;

                        setViewInfos.Add("SusRearShock",
                            new SetViewInfomation // SusRearShock
                            {
                                Location = new Point(275, location),
                                DefaultPanelLocation = new Point(19, location + 47),
                                LineStartPoint = new Point(323, location + 39)
                            });
                        break;
                    case HomeName.SUSCONTROL:
                        location += 110;

                        setViewInfos.Add("SusControlSwitch",
                            new SetViewInfomation // SusControlSwitch
                            {
                                Location = new Point(275, location),
                                DefaultPanelLocation = new Point(19, location + 47),
                                LineStartPoint = new Point(323, location + 39)
                            });
                        break;
                    case HomeName.UNKNOWN:
                        // The unknown row follows a 110-pixel row on most bike types but an
                        // 83-pixel step after ROAD's wireless row.
                        location += ApplicationCommons.CurrentBikeType.BikeType != BikeType.Road ? 110 : 83;

                        setViewInfos.Add("Unknown",
                            new SetViewInfomation // Unknown
                            {
                                Location = new Point(275, location),
                                DefaultPanelLocation = new Point(19, location + 34),
                            });

                        break;
                    case HomeName.NOSTRING:
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion Image

        #region public
        /// <summary>
        /// 座標と文字列の基礎情報を作成する
        /// </summary>
        /// <param name="name">HomeName</param>
        /// <param name="start">現在の連結位置</param>
        /// <param name="info">BikeViewBaseInfomation</param>
        /// <param name="type">コネクトタイプ（true：ST&SW, false：Master&Junction)</param>
        /// <returns>次の開始座標もしくは現在の座標</returns>
        public static Point BackgraoundImageSet(HomeName name, Point start, IDictionary<string, BikeViewBaseInfomation> info, bool type)
        {
            if (info == null)
                return start;

            // A zero X or Y means no row has been placed yet, so the first row starts at 8, 36.
            if (start.X == 0 || start.Y == 0)
            {
                start.X = 8;
                start.Y = 36;
            }

            string tmpHomeName = string.Empty;
            string tmpHomeComment = string.Empty;

            Rectangle tmpUnitFrame1 = Rectangle.Empty;
            Rectangle tmpUnitFrame2 = Rectangle.Empty;

            // If the name has no text or no frame for this connect type, nothing is added and the
            // start point is returned unchanged, so the next row takes its place.
            if (!HomeBaseStr(name, ref tmpHomeName, ref tmpHomeComment) || !CoordinateSetUnit(name, start, ref tmpUnitFrame1, ref tmpUnitFrame2, type))
                return start;

            // Adding the same HomeName twice into one dictionary throws, so each name may be set
            // up only once per dictionary.
            info.Add(name.ToString(),
                new BikeViewBaseInfomation
                {
                    HomeName = tmpHomeName,
                    HomeComment = tmpHomeComment,
                    LabelSize = new System.Drawing.Size(515, tmpUnitFrame1.Height + 2),

                    ConnectType = type,

                    StartPoint = start,
                    StringPoint = CoordinateString(name, start),
                    HomeFrame = CoordinateSetHome(name, start),

                    UnitFrame1 = tmpUnitFrame1,
                    UnitFrame2 = tmpUnitFrame2
                });
            // The next row starts 31 below this row's frame; a 52-high row at Y 36 puts the next
            // one at 119.
            start.Y = 31 + tmpUnitFrame1.Y + tmpUnitFrame1.Height;

            return start;
        }

        /// <summary>
        /// グラフ用画像の座標を取得します。
        /// </summary>
        /// <returns>座標変数</returns>
        private static Point[] CoordinateSetHome(HomeName name, Point start)
        {
            if (start.X == 0 || start.Y == 0)
                return null;

            // The five points trace an arrow-shaped label: a flat top, a tip at X + 177 half way
            // down, and a flat bottom matching the row height.
            Point[] point = new Point[] 
            {
                new Point(start.X, start.Y),
                new Point(start.X + 152, start.Y),
                new Point(start.X + 177, start.Y),
                new Point(start.X + 152, start.Y),
                new Point(start.X, start.Y)
            };

            switch (name)
            {
                case HomeName.RSHIFT:
                case HomeName.FSHIFT:
                case HomeName.SUSFRONT:
                case HomeName.SUSREAR:
                case HomeName.SUSCONTROL:
                    point[2].Y += 39;
                    point[3].Y += 79;
                    point[4].Y += 79;
                    break;
                case HomeName.BATTERY:
                case HomeName.EBIKESYSTEM:
                case HomeName.MASTER:
                case HomeName.JUNCTION:
                case HomeName.EWW:
                case HomeName.UNKNOWN:
                case HomeName.NOSTRING:
                    point[2].Y += 26;
                    point[3].Y += 52;
                    point[4].Y += 52;
                    break;
                case HomeName.STSW:
                    point[2].Y += 64;
                    point[3].Y += 129;
                    point[4].Y += 129;
                    break;
                default:
                    return null;
            }
            return point;
        }

        /// <summary>
        /// 座標とサイズを作成する
        /// </summary>
        /// <param name="name">HomeName</param>
        /// <param name="start">開始座標</param>
        /// <param name="type">コネクトタイプ（true：ST&SW, false：Master&Junction)</param>
        /// <returns>真偽</returns>
        private static bool CoordinateSetUnit(HomeName name, Point start, ref Rectangle rect1, ref Rectangle rect2, bool type)
        {
            if (start.X == 0 || start.Y == 0)
                return false;

            // Single-connect rows use one 338-wide frame; split rows use two 161-wide frames at X
            // 192 and 369, only for MASTER and the shifters.
            if (type)
            {
                switch (name)
                {
                    case HomeName.BATTERY:
                    case HomeName.EBIKESYSTEM:
                    case HomeName.MASTER:
                    case HomeName.JUNCTION:
                    case HomeName.EWW:
                    case HomeName.UNKNOWN:
                    case HomeName.NOSTRING:
                        rect1 = new Rectangle(192, start.Y, 338, 52);
                        break;
                    case HomeName.RSHIFT:
                    case HomeName.FSHIFT:
                    case HomeName.SUSFRONT:
                    case HomeName.SUSREAR:
                    case HomeName.SUSCONTROL:
                        rect1 = new Rectangle(192, start.Y, 338, 79);
                        break;
                    case HomeName.STSW:
                        rect1 = new Rectangle(192, start.Y, 338, 129);
                        break;
                    default:
                        return false;
                }
            }
            else
            {
                switch (name)
                {
                    case HomeName.MASTER:
                        rect1 = new Rectangle(192, start.Y, 161, 52);
                        rect2 = new Rectangle(369, start.Y, 161, 52);
                        break;
                    case HomeName.RSHIFT:
                    case HomeName.FSHIFT:
                        rect1 = new Rectangle(192, start.Y, 161, 79);
                        rect2 = new Rectangle(369, start.Y, 161, 79);
                        break;
                    case HomeName.JUNCTION:
                    case HomeName.STSW:
                    // JUNCTION and STSW have no split form, so they are skipped when asked for
                    // one.
                    default:
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 文字列位置を作成する
        /// </summary>
        /// <returns>座標</returns>
        private static Point CoordinateString(HomeName name, Point start)
        {
            if (start.X == 0 || start.Y == 0)
                return Point.Empty;

            Point point = new Point(start.X, start.Y);

            int marginX = 4;

            switch (name)
            {
                case HomeName.BATTERY:
                case HomeName.MASTER:
                case HomeName.JUNCTION:
                    point.X += marginX;
                    point.Y += 8;
                    break;
                case HomeName.SUSFRONT:
                case HomeName.SUSREAR:
                case HomeName.SUSCONTROL:
                    point.X += marginX;
                    point.Y += 10;
                    break;
                case HomeName.RSHIFT:
                case HomeName.FSHIFT:
                    point.X += marginX;
                    point.Y += 14;
                    break;
                case HomeName.EBIKESYSTEM:
                case HomeName.EWW:
                case HomeName.UNKNOWN:
                    point.X += marginX;
                    point.Y += 15;
                    break;
                case HomeName.STSW:
                    point.X += marginX;
                    point.Y += 45;
                    break;
                default:
                    return Point.Empty;
            }
            return point;
        }

        /// <summary>
        /// 表示文字を作成する
        /// </summary>
        /// <param name="name">HomeName</param>
        /// <param name="str">表示名文字列</param>
        /// <param name="cmt">コメント文字列</param>
        /// <returns>真偽</returns>
        private static bool HomeBaseStr(HomeName name, ref string str, ref string cmt)
        {
            // NOSTRING keeps the caller's name, which is empty in every call shown here.
            if (HomeName.NOSTRING != name)
                str = GetText(name.ToString());

            switch (name)
            {
                case HomeName.BATTERY:
                case HomeName.EWW:
                case HomeName.UNKNOWN:
                case HomeName.NOSTRING: //存在しない
                    break;
                case HomeName.STSW:
                    // The switch group's comment is formatted with 6 and single-unit groups with
                    // 1.
                    cmt = string.Format(GetText(HomeComment.SIXGROUP.ToString()), 6);
                    break;
                case HomeName.EBIKESYSTEM:
                case HomeName.MASTER:
                case HomeName.JUNCTION:
                case HomeName.RSHIFT:
                case HomeName.FSHIFT:
                case HomeName.SUSFRONT:
                case HomeName.SUSREAR:
                case HomeName.SUSCONTROL:
                    cmt = string.Format(GetText(HomeComment.ONEGROUP.ToString()), 1);
                    break;
                default:
                    Log.OperationLog("文字列が存在しません : " + name.ToString());
                    return false;
            }
            return true;
        }

        /// <summary>
        /// HomeNameからTextTableManagerの搭載情報を取得する
        /// </summary>
        /// <param name="name">HomeName</param>
        /// <returns>文字列</returns>
        private static string GetText(string name)
        {
            return TextTableManager.GetText("Torvofen.EtubeProject.BikeView", name);
        }

        /// <summary>
        /// TitleNameからTextTableManagerの搭載情報を取得する
        /// </summary>
        /// <param name="name">TitleName</param>
        /// <returns>文字列</returns>
        private static string GetText(TitleName name)
        {
            return TextTableManager.GetText("Torvofen.EtubeProject.BikeView", name.ToString());
        }

        /// <summary>
        /// 車種に応じたチャート用グループ情報を取得して、明示的な情報に再構築する
        /// </summary>
        /// <param name="bgImageInfos">Dictionary<ssString.BikeViewBaseInfomation></param>
        /// <returns>現在の位置情報（下部）</returns>
        internal static int BikeViewCahrtImageInfomation(Dictionary<string, BikeViewBaseInfomation> bgImageInfos)
        {
            return BikeViewCahrtImageInfomation(bgImageInfos, false);
        }


        /// <summary>
        /// 車種に応じたチャート用グループ情報を取得して、明示的な情報に再構築する
        /// </summary>
        /// <param name="bgImageInfos">Dictionary<ssString.BikeViewBaseInfomation></param>
        /// <param name="isDi2Adapter">Di2 アダプターかどうか</param>
        /// <returns>現在の位置情報（下部）</returns>
        internal static int BikeViewCahrtImageInfomation(Dictionary<string, BikeViewBaseInfomation> bgImageInfos, bool isDi2Adapter)
        {
            switch (ApplicationCommons.CurrentBikeType.BikeType)
            {
                case BikeType.Road:
                    return SetupRoadBackgraoundImage(bgImageInfos);
                case BikeType.MTB:
                    return SetupMTBBackgraoundImage(bgImageInfos);
                case BikeType.UrbanCity:
                    return SetupComfortBackgraoundImage(bgImageInfos);
                case BikeType.CityTrekking:
                    return SetupEBikeBackgraoundImage(bgImageInfos, isDi2Adapter);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// 自転車車種ロードの時の背景画像情報を作成する
        /// </summary>
        /// <param name="bgImageInfos">Dictionary<ssString.BikeViewBaseInfomation></param>
        /// <returns>現在の位置情報（下部）</returns>
        private static int SetupRoadBackgraoundImage(Dictionary<string, BikeViewBaseInfomation> bgImageInfos)
        {
            Point startPoint = new Point(0, 0);
            startPoint = BackgraoundImageSet(HomeName.MASTER, startPoint, bgImageInfos, false);
            startPoint = BackgraoundImageSet(HomeName.JUNCTION, startPoint, bgImageInfos, true);
            startPoint = BackgraoundImageSet(HomeName.STSW, startPoint, bgImageInfos, true);
            // ROAD splits MASTER and both shifters into two frames, which the titles below fill
            // in.
            startPoint = BackgraoundImageSet(HomeName.RSHIFT, startPoint, bgImageInfos, false);
            startPoint = BackgraoundImageSet(HomeName.FSHIFT, startPoint, bgImageInfos, false);
            startPoint = BackgraoundImageSet(HomeName.EWW, startPoint, bgImageInfos, true);
            startPoint = BackgraoundImageSet(HomeName.UNKNOWN, startPoint, bgImageInfos, true);

            //外部内部によってタイトルを切り替える
            foreach (var data in bgImageInfos)
            {
                if (data.Key == HomeName.MASTER.ToString())
                {
                    //変更元データは、Masterのみを保存しているため置き換える。
                    BikeViewBaseInfomation imageDate = new BikeViewBaseInfomation(bgImageInfos[data.Key]);
                        bgImageInfos[data.Key].UnitTitle1 = GetText(TitleName.EXTERNAL);// "外部 External:";
                        bgImageInfos[data.Key].UnitTitle2 = GetText(TitleName.BUILTIN);// "内部 Built-in:";
                }

                //10, 11 SPEEDによってタイトルを切り替える
                if (data.Key == HomeName.RSHIFT.ToString() || data.Key == HomeName.FSHIFT.ToString())
                {
                    //変更元データは、RSHIFT,FSHIFTのみを保存しているため置き換える。
                    BikeViewBaseInfomation imageDate = new BikeViewBaseInfomation(bgImageInfos[data.Key]);
                        bgImageInfos[data.Key].UnitTitle1 = GetText(TitleName.TENSPEED);// "10 speed";
                        bgImageInfos[data.Key].UnitTitle2 = GetText(TitleName.ELEVENSPEED);// "11 speed";
                }
            }
            return startPoint.Y;
        }

        /// <summary>
        /// 自転車車種MTBの時の背景画像情報を作成する
        /// </summary>
        /// <param name="bgImageInfos">画像と文字列に関するIDictionary</param>
        /// <returns>整列作成が終わったポイント</returns>
        private static int SetupMTBBackgraoundImage(Dictionary<string, BikeViewBaseInfomation> bgImageInfos)
        {
            Point startPoint = new Point(0, 0);
            startPoint = BackgraoundImageSet(HomeName.MASTER, startPoint, bgImageInfos, false);
            startPoint = BackgraoundImageSet(HomeName.JUNCTION, startPoint, bgImageInfos, true);
            startPoint = BackgraoundImageSet(HomeName.STSW, startPoint, bgImageInfos, true);
            startPoint = BackgraoundImageSet(HomeName.RSHIFT, startPoint, bgImageInfos, true);
            startPoint = BackgraoundImageSet(HomeName.FSHIFT, startPoint, bgImageInfos, true);
            startPoint = BackgraoundImageSet(HomeName.EWW, startPoint, bgImageInfos, true);
            startPoint = BackgraoundImageSet(HomeName.SUSFRONT, startPoint, bgImageInfos, true);
            startPoint = BackgraoundImageSet(HomeName.SUSREAR, startPoint, bgImageInfos, true);
            startPoint = BackgraoundImageSet(HomeName.SUSCONTROL, startPoint, bgImageInfos, true);
            startPoint = BackgraoundImageSet(HomeName.UNKNOWN, startPoint, bgImageInfos, true);

            //外部内部によってタイトルを切り替える
            foreach (var data in bgImageInfos)
            {
                if (data.Key == HomeName.MASTER.ToString())
                {
                    bgImageInfos[data.Key].UnitTitle1 = GetText(TitleName.EXTERNAL);// "外部 External:";
                    bgImageInfos[data.Key].UnitTitle2 = GetText(TitleName.BUILTIN);// "内部 Built-in:";
                    break;
                }
            }
            return startPoint.Y;
        }

        /// <summary>
        /// 自転車車種コンフォートの時の背景画像情報を作成する
        /// </summary>
        /// <param name="bgImageInfos">画像と文字列に関するIDictionary</param>
        /// <returns>整列作成が終わったポイント</returns>
        private static int SetupComfortBackgraoundImage(Dictionary<string, BikeViewBaseInfomation> bgImageInfos)
        {
            Point startPoint = new Point(0, 0);
            startPoint = BackgraoundImageSet(HomeName.MASTER, startPoint, bgImageInfos, false);
            startPoint = BackgraoundImageSet(HomeName.JUNCTION, startPoint, bgImageInfos, true);
            startPoint = BackgraoundImageSet(HomeName.STSW, startPoint, bgImageInfos, true);
            startPoint = BackgraoundImageSet(HomeName.RSHIFT, startPoint, bgImageInfos, true);
            startPoint = BackgraoundImageSet(HomeName.UNKNOWN, startPoint, bgImageInfos, true);

            //外部内部によってタイトルを切り替える
            foreach (var data in bgImageInfos)
            {
                if (data.Key == HomeName.MASTER.ToString())
                {
                    //変更元データは、Masterのみを保存しているため置き換える。
                    BikeViewBaseInfomation imageDate = new BikeViewBaseInfomation(bgImageInfos[data.Key]);
                        bgImageInfos[data.Key].UnitTitle1 = GetText(TitleName.EXTERNAL);// "外部 External:";
                        bgImageInfos[data.Key].UnitTitle2 = GetText(TitleName.BUILTIN);// "内部 Built-in:";
                }
            }
            return startPoint.Y;
        }

        /// <summary>
        /// 自転車車種E-BIKEの時の背景画像情報を作成する
        /// </summary>
        /// <param name="bgImageInfos">画像と文字列に関するIDictionary</param>
        /// <param name="isDi2Adapter">Di2 アダプターかどうか</param>
        /// <returns>整列作成が終わったポイント</returns>
        private static int SetupEBikeBackgraoundImage(Dictionary<string, BikeViewBaseInfomation> bgImageInfos, bool isDi2Adapter)
        {
            Point startPoint = new Point(0, 0);
            startPoint = BackgraoundImageSet(HomeName.BATTERY, startPoint, bgImageInfos, true);
            startPoint = BackgraoundImageSet(HomeName.MASTER, startPoint, bgImageInfos, true);

            if (!isDi2Adapter)
            {
                startPoint = BackgraoundImageSet(HomeName.JUNCTION, startPoint, bgImageInfos, true);
            }

            startPoint = BackgraoundImageSet(HomeName.STSW, startPoint, bgImageInfos, true);
            startPoint = BackgraoundImageSet(HomeName.RSHIFT, startPoint, bgImageInfos, true);
            startPoint = BackgraoundImageSet(HomeName.UNKNOWN, startPoint, bgImageInfos, true);

            // Without a Di2 adapter the master row shows no comment on EBIKE.
            if (!isDi2Adapter)
            {
                bgImageInfos[HomeName.MASTER.ToString()].HomeComment = string.Empty;
            }
            return startPoint.Y;
        }

        /// <summary>
        /// Singleの背景イメージを作成する
        /// </summary>
        /// <param name="bgImageInfos">画像と文字列に関するIDictionary</param>
        public static void SetupSingleBackgraoundImage(Dictionary<string, BikeViewBaseInfomation> bgImageInfos, HomeName name)
        {
            if (bgImageInfos == null)
                return;

            Point startPoint = new Point(8, 36);
            string tmpHomeName = string.Empty;
            string tmpHomeComment = string.Empty;

            Rectangle tmpUnitFrame1 = Rectangle.Empty;
            Rectangle tmpUnitFrame2 = Rectangle.Empty;

            bool isBase = HomeBaseStr(name, ref tmpHomeName, ref tmpHomeComment);
            bool isCoord = false;

            Point[] tmpHomeFrame = null;
            Point tmpStringPoint = Point.Empty;


            // A lone switch group is drawn with the small MASTER frame and a one-unit comment
            // instead of the tall switch row.
            if (name == HomeName.STSW)
            {
                isCoord = CoordinateSetUnit(HomeName.MASTER, startPoint, ref tmpUnitFrame1, ref tmpUnitFrame2, true);
                tmpHomeFrame = CoordinateSetHome(HomeName.MASTER, startPoint);
                tmpStringPoint = CoordinateString(HomeName.MASTER, startPoint);
                tmpHomeComment = string.Format(GetText(HomeComment.ONEGROUP.ToString()), 1);
            }
            else
            {
                isCoord = CoordinateSetUnit(name, startPoint, ref tmpUnitFrame1, ref tmpUnitFrame2, true);
                tmpHomeFrame = CoordinateSetHome(name, startPoint);
                tmpStringPoint = CoordinateString(name, startPoint);
            }


            // Nothing is added if the name has no text or frame; the dictionary is left unchanged.
            if (!isBase || !isCoord)
                return;

            bgImageInfos.Add(name.ToString(),
                new BikeViewBaseInfomation
                {
                    HomeName = tmpHomeName,
                    HomeComment = tmpHomeComment,
                    LabelSize = new System.Drawing.Size(515, tmpUnitFrame1.Height + 2),

                    ConnectType = true,

                    StartPoint = startPoint,
                    StringPoint = tmpStringPoint,
                    HomeFrame = tmpHomeFrame,

                    UnitFrame1 = tmpUnitFrame1,
                    UnitFrame2 = tmpUnitFrame2
                });
        }

        /// <summary>
        /// BIKEVIEWにて使用されている画像名称一覧を返す。（名称リソース登録用）
        /// </summary>
        /// <returns>画像名一覧</returns>
        public static Dictionary<int, HomeName> GetBikeViewHomeName()
        {
            Dictionary<int, HomeName> retDictionary = new Dictionary<int, HomeName>();

            int indexCount = 0;

            // The index order runs bottom to top of the diagram; the values are used for name
            // resource registration.
            retDictionary.Add(indexCount++, HomeName.UNKNOWN);
            retDictionary.Add(indexCount++, HomeName.SUSCONTROL);
            retDictionary.Add(indexCount++, HomeName.SUSREAR);
            retDictionary.Add(indexCount++, HomeName.SUSFRONT);
            retDictionary.Add(indexCount++, HomeName.EWW);
            retDictionary.Add(indexCount++, HomeName.FSHIFT);
            retDictionary.Add(indexCount++, HomeName.RSHIFT);
            retDictionary.Add(indexCount++, HomeName.STSW);
            retDictionary.Add(indexCount++, HomeName.JUNCTION);
            retDictionary.Add(indexCount++, HomeName.MASTER);
            retDictionary.Add(indexCount++, HomeName.BATTERY);
            retDictionary.Add(indexCount++, HomeName.EBIKESYSTEM);
            retDictionary.Add(indexCount++, HomeName.NOSTRING);

            return retDictionary;
        }
        #endregion
    }
}
