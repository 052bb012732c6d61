/*
 * Reports whether each of a fixed set of files exists in the directory of the running executable.
 * The path list is built once, on first use of the class, while every call checks the disk anew.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Torvofen.EtubeProject.Service
{
    /// <summary>
    /// E-tube Projectの起動に必要なファイルが存在するかどうかチェックするサービス
    /// </summary>
    public static class ApplicationFileCheckService
    {
        /// <summary>
        /// E-tube Projectの起動に必要なファイルのパス
        /// </summary>
        private static readonly string[] requiredFilePaths = new string[] {
            Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "E-tube Project.exe.config"),
            Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "E-tube Project Upgrade Tool.exe"),
            Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "ABSComController.dll"),
            Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "UserList.dll"),
            Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "UpdateSettings.dat")
        };

        public static bool IsRequiredFilesExist()
        {
            // All stops at the first missing file and returns false.
            return requiredFilePaths.All(path => File.Exists(path));
        }
    }
}
