using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;

namespace Etube.Tests
{
    public class UpgraderTests
    {
        [Fact]
        public void UpgraderWaitsForTheProgramToEndThenStartsTheInstaller()
        {
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            var marker = Path.Combine(dir, "ran.txt");
            var installer = Path.Combine(dir, "installer.sh");
            File.WriteAllText(installer, "#!/bin/sh\necho \"$@\" > '" + marker + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x '" + installer + "'").WaitForExit();

            var program = Assembly.Load("E-tube Project Upgrade Tool").GetType("EtubeUpgrader.Program");
            var main = program.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            using (var programMutex = new Mutex(true, "E-tube Project"))
            {
                var upgrader = new Thread(() => main.Invoke(null, new object[] { new[] { installer } }));
                upgrader.Start();
                Thread.Sleep(500);
                Assert.True(upgrader.IsAlive);
                Assert.False(File.Exists(marker));

                programMutex.ReleaseMutex();
                Assert.True(upgrader.Join(5000));
            }
            // the upgrader's process would let go of its hold on the program's mutex when it ends
            ((Mutex)program.GetField("etubeMutex", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Dispose();
            for (int i = 0; i < 50 && !File.Exists(marker); i++) Thread.Sleep(100);
            Assert.Contains("AutoRun=1", File.ReadAllText(marker));
        }
    }
}
