/*
 * Works out fixed folder paths under the machine-wide common application data folder and creates
 * the application folder and its "FW", "BinaryLog" and "Log" subfolders on demand. The static
 * constructor fills every path property once, and the create methods only read them. Each create
 * step runs under one shared lock, and each subfolder step first makes sure the application folder
 * exists.
 */
namespace Torvofen.EtubeCommons
{
    using System;
    using System.IO;

    public static class ApplicationDataDirectory
    {
        private const string FirmwareDirName = "FW";
        private const string BinaryLogDirName = "BinaryLog";
        /// <summary>
        /// Shared by both create paths; a lock taken by a thread that already holds it does not
        /// block, so a subfolder step can safely call the application folder step inside its own
        /// lock.
        /// </summary>
        private static object lockObject = new object();

        static ApplicationDataDirectory()
        {
            BaseDirPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            ApplicationDataDirPath = Path.Combine(BaseDirPath, @"E-tube Project");
            FirmwareDirPath = Path.Combine(ApplicationDataDirPath, FirmwareDirName);
            BinaryLogDirPath = Path.Combine(ApplicationDataDirPath, BinaryLogDirName);
        }

        public static string BaseDirPath { get; private set; }

        public static string ApplicationDataDirPath { get; private set; }

        public static string FirmwareDirPath { get; private set; }

        public static string BinaryLogDirPath { get; private set; }

        /// <summary>
        /// The "Log" subfolder has no path property of its own; its path is rebuilt from
        /// ApplicationDataDirPath each time.
        /// </summary>
        public static void CheckAndCreateLogDataDir()
        {
            CheckAndCreateSomeDataDirectory("Log");
        }

        /// <summary>
        /// Returns false without creating anything when the base path is null, empty or missing.
        /// Otherwise it creates the application folder, then BinaryLog, Log and FW, and returns
        /// true; any creation failure is thrown, not turned into false.
        /// </summary>
        public static bool MakeDirectorys()
        {
            if (BaseDirPath == null || BaseDirPath.Length == 0)
            {
                return false;
            }
            if (!Directory.Exists(BaseDirPath))
            {
                return false;
            }
            CheckAndCreateApplicationDataDir();
            CheckAndCreateBinaryLogDataDir();
            CheckAndCreateLogDataDir();
            CheckAndCreateFirmwareDataDir();
            return true;
        }

        public static bool ExistBaseDirectory()
        {
            if (BaseDirPath == null || BaseDirPath.Length == 0)
            {
                return false;
            }
            return Directory.Exists(BaseDirPath);
        }

        /// <summary>
        /// Checks only the application folder, not the base folder it sits in.
        /// </summary>
        public static bool ExistApplicationDataDirectory()
        {
            return Directory.Exists(ApplicationDataDirPath);
        }

        /// <summary>
        /// Throws DirectoryNotFoundException when the base folder is missing. Returns at once if
        /// the application folder already exists.
        /// </summary>
        public static void CheckAndCreateApplicationDataDir()
        {
            lock (lockObject) {
                if (!ExistBaseDirectory())
                {
                    throw new DirectoryNotFoundException("system directory didn't exist ( \"" + BaseDirPath + "\" ) .");
                }
                if (ExistApplicationDataDirectory())
                {
                    return;
                }
                try
                {
                    Directory.CreateDirectory(ApplicationDataDirPath);
                }
                catch (Exception ex)
                {
                    // A ThreadInterruptedException, whether thrown directly or as the inner
                    // exception of a TargetInvocationException, is rethrown unchanged so the
                    // interruption reaches the caller.
                    if (ex is System.Threading.ThreadInterruptedException ||
                        (ex is System.Reflection.TargetInvocationException && (
                        (System.Reflection.TargetInvocationException)ex).InnerException is System.Threading.ThreadInterruptedException)) {
                        throw;
                    }
                    // Any other failure becomes an IOException whose message names the path; the
                    // original exception is not attached.
                    throw new IOException("failed to create application data directory ( \"" + ApplicationDataDirPath + "\" ).");
                }
            }
        }

        public static void CheckAndCreateFirmwareDataDir()
        {
            CheckAndCreateSomeDataDirectory(FirmwareDirName);
        }

        public static void CheckAndCreateBinaryLogDataDir()
        {
            CheckAndCreateSomeDataDirectory(BinaryLogDirName);
        }

        /// <summary>
        /// Ensures the application folder first, so this step may throw the same
        /// DirectoryNotFoundException. It then creates the named subfolder only if it is missing.
        /// </summary>
        private static void CheckAndCreateSomeDataDirectory(string subDirectoryName)
        {
            String dir;
            lock (lockObject) {
                CheckAndCreateApplicationDataDir();
                dir = Path.Combine(ApplicationDataDirPath, subDirectoryName);
                if (Directory.Exists(dir))
                {
                    return;
                }
                try
                {
                    Directory.CreateDirectory(dir);
                }
                catch (Exception ex)
                {
                    if (ex is System.Threading.ThreadInterruptedException ||
                        (ex is System.Reflection.TargetInvocationException && (
                        (System.Reflection.TargetInvocationException)ex).InnerException is System.Threading.ThreadInterruptedException))
                    {
                        throw;
                    }
                    throw new IOException("failed to create data directory ( \"" + dir + "\" ).");
                }
            }
        }
    }
}
