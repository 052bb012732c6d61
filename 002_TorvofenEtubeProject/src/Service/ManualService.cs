/*
 * Finds and opens manuals. GetManualFilePath turns a manual type into a pair: where the manual
 * lives, plus a local path or a web address. Local paths can be null when the file is absent. Open
 * launches a local file after checking that some application is registered for its extension, and
 * WebOpen launches an address with no such check. Both go through StartShell, which picks the
 * launcher for the current platform. RemoveOldRevisionFiles hands cleanup to the two manual
 * services.
 */
using System;
using System.IO;
using System.Diagnostics;
using Torvofen.EtubeCommons;
using Microsoft.Win32;
using Commons;

namespace Torvofen.EtubeProject.Service
{
    /// <summary>
    /// Description of ManualService.
    /// </summary>
    public static class ManualService
    {
		/// <summary>
		/// マニュアルの種類
		/// </summary>
		public enum ManualType
		{
			/// <summary>
			/// 本アプリケーション
			/// </summary>
			Application =0,

			/// <summary>
			/// PC インターフェースユニット
			/// </summary>
			PcInterface,

			/// <summary>
			/// SM-PCE1
			/// </summary>
			SmPce1,

			/// <summary>
			/// SM-BCR2
			/// </summary>
			SmBcr2,

			/// <summary>
			/// 他社e-Bikeシステム
			/// </summary>
			OtherEbikeSystem ,
			
			/// <summary>
			/// 対応表
			/// </summary>
			CompatiblityChart,
		}

		/// <summary>
		/// マニュアル配置場所
		/// </summary>
		public enum ManualPlaceType
		{
			/// <summary>
			/// なし
			/// </summary>
			NON = 0,
			
			/// <summary>
			/// ローカル
			/// </summary>
			Local,
			
			/// <summary>
			/// WEB
			/// </summary>
			WEB,
		}
		
		/// <summary>
        /// マニュアルファイルパスを返す
        /// </summary>
        /// <param name="type">マニュアルファイル種別</param>
        /// <returns>マニュアルファイルフルパス</returns>
        public static Commons.EtubeTuple<ManualPlaceType, string> GetManualFilePath(ManualType type)
        {
            // The first item of the pair says whether the second is a local path, a web address,
            // or nothing.
            switch(type)
            {
                // 本アプリケーションマニュアル(サーバーアクセス)
                case ManualType.Application:                
                    // The address depends on the main form's current language, so it is built
                    // fresh on each call.
                    return new Commons.EtubeTuple<ManualPlaceType,string>(ManualPlaceType.WEB,ApplicationManualService.GetApplicationManualGuideHelpUrl(MainFormManager.MainFormLanguageName));
                
                // PCインターフェースユニット
                case ManualType.PcInterface:
                    // The path comes from UserManualService for a fixed code. That service decides
                    // whether the file exists.
                    return new Commons.EtubeTuple<ManualPlaceType,string>(ManualPlaceType.Local,UserManualService.GetManualFilePath("7EA0B"));
                
                // 未対応マニュアル
                case ManualType.SmPce1:                    
                    // GetFilePath gives null when the PDF is not in the application data folder.
                    return new Commons.EtubeTuple<ManualPlaceType,string>(ManualPlaceType.Local,  GetFilePath(@"HM-SM-PCE1.pdf"));
                
                // 未対応マニュアル
                case ManualType.SmBcr2:                    
                    // Same lookup as above for another file name, with the same null result when
                    // the file is absent.
                    return new Commons.EtubeTuple<ManualPlaceType,string>(ManualPlaceType.Local, GetFilePath(@"HM-SM-BCR2.pdf"));
                
                // 他社e-Bikeシステム(サーバーアクセス)
                case ManualType.OtherEbikeSystem:                    
                    // The code, the service's ManualVersion and the current language together
                    // choose which local file ApplicationManualService returns.
                    var manualCode = "HM-EO";
                    return new Commons.EtubeTuple<ManualPlaceType,string>(ManualPlaceType.Local,ApplicationManualService.GetLatestManualFilePath(manualCode,ApplicationManualService.ManualVersion,MainFormManager.MainFormLanguageName));
                    
                
                // 対応表(サーバーアクセス)
                case ManualType.CompatiblityChart:
                	// The address follows the current language, like the application manual.
                	return new Commons.EtubeTuple<ManualPlaceType,string>(ManualPlaceType.WEB,ApplicationManualService.GetApplicationManualGuideListUrl(MainFormManager.MainFormLanguageName));
                           
                // Any value outside the listed members, such as an integer cast to the enum, gives
                // NON with a null path.
                default:
                    return new Commons.EtubeTuple<ManualPlaceType,string>(ManualPlaceType.NON, null);
            }
        }

        private static String GetFilePath(String fileName)
        {
            // The file name is resolved against the application data folder, not the working
            // directory.
            String filePath = Path.Combine(ApplicationDataDirectory.ApplicationDataDirPath, fileName);

            //ファイル有無確認
            if (File.Exists(filePath) == true)
            {
                return filePath;
            }
            else
            {
                // Null tells the caller the manual is not installed. The path is never returned
                // for a missing file.
                return null;
            }
        }

