/*
 * Persists SuperFastOptionSettingsData with BinaryFormatter to a file in the application data
 * directory, keeping the live copy in Datas. Save writes the file only while UseSuperFast is set
 * and deletes it otherwise. Load restores Datas or falls back to defaults.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Commons;
using Torvofen.EtubeCommons;

namespace Torvofen.EtubeProject
{
	public static class SuperFastOptionSettings
	{
		private const string OPTION_SETTINGS_FILE_NAME = "_SuperFastOptionSettings.dat";

		public static SuperFastOptionSettingsData Datas = new SuperFastOptionSettingsData();

		public static event EventHandler Updated = delegate
		{
		};

		public static bool Save()
		{
			string filePath = GetFilePath();
			try
			{
				if (!Datas.UseSuperFast)
				{
					DeleteFile();
				}
				else
				{
					using (FileStream stream = new FileStream(filePath, FileMode.Create))
					{
						new BinaryFormatter().Serialize(stream, Datas);
					}
				}
				// Not reached when writing or deleting throws, so listeners hear only about saves
				// that completed.
				SuperFastOptionSettings.Updated(null, EventArgs.Empty);
			}
			catch
			{
				return false;
			}
			return true;
		}

		public static bool Load()
		{
			string filePath = GetFilePath();
			// A missing file is the normal unsaved state, so defaults are applied and true is
			// returned. A file that fails to deserialize also gets defaults but returns false.
			if (!File.Exists(filePath))
			{
				Datas.Initialize();
				return true;
			}
			try
			{
				using (FileStream serializationStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
				{
					BinaryFormatter binaryFormatter = new BinaryFormatter();
					Datas = (SuperFastOptionSettingsData)binaryFormatter.Deserialize(serializationStream);
				}
				return true;
			}
			catch
			{
				Datas.Initialize();
				return false;
			}
		}

		private static void DeleteFile()
		{
			try
			{
				File.Delete(GetFilePath());
			}
			catch
			{
				throw;
			}
		}

		private static string GetFilePath()
		{
			return ApplicationDataDirectory.ApplicationDataDirPath + Path.DirectorySeparatorChar + "_SuperFastOptionSettings.dat";
		}
	}
}
