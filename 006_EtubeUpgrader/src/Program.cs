/*
 * Waits until no other process holds the named mutex "E-tube Project", then starts the installer
 * named by the first command-line argument with elevation. Main polls IsEtubeProjectExecuting
 * every 100 ms, and the etubeMutex field carries the mutex from the first poll to later ones.
 */
namespace EtubeUpgrader {
    using System;
    using System.Diagnostics;
    using System.Threading;
    static class Program {
        /// <summary>
        /// Null only before the first check; later checks reuse this handle.
        /// </summary>
        static Mutex etubeMutex;

        [STAThread]
        static void Main(string[] args) {
            string installerPath = args[0];
            while (IsEtubeProjectExecuting()) {
                Thread.Sleep(100); //E-tube未終了ならループ
            }
            ExecuteInstaller(installerPath);
        }

        /// <summary>
        /// E-tubeプロジェクトの実行中か否か
        /// </summary>
        /// <returns>E-tubeプロジェクトが実行中であればtrue, 未実行であればfalse</returns>
        static bool IsEtubeProjectExecuting() {
            if (etubeMutex == null) {
                bool mutexCreated;
                // When the name is new, this process owns the mutex at once; when it already
                // exists, no ownership is granted, so later polls try WaitOne(0).
                etubeMutex = new Mutex(true, "E-tube Project", out mutexCreated);
                if (mutexCreated == false) {
                    return true;    //多重起動中
                }
                else {
                    return false;   //通常
                }
            }
            else {
                try {
                    if (etubeMutex.WaitOne(0)) {
                        return false;   //E-tube未実行
                    }
                }
                catch (AbandonedMutexException) {
                    // The wait still hands ownership to this thread.
                    return false; //AbandonedMutexがthrowされた場合はE-tube終了済み
                }
                return true;    //E-tube実行中
            }
        }

        /// <summary>
        /// アップグレードインストーラを実行する
        /// </summary>
        /// <param name="installerPath">サイレントモードでの実行をサポートする自動アップグレードインストーラのパス</param>
        static void ExecuteInstaller(string installerPath) {
            ProcessStartInfo upgradeInfo = new ProcessStartInfo();
            upgradeInfo.FileName = installerPath;
            upgradeInfo.UseShellExecute = true;
            upgradeInfo.Verb = "runas"; //昇格権限での実行指定
            upgradeInfo.Arguments = "/v\"AutoRun=1\"";
            try {
                Process.Start(upgradeInfo);
            }
            catch {
            }
        }
    }
}
