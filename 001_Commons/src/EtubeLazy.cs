using System;

namespace Commons
{
    /// <summary>
    /// A value made by its factory on first use and kept until Reset drops it.
    /// </summary>
    public class EtubeLazy<T>
    {
        private readonly Func<T> factory;
        private readonly object sync = new object();
        private bool created;
        private T value;

        public EtubeLazy(Func<T> factory)
        {
            this.factory = factory;
        }

        public T Value
        {
            get
            {
                lock (sync)
                {
                    if (!created)
                    {
                        value = factory();
                        created = true;
                    }
                    return value;
                }
            }
        }

        public void Reset()
        {
            lock (sync)
            {
                created = false;
                value = default(T);
            }
        }
    }
}
