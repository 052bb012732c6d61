/*
 * Each on/off option is stored as the existence of an empty marker file in the application data
 * directory: if the file exists, the option is on. The first read of IsOptionAvailable checks the
 * disk. UpdateSetting creates or deletes the file, checks the disk again, then raises Updated.
 * Each subclass supplies only the file name and exposes one shared instance.
 */
using System;
using System.IO;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeProject
{
	public abstract class OptionSettingBase
	{
		public abstract string FileName { get; }
		public string SettingFilePath => Path.Combine(ApplicationDataDirectory.ApplicationDataDirPath, FileName);

		private bool isOptionAvailable;
		public bool IsOptionAvailable
		{
			get
			{
				// Only the first read touches the disk; outside file changes are seen only after
				// ReloadSetting runs.
				if (isSettingFileLoaded == false)
				{
					ReloadSetting();
					isSettingFileLoaded = true;
				}

				return isOptionAvailable;
			}
		}
		bool isSettingFileLoaded;

		/// <summary>
		/// The empty default handler keeps the event non-null, so raising it needs no null check.
		/// </summary>
		public event EventHandler Updated = (a, b) => { };

		public void ReloadSetting()
		{
			isOptionAvailable = File.Exists(SettingFilePath);
		}

		public void UpdateSetting(bool available)
		{
			// Skips file work and the Updated event when the state already matches.
			if (available == this.IsOptionAvailable)
				return;

			if (available)
			{
				// The stream is disposed immediately, because only the file's existence matters.
				using (File.Create(SettingFilePath))
				{
					// no work here
				}
			}
			else
			{
				File.Delete(SettingFilePath);
			}

			ReloadSetting();

			this.Updated(null, EventArgs.Empty);
		}
	}
	public class DataSendingAgreementSetting : OptionSettingBase
	{
		public DataSendingAgreementSetting()
		{
			// no work here
		}

		private static readonly DataSendingAgreementSetting instance = new DataSendingAgreementSetting();
		/// <summary>
		/// インスタンスを取得します。
		/// </summary>
		public static DataSendingAgreementSetting Instance => instance;

		/// <summary>
		/// 設定値の格納された保存先のファイル名を取得します。
		/// </summary>
		public override string FileName => "_DataSending.dat";
	}
	public sealed class EBikeCancelingLimitationSetting : OptionSettingBase
	{
		private static readonly EBikeCancelingLimitationSetting instance;

		private EBikeCancelingLimitationSetting()
		{
			
		}

		static EBikeCancelingLimitationSetting()
		{
			instance = new EBikeCancelingLimitationSetting();
		}

		public static EBikeCancelingLimitationSetting Instance
		{
			get { return instance; }
		}

		public override string FileName => "_EBikeCancelingLimitationSetting.dat";
	}
}
