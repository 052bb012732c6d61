using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Torvofen.SMPCE1COM;
using Torvofen.Stubs;
using Xunit;

namespace Etube.Tests
{
    /// <summary>
    /// The serial link (007) against the SM-PCE1 stand-in. One class, because DataLinksMain's
    /// receive events are static and the tests must not run in parallel.
    /// </summary>
    public class DataLinksTests
    {
        private static DataLinksMain Open(IDataLinksPort port)
        {
            var link = new DataLinksMain { PortFactory = name => port, ApplicationLog = s => { } };
            link.Open("COM1");
            link.IsConnected = true;
            return link;
        }

        [Fact]
        public void FrameRoundTripAndCorruptOrShortFramesAreDetected()
        {
            byte[] frame = DataLinksFrame.Encode(0x23, new byte[] { 0x10, 0x20 }, 2);
            var decoded = DataLinksFrame.Decode(frame, 0, frame.Length, out int consumed);
            Assert.Equal(SerialDataReceivedResult.Success, decoded.Result);
            Assert.Equal(0x23, decoded.ControlInfo);
            Assert.Equal(new byte[] { 0x10, 0x20 }, decoded.ReceiveData);
            Assert.Equal(frame.Length, consumed);

            byte[] corrupt = (byte[])frame.Clone();
            corrupt[3] ^= 0x01;
            Assert.Equal(SerialDataReceivedResult.CheckSumError, DataLinksFrame.Decode(corrupt, 0, corrupt.Length, out consumed).Result);
            Assert.Equal(frame.Length, consumed);

            Assert.Equal(SerialDataReceivedResult.Insufficient, DataLinksFrame.Decode(frame, 0, frame.Length - 1, out consumed).Result);
            Assert.Equal(0, consumed);

            byte[] noise = new byte[] { 0x01, 0x02 }.Concat(frame).ToArray();
            Assert.Equal(SerialDataReceivedResult.NotCommandData, DataLinksFrame.Decode(noise, 0, noise.Length, out consumed).Result);
            Assert.Equal(2, consumed);
        }

        [Fact]
        public void SendReceiveGetsReplyOrRetriesThenTimesOut()
        {
            var stub = new SmPce1Stub();
            var link = Open(stub);
            CommandReply reply = link.SendReceive(new CommandSetting(0x06, new byte[] { 3 }));
            Assert.Equal(CommunicationResult.Success, reply.Result);
            Assert.Equal(new byte[] { 0 }, reply.ReceiveData);
            Assert.Equal(3, stub.TargetSlotNo);
            link.Close();

            var silent = new SilentPort();
            link = Open(silent);
            var retries = new List<int>();
            link.RetryLog = (n, max) => retries.Add(n);
            reply = link.SendReceive(new CommandSetting(0x06, new byte[] { 3 }).SetTimeout(100));
            Assert.Equal(CommunicationResult.ReceiveTimeout, reply.Result);
            Assert.Equal(3, silent.Writes);
            Assert.Equal(new[] { 1, 2 }, retries);
            link.Close();
        }

        [Fact]
        public void PceCommandsDecodeDeviceAnswers()
        {
            var stub = new SmPce1Stub { ProtocolMode = 0x40, PCAppliSlotNo = 5 };
            stub.UsedSlots.AddRange(new byte[] { 0, 10, 31 });
            var link = Open(stub);

            Assert.Equal(CommunicationResult.Success, link.InstancePce.CheckProtocolMode(0x40, 0x00));
            Assert.Equal(5, link.PCAppliSlotNo);
            Assert.Equal(CommunicationResult.ErrorResponseReceived, link.InstancePce.CheckProtocolMode(0x40, 0x20));

            Assert.Equal(CommunicationResult.Success, link.InstancePce.GetUseSlotNo(out IEnumerable<byte> slots));
            Assert.Equal(new byte[] { 0, 10, 31 }, slots);

            // a run-mode reply that came without its data is asked again
            stub.Responds = false;
            var mode = Task.Run(() => link.InstancePce.CheckSMPCE1RunMode());
            Thread.Sleep(300);
            stub.Responds = true;
            stub.Answer(0x23);
            Assert.Equal(0, mode.Result);
            link.Close();
        }

