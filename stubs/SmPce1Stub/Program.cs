// Starts the program itself ("E-tube Project.exe", beside this stand-in) with the SM-PCE1 stand-in and a
// set of simulated units on the seams where the program meets the operating system and the serial port:
// 005's Common.ConnectedDeviceProvider and 007's DataLinksMain.PortFactory. Usage: SmPce1Stub.exe SET
// (ebike|road|mtb|adapter). While the program runs, lines on standard input change the stand-in as a
// unit pulled out or a fault would: "units off" / "units on" (the units stop / resume answering),
// "pce off" / "pce on" (the PC interface stops / resumes answering), "fail TEST MODEL" (the unit of
// that model number fails diagnosis test TEST from then on), "system FLAGS" (the Di2 adapter reports these fault
// bits of the system behind it: names of Di2AdapterError joined by commas, or a number).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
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
                case "mtb":
                    bike = SimulatedBike.Mtb();
                    break;
                case "adapter":
                    bike = SimulatedBike.Adapter();
                    break;
                default:
                    Console.Error.WriteLine("usage: SmPce1Stub.exe ebike|road|mtb|adapter");
                    return 2;
            }
            SmPce1Stub stub = bike.Attach(new SmPce1Stub());
            Common.ConnectedDeviceProvider = () => new[] { EtubeTuple.Create(@"USB\VID_1E44&PID_71F4&REV_0100", "COM7") };
            EtubeDataLinksMain.Instance.DataLinksMain.PortFactory = name => stub;
            new Thread(() => ReadChanges(bike, stub)) { IsBackground = true, Name = "SmPce1Stub input" }.Start();

            Assembly program = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "E-tube Project.exe"));
            program.GetType("Torvofen.EtubeProject.EtubeProject")
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, null);
            return 0;
        }

        /// <summary>
        /// 標準入力の行で代役を変える(ユニットの抜き差し、PCインタフェースの無応答、診断テストの異常)
        /// </summary>
        private static void ReadChanges(SimulatedBike bike, SmPce1Stub stub)
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Trim().Split(new[] { ' ' }, 3);
                SimulatedUnit unit = words.Length == 3 ? bike.Units.FirstOrDefault(u => u.Spec.ModelNo == words[2]) : null;
                SimulatedUnit adapter = bike.Units.FirstOrDefault(u => u.Spec.Category == UnitCategory.Di2Adapter);
                byte test;
                Di2AdapterError condition;
                lock (stub)
                {
                    if (words.Length == 2 && words[0] == "units" && (words[1] == "on" || words[1] == "off"))
                    {
                        bike.Units.ForEach(u => u.Responds = words[1] == "on");
                    }
                    else if (words.Length == 2 && words[0] == "pce" && (words[1] == "on" || words[1] == "off"))
                    {
                        stub.Responds = words[1] == "on";
                    }
                    else if (words[0] == "fail" && unit != null && byte.TryParse(words[1], out test))
                    {
                        unit.FailingTests.Add(test);
                    }
                    else if (words.Length == 2 && words[0] == "system" && adapter != null && Enum.TryParse(words[1], out condition))
                    {
                        adapter.SystemCondition = condition;
                    }
                    else
                    {
                        Console.Error.WriteLine("SmPce1Stub: not understood: " + line);
                        continue;
                    }
                }
                Console.Error.WriteLine("SmPce1Stub: " + line.Trim());
            }
        }
    }
}
