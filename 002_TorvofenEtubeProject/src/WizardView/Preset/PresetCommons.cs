using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Torvofen.EtubeCommons;
using Torvofen.EtubeData;
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.Preset
{
    /// <summary>
    /// プリセットの各画面で共通の定義と、プリセットファイルの保存・読み込み。
    /// プリセットファイルはXMLで、コメントとユニット(型番)ごとの設定値(名前と値)を持つ。
    /// <code>
    /// &lt;Preset&gt;
    ///   &lt;Comment&gt;コメント&lt;/Comment&gt;
    ///   &lt;Unit ModelNo="DU-E8000"&gt;&lt;Setting Name="TireCircumference" Value="2100" /&gt;...&lt;/Unit&gt;
    /// &lt;/Preset&gt;
    /// </code>
    /// </summary>
    public static class PresetCommons
    {
        /// <summary>
        /// プリセットファイルの拡張子
        /// </summary>
        public const string FileExtension = ".xml";

        /// <summary>
        /// ユニットの選択ツリーに並べるカテゴリーの順(プリセット対象のユニットの順)
        /// </summary>
        public static readonly IEnumerable<UnitCategory> UnitCategoryOrder =
            UnitOrderDefinition.PresetOrders.Select(s => s.Category).Distinct().ToList();

        /// <summary>
        /// プリセット対象のユニットごとの、設定値の読み書きヘルパー
        /// </summary>
        public static readonly IDictionary<UnitSpec, PresetSettingHelper> Helpers =
            UnitOrderDefinition.PresetOrders.ToDictionary(s => s, s => new PresetSettingHelper(s));

        /// <summary>
        /// プリセットファイルを開く・保存するフォルダ。オフラインではオフライン入出力フォルダ
        /// (マイドキュメントの下)、それ以外はアプリケーションデータのプリセットフォルダ。無ければ作る。
        /// </summary>
        public static string PresetFolderPath
        {
            get
            {
                string path = WorkingData.IsOffline
                    ? Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), Constants.OFFLINE_IN_OUT_FOLDERNAME)
                    : Path.Combine(ApplicationDataDirectory.ApplicationDataDirPath, Constants.PRESET_FOLDERNAME);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// プリセットデータをファイルに保存する。
        /// </summary>
        public static void SavePresetFile(string path, PresetData presetData)
        {
            new XDocument(
                new XElement("Preset",
                    new XElement("Comment", presetData.Comment ?? string.Empty),
                    presetData.UnitSettings.Select(unit => new XElement("Unit",
                        new XAttribute("ModelNo", unit.Key.ModelNo),
                        unit.Value.Select(v => new XElement("Setting",
                            new XAttribute("Name", v.Name),
                            new XAttribute("Value", v.Value ?? string.Empty)))))))
                .Save(path);
        }

        /// <summary>
        /// プリセットファイルを読み込む。
        /// </summary>
        /// <exception cref="InvalidDataException">プリセットファイルではない、またはプリセット対象でないユニットを含む</exception>
        public static PresetData LoadPresetFile(string path)
        {
            XElement root;
            try
            {
                root = XDocument.Load(path).Root;
            }
            catch (XmlException e)
            {
                throw new InvalidDataException(e.Message, e);
            }
            if (root.Name != "Preset" || !root.Elements("Unit").Any())
            {
                throw new InvalidDataException(path);
            }

            var presetData = new PresetData() { Comment = (string)root.Element("Comment") ?? string.Empty };
            foreach (var unit in root.Elements("Unit"))
            {
                var spec = UnitOrderDefinition.PresetOrders.FirstOrDefault(s => s.ModelNo == (string)unit.Attribute("ModelNo"));
                if (spec == null || unit.Elements("Setting").Any(s => s.Attribute("Name") == null || s.Attribute("Value") == null))
                {
                    throw new InvalidDataException(path);
                }
                presetData.UnitSettings[spec] = unit.Elements("Setting")
                    .Select(s => new SettingValue((string)s.Attribute("Name"), (string)s.Attribute("Value")))
                    .ToList();
            }
            return presetData;
        }
    }
}
