/*
 * Reads KeyFuncAttribute from MasterFunc enum fields by reflection and turns master functions into
 * KeyFunc flags.
 */
using System;
using System.Linq;
using System.Reflection;

using Commons;

namespace Torvofen.EtubeDataLinks {

	public static class MasterFunctionExtension
	{
        /// <summary>
        /// MasterFuncで指示されている内容から、
        /// DefinedKeyFuncで定義しなければならないKeyFuncを返すメソッド。
        /// </summary>
        /// <returns>The required key func.</returns>
        /// <param name="self">Self.</param>
        public static KeyFunc GetRequiredKeyFunc(this MasterFunc self)
        {
            // Splits a combined MasterFunc into single flags and ORs their KeyFunc values
            // together, starting from None. For example, two flags whose attributes give A and B
            // yield A|B, and a flag with no attribute adds nothing.
            return self
                .GetSingleFlags()
                .Aggregate(
                    KeyFunc.None,
                    (keyFunc, masterFunc) => keyFunc | GetProperty (masterFunc, attr => attr.KeyFunc));
        }

        public static KeyFunc GetAssumedKeyFunc(this MasterFunc self)
        {
            // Unlike GetRequiredKeyFunc, self is looked up as a whole. A combined value that is
            // not one named field therefore gets default(KeyFunc).
            return GetProperty (self, attr => attr.AssumedKeyFunc);
        }

        private static T GetProperty<T>(MasterFunc from, Func<KeyFuncAttribute,T> picker)
        {
            var mi = typeof(MasterFunc).GetMember(from.ToString()).FirstOrDefault();
            if (mi != null) {
                var attr = mi.GetCustomAttributes(typeof(KeyFuncAttribute), false)
                    .FirstOrDefault() as KeyFuncAttribute;
                if (attr != null) {
                    return picker (attr);
                }
            }
            // Both a missing field and a field without the attribute end here.
            return default(T);
        }
    }
	
}
