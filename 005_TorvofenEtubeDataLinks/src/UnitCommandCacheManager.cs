/*
 * Buffers received unit-command replies per group and command, so callers can read them in arrival
 * order and can wait for the next one. StartCache must open a key before AddCache stores anything
 * for it, and EndCache freezes it. AddCache still raises CommandReceived with a copy of the data
 * for every reply of two or more bytes. Fetch walks a cache by a read index and leaves entries in
 * place, so Count includes replies already read. Initialize, Clear(), StartCache, EndCache and
 * AddCache take the manager's static lock, while every cache shares a second static lock.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Torvofen.EtubeDataLinks;
using Torvofen.SMPCE1COM;

namespace Torvofen.EtubeDataLinks
{
    public class UnitCommandCacheManager
    {
        /// <summary>
        /// This is raised for every accepted reply, cached or not, after the dictionary lock is
        /// released.
        /// </summary>
        public event EventHandler<CommandReceivedEventArgs> CommandReceived;

        private Dictionary<UInt16, UnitCommandCache> commandCacheSet = null;

        /// <summary>
        /// Preset list capacities by key, read only when StartCache creates a cache.
        /// </summary>
        private Dictionary<UInt16, Int32> initialCapacitySet = null;

        private static UnitCommandCacheManager instance = null;

        private static Object syncObj = new Object();

        private UnitCommandCacheManager()
        {
            Initialize();
        }

        public static UnitCommandCacheManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new UnitCommandCacheManager();
                }

                return instance;
            }
        }

        public void Initialize()
        {
            lock (syncObj)
            {
                // Replacing both dictionaries drops every open cache along with its stored
                // replies.
                this.commandCacheSet = new Dictionary<UInt16, UnitCommandCache>();

                this.initialCapacitySet = new Dictionary<UInt16, Int32>();

                this.SetInitialCacheSize();
            }
        }

        public void Clear()
        {
            lock (syncObj)
            {
                // The caches are removed but the capacity presets are kept, so a later StartCache
                // still uses them.
                this.commandCacheSet.Clear();
            }
        }

        public void Clear(Byte groupId, Byte commandId)
        {
            UInt16 key = this.MakeCacheKey(groupId, commandId);

            if (this.commandCacheSet.ContainsKey(key))
            {
                UnitCommandCache cache = this.commandCacheSet[key];

                // The inner Clear only empties a mutable cache, so mutability is forced on for the
                // clear and then restored. This lets a closed cache be emptied without reopening
                // it.
                Boolean mutable = cache.Mutable;
                cache.Mutable = true;
                cache.Clear();
                cache.Mutable = mutable;
            }
        }

        public void StartCache(Byte groupId, Byte commandId)
        {
            lock (syncObj)
            {
                UInt16 key = this.MakeCacheKey(groupId, commandId);

                if (!this.commandCacheSet.ContainsKey(key))
                {
                    // An existing cache is reused with its stored replies and its read position,
                    // and is only reopened.
                    UnitCommandCache cache = this.MakeInitialCache(groupId, commandId);
                    this.commandCacheSet.Add(key, cache);
                }

                this.commandCacheSet[key].Mutable = true;
            }
        }

        public void EndCache(Byte groupId, Byte commandId)
        {
            lock (syncObj)
            {
                UInt16 key = this.MakeCacheKey(groupId, commandId);

                if (this.commandCacheSet.ContainsKey(key))
                {
                    // A closed cache keeps its entries and can still be fetched from; only new
                    // adds are ignored.
                    this.commandCacheSet[key].Mutable = false;
                }
            }
        }

        public Boolean AddCache(AbsSerialDataReceivedEventArgs args)
        {
            // The first two bytes hold the group and command ids, so shorter data returns false
            // and raises no event.
            if (1 < args.ReceiveData.Length)
            {
                Byte groupId = args.ReceiveData[0];
                Byte commandId = args.ReceiveData[1];

                UInt16 key = this.MakeCacheKey(groupId, commandId);

                lock (syncObj)
                {
                    // A reply whose key has no open cache is dropped, but true is still returned.
                    if (this.commandCacheSet.ContainsKey(key) && this.commandCacheSet[key].Mutable)
                    {
                        this.commandCacheSet[key].AddCache(args);
                    }
                }

                if (CommandReceived != null)
                {
                    // The data is cloned, so handlers get their own array; Result is true only for
                    // Success.
                    CommandReceived(this, new CommandReceivedEventArgs((args.Result == SerialDataReceivedResult.Success), args.ControlInfo, (Byte[])args.ReceiveData.Clone()));
                }

                return true;
            }

            return false;
        }

        public AbsSerialDataReceivedEventArgs Fetch(Byte groupId, Byte commandId)
        {
            UInt16 key = this.MakeCacheKey(groupId, commandId);

            if (this.commandCacheSet.ContainsKey(key))
            {
                return this.commandCacheSet[key].Fetch();
            }

            return null;
        }

        public AbsSerialDataReceivedEventArgs Fetch(Byte groupId, Byte commandId, Int32 millisecondsTimeout)
        {
            UInt16 key = this.MakeCacheKey(groupId, commandId);

            if (this.commandCacheSet.ContainsKey(key))
            {
                return this.commandCacheSet[key].Fetch(millisecondsTimeout);
            }

            return null;
        }

        public Int32 GetCacheCount(Byte groupId, Byte commandId)
        {
            UInt16 key = this.MakeCacheKey(groupId, commandId);

            if (this.commandCacheSet.ContainsKey(key))
            {
                // The count includes replies that were already fetched.
                return this.commandCacheSet[key].Count;
            }

            return 0;
        }

        public void ClearCommandReceivedHandlers()
        {
            // An empty handler replaces all subscribers, so raising the event does nothing until
            // new handlers subscribe.
            CommandReceived = delegate(object sender, CommandReceivedEventArgs e){ };
        }

        private UInt16 MakeCacheKey(Byte groupId, Byte commandId)
        {
            // The group goes in the high byte and the command id, with bit 0 cleared, in the low
            // byte, so ids differing only in that bit share a cache. Example: group 50 with
            // command 5 gives 12804, the same key as command 4.
            return (UInt16)((groupId << 8) | (commandId & 0xFE));
        }

        private UnitCommandCache MakeInitialCache(Byte groupId, Byte commandId)
        {
            UInt16 key = this.MakeCacheKey(groupId, commandId);
            UnitCommandCache result = null;

            if (this.initialCapacitySet.ContainsKey(key))
            {
                Int32 capacity = this.initialCapacitySet[key];
                result = new UnitCommandCache(capacity);
            }
            else
            {
                result = new UnitCommandCache();
            }

            return result;
        }

        private void SetInitialCacheSize()
        {
            // Only this key has a preset; every other cache starts with the default list capacity.
            this.initialCapacitySet.Add(this.MakeCacheKey(50, 4), 2048);
        }

        internal class UnitCommandCache
        {
            /// <summary>
            /// This lock is static, so it is shared by every cache instance.
            /// </summary>
            private static Object syncObj = new Object();

            private List<AbsSerialDataReceivedEventArgs> commandCache = null;

            /// <summary>
            /// An add sets this and a timed fetch that finds nothing resets it, so a wait wakes
            /// only on an add that comes after that reset.
            /// </summary>
            private ManualResetEvent addSignal;

            /// <summary>
            /// The next index to read; it grows by one only after a bounds check and returns to
            /// zero on Clear.
            /// </summary>
            private Int32 fetchIndex = 0;

            private Boolean mutable = false;

            public UnitCommandCache()
            {
                this.commandCache = new List<AbsSerialDataReceivedEventArgs>();

                this.fetchIndex = 0;

                this.mutable = true;

                this.addSignal = new ManualResetEvent(false);
            }

            public UnitCommandCache(Int32 capacity)
            {
                this.commandCache = new List<AbsSerialDataReceivedEventArgs>(capacity);

                this.fetchIndex = 0;

                this.mutable = true;

                this.addSignal = new ManualResetEvent(false);
            }

            public Boolean Mutable
            {
                get { return this.mutable; }
                set { this.mutable = value; }
            }

            public Int32 Count
            {
                get { return this.commandCache.Count; }
            }

            public void Clear()
            {
                lock (syncObj)
                {
                    if (this.mutable)
                    {
                        this.commandCache.Clear();
                        this.fetchIndex = 0;
                    }
                }
            }

            public void AddCache(AbsSerialDataReceivedEventArgs command)
            {
                lock (syncObj)
                {
                    if (this.mutable)
                    {
                        this.commandCache.Add(command);
                        this.addSignal.Set();
                    }
                }
            }

            public AbsSerialDataReceivedEventArgs Fetch()
            {
                AbsSerialDataReceivedEventArgs result = null;

                lock (syncObj)
                {
                    if (0 <= this.fetchIndex && this.fetchIndex < this.commandCache.Count)
                    {
                        result = this.commandCache[this.fetchIndex];
                        // Entries are not removed, so fetched replies stay in the list until
                        // Clear.
                        this.fetchIndex++;
                    }
                }

                return result;
            }

            public AbsSerialDataReceivedEventArgs Fetch(Int32 millisecondsTimeout)
            {
                AbsSerialDataReceivedEventArgs result = null;

                lock (syncObj)
                {
                    result = this.Fetch();

                    if (result == null)
                    {
                        // The reset happens under the lock that AddCache takes, so an add cannot
                        // fall between the empty fetch and the reset and be missed.
                        this.addSignal.Reset();
                    }
                }

                // The wait happens outside the lock so AddCache can run. A timeout returns null;
                // otherwise the second Fetch reads the new reply.
                if (result == null && this.addSignal.WaitOne(millisecondsTimeout, false))
                {
                    result = this.Fetch();
                }

                return result;
            }
        }

        public class CommandReceivedEventArgs : EventArgs
        {
            public CommandReceivedEventArgs()
            {
                // The default instance reports failure, control info zero and an empty data array.
                this.Result = false;
                this.ControlInfo = 0;
                this.CommandData = new Byte[0];
            }

            public CommandReceivedEventArgs(Boolean result, Byte controlInfo, Byte[] commandData)
            {
                this.Result = result;
                this.ControlInfo = controlInfo;
                this.CommandData = commandData;
            }

            public Boolean Result
            {
                get;
                set;
            }

            public Byte ControlInfo
            {
                get;
                set;
            }

            public Byte[] CommandData
            {
                get;
                set;
            }
        }
    }
}
