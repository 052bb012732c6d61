/*
 * Maps SwitchButtonType values to text-table keys and back. GetName passes the key to
 * TextTableManager alone, GetEnglishName also passes "en", and GetKeyName returns the key itself.
 * All three return the literal "DUMMY" for SwitchButtonType.Dummy without a lookup.
 * GetSwitchButtonType goes the other way but recognises fewer keys than GetTextTableKey produces.
 */
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// SwitchButtonTypeの拡張メソッド
    /// </summary>
    public static class SwitchButtonTypeExtension
    {
        /// <summary>
        /// 名称を取得する
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string GetName(this SwitchButtonType type)
        {
            // Dummy has no case in GetTextTableKey, so it is answered here before any lookup.
            if (type == SwitchButtonType.Dummy)
            {
                return "DUMMY";
            }
            
            return TextTableManager.GetCommonText(GetTextTableKey(type));
        }
        
        /// <summary>
        /// 名称(英語)を取得する
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string GetEnglishName(this SwitchButtonType type)
        {
            if (type == SwitchButtonType.Dummy)
            {
                return "DUMMY";
            }
            
            return TextTableManager.GetCommonText("en", GetTextTableKey(type));
        }
        
        /// <summary>
        /// キー名を取得する
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string GetKeyName(this SwitchButtonType type)
        {
            if (type == SwitchButtonType.Dummy)
            {
                return "DUMMY";
            }
            
            // Any type with no case in GetTextTableKey, other than Dummy, comes back as null here.
            return GetTextTableKey(type);
        }
        
        /// <summary>
        /// テキストテーブルに渡すキーを取得する
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private static string GetTextTableKey(SwitchButtonType type)
        {
            // Dummy1 and Dummy2 get their own keys, unlike Dummy. Any value not listed falls to
            // default and yields null.
            switch (type)
            {
                case SwitchButtonType.X: return "SwitchX";
                case SwitchButtonType.Y: return "SwitchY";
                case SwitchButtonType.Z: return "SwitchZ";
                case SwitchButtonType.X1: return "SwitchX1";
                case SwitchButtonType.Y1: return "SwitchY1";
                case SwitchButtonType.X2: return "SwitchX2";
                case SwitchButtonType.Y2: return "SwitchY2";
                case SwitchButtonType.Sprinter: return "SprinterSwitch";
                case SwitchButtonType.Sc: return "ScSwitch";
                case SwitchButtonType.Adjust: return "AjustSwitch";
                case SwitchButtonType.Power: return "SwitchPower";
                case SwitchButtonType.Lamp: return "SwitchLamp";
                case SwitchButtonType.DisplaySwitching: return "SwitchDisplaySwitching";
                case SwitchButtonType.A: return "SwitchA";
                case SwitchButtonType.Dummy1: return "Dummy1";
                case SwitchButtonType.Dummy2: return "Dummy2";
                default: return null;
            }
        }
        
        /// <summary>
        /// 文字列からSwitchButtonTypeを取得する
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static SwitchButtonType GetSwitchButtonType(string type)
        {
            
            // Only the keys for X, Y, Z, X1, Y1, X2, Y2, Sprinter and A are recognised, and
            // "Switch" is an extra alias for X. The keys produced for Sc, Adjust, Power, Lamp,
            // DisplaySwitching, Dummy1 and Dummy2 are not listed, so
            // GetSwitchButtonType("ScSwitch") returns Dummy rather than Sc.
            switch (type)
            {
                case "SwitchX": case "Switch": return SwitchButtonType.X;
                case "SwitchY": return SwitchButtonType.Y;
                case "SwitchZ": return SwitchButtonType.Z;
                case "SwitchX1": return SwitchButtonType.X1;
                case "SwitchY1": return SwitchButtonType.Y1;
                case "SwitchX2": return SwitchButtonType.X2;
                case "SwitchY2": return SwitchButtonType.Y2;
                case "SprinterSwitch": return SwitchButtonType.Sprinter;
                case "SwitchA": return SwitchButtonType.A;
            }
            // Reached for any unmatched string, null included, since a switch on a null string
            // matches no case. The "DUMMY" returned by GetKeyName also lands here and so maps back
            // to Dummy.
            return SwitchButtonType.Dummy;
        }
    }
}