        [Fact]
        public void DcasImageIsWrittenToTheEndAndANakedBlockIsSentAgain()
        {
            byte[] image = Enumerable.Range(0, 64 * 19 + 10).Select(i => (byte)(i * 7)).ToArray();
            byte[] padded = image.Concat(Enumerable.Repeat((byte)0xFF, 54)).ToArray();

            var stub = new SmPce1Stub();
            var link = Open(stub);
            Assert.Equal(CommunicationResult.Success, new DcasWriteParallel2(link, image).SendUpdateData());
            Assert.Equal(padded, Written(stub));
            Assert.Equal(20, stub.WrittenBlockCount);
            link.Close();

            stub = new SmPce1Stub();
            var noisy = new NoisyPort(stub, corruptBlock: 5);
            link = Open(noisy);
            Assert.Equal(CommunicationResult.Success, new DcasWriteParallel2(link, image).SendUpdateData());
            Assert.Equal(padded, Written(stub));
            Assert.Equal(20, stub.WrittenBlockCount);
            Assert.True(noisy.DataPackets > 20);
            link.Close();

            // a NAK of the second block, which is sent before the loop's retries take over
            stub = new SmPce1Stub();
            link = Open(new NoisyPort(stub, corruptBlock: 1));
            var write = Task.Run(() => new DcasWriteParallel2(link, image).SendUpdateData());
            bool ended = write.Wait(TimeSpan.FromSeconds(90));
            link.Close();
            Assert.True(ended, "the write never ended");
            Assert.Equal(CommunicationResult.Success, write.Result);
            Assert.Equal(padded, Written(stub));
        }

        private static byte[] Written(SmPce1Stub stub)
        {
            return stub.Memory.Where(m => m.Key >= 0x4000).Select(m => m.Value).ToArray();
        }

        /// <summary>A port whose device never answers.</summary>
        private class SilentPort : IDataLinksPort
        {
            public int Writes;
            public event EventHandler DataReceived { add { } remove { } }
            public bool IsOpen { get; private set; }
            public int BytesToRead => 0;
            public string PortName => "silent";
            public void SetParam() { }
            public void Open(object connectParam) { IsOpen = true; }
            public void Close() { IsOpen = false; }
            public void Dispose() { }
            public void Write(byte[] buffer, int offset, int count) { Writes++; }
            public int Read(byte[] buf, int offset, int count) => 0;
        }

        /// <summary>Line noise that alters the data of one firmware block once on its way to the device.</summary>
        private class NoisyPort : IDataLinksPort
        {
            private readonly SmPce1Stub device;
            public int DataPackets;
            private readonly int corruptBlock;

            public NoisyPort(SmPce1Stub device, int corruptBlock) { this.device = device; this.corruptBlock = corruptBlock; }
            public event EventHandler DataReceived { add { device.DataReceived += value; } remove { device.DataReceived -= value; } }
            public bool IsOpen => device.IsOpen;
            public int BytesToRead => device.BytesToRead;
            public string PortName => device.PortName;
            public void SetParam() => device.SetParam();
            public void Open(object connectParam) => device.Open(connectParam);
            public void Close() => device.Close();
            public void Dispose() => device.Dispose();
            public int Read(byte[] buf, int offset, int count) => device.Read(buf, offset, count);

            public void Write(byte[] buffer, int offset, int count)
            {
                var frame = DataLinksFrame.Decode(buffer, offset, count, out int consumed);
                if (frame.ControlInfo == 0x0B && frame.ReceiveData[1] == 0x02 && DataPackets++ == corruptBlock)
                {
                    byte[] data = frame.ReceiveData;
                    data[10] ^= 0x40;
                    // the frame stays well formed, only the block's own checksum no longer fits
                    buffer = DataLinksFrame.Encode(0x0B, data, data.Length);
                    offset = 0;
                    count = buffer.Length;
                }
                device.Write(buffer, offset, count);
            }
        }
    }
}
