using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using Microsoft.Win32;
using Commons;

namespace Torvofen.EtubeDataLinks
{
    /// <summary>
    /// 接続中のPC Interface装置(SM-PCE1 / SM-BCR2)をOSに問い合わせます。
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// 接続中のPC Interface装置の一覧(ハードウェアID "USB\VID_1E44&amp;PID_71F4&amp;REV_xxxx", COMポート名)を返す。
        /// OSへの問い合わせはここだけで、装置の代役はこれを差し替えて答える。
        /// </summary>
        public static Func<IEnumerable<EtubeTuple<string, string>>> ConnectedDeviceProvider = GetConnectedDevicesFromRegistry;

        /// <summary>
        /// 接続中のPC Interface装置の情報を取得する
        /// </summary>
        /// <param name="vidPid">最初に見つかった装置のハードウェアID(見つからなければnull)</param>
        /// <param name="devicePath">その装置のCOMポート名(見つからなければnull)</param>
        /// <returns>見つかった装置の数(1:装置が1台だけ接続されている)</returns>
        public static int GetConnectedPcInterfaceDeviceInfo(out string vidPid, out string devicePath)
        {
            var devices = ConnectedDeviceProvider().ToArray();
            vidPid = devices.Select(d => d.Item1).FirstOrDefault();
            devicePath = devices.Select(d => d.Item2).FirstOrDefault();
            return devices.Length;
        }

        /// <summary>
        /// Windowsのデバイス登録(Enum\USB)から、いま存在するCOMポートに割り当たっているPC Interface装置を探す。
        /// </summary>
        private static IEnumerable<EtubeTuple<string, string>> GetConnectedDevicesFromRegistry()
        {
            var ports = SerialPort.GetPortNames();
            var result = new List<EtubeTuple<string, string>>();
            using (var usb = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum\USB"))
            {
                if (usb == null)
                {
                    return result;
                }
                foreach (var spec in PcInterfaceUtils.DeviceSpecs)
                {
                    using (var device = usb.OpenSubKey(spec.VenderId + "&" + spec.ProductId))
                    {
                        if (device == null)
                        {
                            continue;
                        }
                        foreach (var instanceName in device.GetSubKeyNames())
                        {
                            using (var instance = device.OpenSubKey(instanceName))
                            using (var parameters = instance.OpenSubKey("Device Parameters"))
                            {
                                var hardwareIds = instance.GetValue("HardwareID") as string[];
                                var portName = parameters == null ? null : parameters.GetValue("PortName") as string;
                                if (hardwareIds != null && hardwareIds.Length != 0 && ports.Contains(portName))
                                {
                                    result.Add(EtubeTuple.Create(hardwareIds[0], portName));
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }
    }
}
