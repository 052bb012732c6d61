/*
 * Holds the default synchro-shift settings for one unit: FC and CS teeth patterns, two synchro
 * item lists, road data and an initially empty prohibition list. The constructor fills all of them
 * from SynchroCommons defaults, steered by whether the spec's model number appears among the Road
 * bike type's supported units.
 */
using System.Collections.Generic;
using System.Linq;
using Commons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.WizardView.Customize;

namespace Torvofen.EtubeProject.WizardView.Preset
{
    public class SynchromapSettingData
    {
        #region プロパティ

        /// <summary>
        /// FC歯数セット
        /// </summary>
        /// <value>FC歯数セット</value>
        public int FcTeethPtn { get; set; }

        /// <summary>
        /// CS歯数
        /// </summary>
        /// <value>CS歯数</value>
        public int CsTeethPtn { get; set; }

        /// <summary>
        /// 調整対象RDUnit
        /// </summary>
        /// <value>調整対象RDUnit</value>
        public UnitSpec TargetRDUnit { get; set; }

        /// <summary>
        /// 禁止領域数
        /// </summary>
        /// <value>禁止領域数</value>
        public List<ProhibitionItemInfo> ProhibitionTerritory { get; set; }

        /// <summary>
        /// 調整1情報
        /// </summary>
        /// <value>調整1情報</value>
        public List<SynchroItemInfo> SynchroItem1 { get; set; }

        /// <summary>
        /// 調整2情報
        /// </summary>
        /// <value>調整2情報</value>
        public List<SynchroItemInfo> SynchroItem2 { get; set; }

        /// <summary>
        /// グラベル用路面受信データ
        /// </summary>
        /// <value>グラベル用路面受信データ</value>
        public SynchroItemRoadInfo SynchroItemRoad { get; set; }

        #endregion

        #region コンストラクタ

        public SynchromapSettingData(UnitSpec spec)
        {
            this.ProhibitionTerritory = new List<ProhibitionItemInfo>();

            // True when any Road supported unit's ModelNo contains spec.ModelNo as a substring, so
            // a shorter model number can match a longer one.
            bool inc = BikeType.Road.GetSupportedUnits().Any(u => u.Item1.ModelNo.Contains(spec.ModelNo));

            // The FC default depends on this spec's model number; the CS default on the next line
            // is not tied to the spec.
            this.FcTeethPtn = SynchroCommons.GetDefaultFcTeeth(spec.ModelNo);
            this.CsTeethPtn = SynchroCommons.GetDefaultCsTeeth(string.Empty);

            List<SynchroItemInfo> synchro1 = new List<SynchroItemInfo>();
            // The out argument replaces the list made on the line above; the stored list is
            // whatever GetDefaultSynchroData assigns.
            SynchroCommons.GetDefaultSynchroData(spec, inc, 0x00, out synchro1);
            this.SynchroItem1 = synchro1;

            List<SynchroItemInfo> synchro2 = new List<SynchroItemInfo>();
            // Unlike the first list, this one always passes true instead of inc, with a different
            // third argument.
            SynchroCommons.GetDefaultSynchroData(spec, true, 0x10, out synchro2);
            this.SynchroItem2 = synchro2;

            SynchroItemRoadInfo road = new SynchroItemRoadInfo();
            // This overload takes no spec, so the road data depends on the flag alone.
            SynchroCommons.GetDefaultSynchroData(inc, out road);
            this.SynchroItemRoad = road;
        }

        #endregion
    }
}
