/*
 * Holds one editable setting row as a name, a value string, a display unit, and flags for
 * editable, visible and error; a caller can build a row from scratch or clone an existing one.
 */
using Torvofen.EtubeDataLinks;

namespace Torvofen.EtubeProject.WizardView.Preset {
    /// <summary>
    /// 編集する設定値の構造体
    /// </summary>
    public class SettingValue {
        /// <summary>項目名</summary>
        public string Name { get; set; }
        /// <summary>値</summary>
        public string Value { get; set; }
        /// <summary>編集可能かどうか</summary>
        public bool Enable { get; set; }
        /// <summary>表示単位</summary>
        public Unit TargetUnit { get; set; }
        /// <summary>表示可能かどうか</summary>
        public bool Visible { get; set; }
        /// <summary>エラーかどうか</summary>
        public bool IsErr { get; set; }

        /// <summary>
        /// Leaves TargetUnit at its type's default and starts the row as editable, visible and not
        /// in error.
        /// </summary>
        public SettingValue(string name, string value) {
            Name = name;
            Value = value;
            Enable = true;
            Visible = true;
            IsErr = false;
        }
        /// <summary>
        /// Same defaults as the two-argument form, except editability comes from enable.
        /// </summary>
        public SettingValue(string name, string value, bool enable) {
            Name = name;
            Value = value;
            Enable = enable;
            Visible = true;
            IsErr = false;
        }

        /// <summary>
        /// Copies all six properties, including TargetUnit, which neither other constructor sets; a
        /// null template throws NullReferenceException.
        /// </summary>
        public SettingValue(SettingValue template) {
            Name = template.Name;
            Value = template.Value;
            Enable = template.Enable;
            TargetUnit = template.TargetUnit;
            Visible = template.Visible;
            IsErr = template.IsErr;
        }
    }
}