        /// <summary>
        /// 取扱説明書を開く。
        /// </summary>
        /// <param name="filePath">取扱説明書ファイルパス</param>
        /// <returns>成功時:true 失敗時:false</returns>
        public static bool Open(String filePath)
        {
            // The Process is kept only so its handle can be disposed in finally. Disposing it does
            // not close the application that was opened.
            Process process = null;
            bool ret = false;
            try {
                // The association check comes first. Without a registered handler, the user gets a
                // warning and no launch is attempted.
                if (IsFindAssociatedExecutableFile(filePath) == false) {
                    // PDFファイルに関連付けされたアプリケーションが無い場合は警告表示
                    // （Acrobat Reader等がインストールされていない）
                    String message = TextTableManager.GetText(typeof(ManualService).FullName, "Msg1");
                    // Blank lines separate the two localized texts from the download address
                    // placed between them.
                    message += "\r\n\r\nhttp://get.adobe.com/reader/\r\n\r\n";
                    message += TextTableManager.GetText(typeof(ManualService).FullName, "Msg2");

                    MessageDialog.ShowWarning(message);
                    // Returning inside try still runs finally, where the process is still null.
                    return ret;	// 後続の処理を行わず、戻る。
                }

                process = StartShell(filePath);
                ret = true;
            }
            catch(Exception exp) {
                // Launch failures are logged and reported as false, not passed to the caller.
                Log.ExceptionLog(exp);
            }
            finally {
                if (process != null)
                {
                    process.Dispose();
                    process = null;
                }
            }
            return ret;
        }

        /// <summary>
        /// URLを開く。
        /// </summary>
        /// <param name="filePath">取扱説明書ファイルパス</param>
        /// <returns>成功時:true 失敗時:false</returns>
        public static bool WebOpen(String filePath)
        {
            bool ret = false;
            try {
                // There is no association check here, because an address is handed straight to the
                // shell.
                StartShell(filePath);
                ret = true;
            }
            catch(Exception exp) {
                Log.ExceptionLog(exp);
            }
            return ret;
        }

        /// <summary>
        /// ファイルや URL を関連付けられたアプリケーションで開く。Mono の Process.Start は
        /// 関連付けを使わないので、Linux ではデスクトップのオープナー（xdg-open）に渡す。
        /// </summary>
        private static Process StartShell(String filePath)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix) {
                // The path is wrapped in quotes so a path with spaces reaches the opener as one
                // argument.
                return Process.Start("xdg-open", "\"" + filePath + "\"");
            }
            // On other platforms, the path itself is started and the system picks the application.
            return Process.Start(filePath);
        }

        /// <summary>
        /// 旧バージョンのマニュアルファイルを削除する。
        /// </summary>
        public static void RemoveOldRevisionFiles()
        {
            // Each service removes its own outdated files, application manuals first.
            ApplicationManualService.RemoveOldRevisionFiles();
            UserManualService.RemoveOldRevisionFiles();
        }

        /// <summary>
        /// 指定ファイルに関連付けされている実行可能ファイルを
        /// 取得できるか否かを調べる。
        /// </summary>
        private static bool IsFindAssociatedExecutableFile(String fileName)
        {
            RegistryKey regKey1 = null;
            RegistryKey regKey2 = null;
            // Linux には関連付けのレジストリが無く、xdg-open が開くアプリケーションを選ぶ
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // The check succeeds before any registry access, because Unix has no registry
                // associations to read.
                return true;
            }
            try
            {
                // 該当ファイルの拡張子を取得
                String strExtension = Path.GetExtension(fileName);
                // レジストリキー(第1階層)を取得
                regKey1 = Registry.ClassesRoot.OpenSubKey(strExtension);
                // The extension key under HKEY_CLASSES_ROOT, for example .pdf, must exist. Its
                // default value names the file type looked up next.
                if (regKey1 == null)
                {
                    // 該当ファイルに関連付けされた拡張子が存在しない場合は、戻る。
                    return false;
                }

                // デフォルトファイル形式を取得
                String strFileType = (String)regKey1.GetValue("");

                // レジストリキー(第2階層)を取得
                regKey2 = Registry.ClassesRoot.OpenSubKey(
                              strFileType + "\\shell\\" + "open" + "\\command");
                // For a file type named X, this needs the key X\shell\open\command, which holds
                // the command used to open the file.
                if (regKey2 == null)
                {
                    // 該当ファイルの拡張子に関連付けされた実行アプリケーションが
                    // 存在しない場合、戻る。
                    return false;
                }
                // Both keys exist, so an application is registered to open this extension.
                return true;
            }
            finally
            {
                // The finally block closes whichever keys were opened, whatever return path was
                // taken.
                if (regKey1 != null)
                {
                    regKey1.Close();
                    regKey1 = null;
                }

                if (regKey2 != null)
                {
                    regKey2.Close();
                    regKey2 = null;
                }
            }
        }
    }
}
