// Starts the program itself ("E-tube Project.exe", beside this stand-in) with the SM-PCE1 stand-in and a
// set of simulated units on the seams where the program meets the operating system and the serial port:
// 005's Common.ConnectedDeviceProvider and 007's DataLinksMain.PortFactory. Usage: SmPce1Stub.exe ebike|road
using System;
using System.IO;
using System.Reflection;
using Commons;
using Torvofen.EtubeDataLinks;

namespace Torvofen.Stubs
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            SimulatedBike bike;
            switch (args.Length == 1 ? args[0] : null)
            {
                case "ebike":
                    bike = SimulatedBike.EBike();
                    break;
                case "road":
                    bike = SimulatedBike.Road();
                    break;
                default:
                    Console.Error.WriteLine("usage: SmPce1Stub.exe ebike|road");
                    return 2;
            }
            SmPce1Stub stub = bike.Attach(new SmPce1Stub());
            Common.ConnectedDeviceProvider = () => new[] { EtubeTuple.Create(@"USB\VID_1E44&PID_71F4&REV_0100", "COM7") };
            EtubeDataLinksMain.Instance.DataLinksMain.PortFactory = name => stub;

            Assembly program = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "E-tube Project.exe"));
            program.GetType("Torvofen.EtubeProject.EtubeProject")
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, null);
            return 0;
        }
    }
}
