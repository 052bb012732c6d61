using System;
using System.Collections.Generic;
using System.IO;
using Torvofen.EtubeCommons;
using Torvofen.EtubeData;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject
{
    /// <summary>
    /// ユニットデータ: reads the data items that UnitDataDefinitions names for an acquisition
    /// event from the units and writes them, as UnitDataJsonSerializer gives them, to a file in
    /// UnitDataFolderPath, from where UnitDataWatcher sends them.
    /// </summary>
    public static class UnitDataManager
    {
        /// <summary>
        /// ユニットデータファイルのフォルダ
        /// </summary>
        public static string UnitDataFolderPath
        {
            get { return Path.Combine(ApplicationDataDirectory.ApplicationDataDirPath, "UnitData"); }
        }

        /// <summary>
        /// カスタマイズ完了時のユニットデータ取得
        /// </summary>
        public static Acquisition OnCustomizeCompleted()
        {
            return new Acquisition(UnitDataAcquisitionEvent.CustomizeCompleted);
        }

        /// <summary>
        /// ひとつの取得イベントでのユニットデータ取得
        /// </summary>
        public class Acquisition
        {
            private readonly UnitDataAcquisitionEvent acquisitionEvent;

            internal Acquisition(UnitDataAcquisitionEvent acquisitionEvent)
            {
                this.acquisitionEvent = acquisitionEvent;
            }

            /// <summary>
            /// ユニットのデータを取得してファイルに書く
            /// </summary>
            public void AcquireUnitData(Unit unit)
            {
                AcquireUnitData(new[] { unit });
            }

            /// <summary>
            /// ユニットのデータを取得してファイルに書く (units without data for the event are left
            /// out; no file when none has any)
            /// </summary>
            public void AcquireUnitData(IEnumerable<Unit> units)
            {
                var datas = new List<UnitData>();
                // 回収中はユニットコマンドのタイムアウトと再送回数を回収用にする
                UnitDataCollector.Timeout = Constants.Timeouts.UnitData;
                UnitDataCollector.RetryCount = Constants.RetryCount.UnitData;
                UnitDataCollector.Collecting = true;
                try
                {
                    foreach (Unit unit in units)
                    {
                        var data = new UnitData();
                        foreach (UnitDataDefinitionItem item in UnitDataDefinitions.Get(unit, acquisitionEvent, UnitManager.Master))
                        {
                            data.Add(new UnitDataItem { Category = item.Category, Name = item.Name, Value = item.GetUnitData(unit) });
                        }
                        if (!data.IsEmpty)
                        {
                            datas.Add(data);
                        }
                    }
                }
                finally
                {
                    UnitDataCollector.Collecting = false;
                }

                string json = new UnitDataJsonSerializer().Serialize(datas, false);
                if (json.Length == 0)
                {
                    return;
                }
                // 書き終えてから .json にするので、監視側は書きかけを読まない
                Directory.CreateDirectory(UnitDataFolderPath);
                string path = Path.Combine(UnitDataFolderPath, DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".json");
                File.WriteAllText(path + ".tmp", json);
                File.Move(path + ".tmp", path);
            }
        }
    }
}
