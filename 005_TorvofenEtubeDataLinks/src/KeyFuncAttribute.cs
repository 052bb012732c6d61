/*
 * Tags an enum field with a required KeyFunc and an optional assumed KeyFunc. The one-argument
 * form sets the assumed value to KeyFunc.None.
 */
using System;

namespace Torvofen.EtubeDataLinks {

    [AttributeUsage(AttributeTargets.Field)]
    internal class KeyFuncAttribute : Attribute
    {
        public KeyFunc KeyFunc { get; private set; }

        public KeyFunc AssumedKeyFunc { get; private set; }

        public KeyFuncAttribute(KeyFunc keyFunc) : 
            this(keyFunc, KeyFunc.None) {}

        public KeyFuncAttribute (KeyFunc keyFunc, KeyFunc assumedKeyFunc)
        {
            this.KeyFunc = keyFunc;
            this.AssumedKeyFunc = assumedKeyFunc;
        }
    }
}
