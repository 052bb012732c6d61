using System;

namespace Commons
{
    /// <summary>
    /// A pair whose Item1 and Item2 are read-only properties, equal to another pair by value.
    /// </summary>
    public class EtubeTuple<T1, T2> : Tuple<T1, T2>
    {
        public EtubeTuple(T1 item1, T2 item2)
            : base(item1, item2)
        {
        }
    }

    /// <summary>
    /// A triple whose Item1 to Item3 are read-only properties, equal to another triple by value.
    /// </summary>
    public class EtubeTuple<T1, T2, T3> : Tuple<T1, T2, T3>
    {
        public EtubeTuple(T1 item1, T2 item2, T3 item3)
            : base(item1, item2, item3)
        {
        }
    }

    public static class EtubeTuple
    {
        public static EtubeTuple<T1, T2> Create<T1, T2>(T1 item1, T2 item2)
        {
            return new EtubeTuple<T1, T2>(item1, item2);
        }

        public static EtubeTuple<T1, T2, T3> Create<T1, T2, T3>(T1 item1, T2 item2, T3 item3)
        {
            return new EtubeTuple<T1, T2, T3>(item1, item2, item3);
        }
    }
}
