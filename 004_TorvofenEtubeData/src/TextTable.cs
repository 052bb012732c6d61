/*
 * Loads the user-facing texts for one language and groups them by section name, then by key. Load
 * clears the table and reads one tab-separated resource string, chosen by the language name
 * through reflection. It parses each line into section, key and text, creating a section's
 * StringDictionary the first time that section appears. The indexer returns null for an unknown
 * section instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Commons;
using System.Reflection;

namespace Torvofen.EtubeData
{
	/// <summary>
	/// 言語ごとのユーザー表示テキストを管理するためのDictionary。
	/// [foobar]
	/// のような名前空間ごとに<see cref="StringDictionary"/>を保持する。
	/// StringDictionaryのキーは<see cref="ISO.EnumKeyStringAttribute"/>つき列挙型の名前を文字列化したもの
	/// valueにはユーザーに表示したい日本語テキスト
	/// </summary>
	public class TextTable : Dictionary<string, StringDictionary>
	{
		public static class NameSpace
		{
			public const string Commons = "Commons";
			public const string Diagnosis1by1 = "Diagnosis one by one";
			public const string InitialSetting = "InitialSetting";
			public const string SwitchFunctionSetting_DuplicationCheck = "SwitchFunctionSetting_DuplicationCheck";
			public const string BoschSystem = "BoschSystem";
			public const string LoginDialog = "Torvofen.EtubeProject.ServiceSupport.LoginDialog";
			public const string FunctionThreshold="FunctionThreshold";
			public const string ChartCommons = "ChartCommons";
		}
		/// <summary>
		/// それぞれの言語ごとに作成されるリソースファイルの名前
		/// </summary>
		private string langName;
		/// <param name="langName"><see cref="ISO.Language"/>の<see cref="ISO.EnumKeyStringAttribute"/>で生成された文字列が入る想定</param>
		public TextTable(string langName)
		{
			this.langName = langName;
		}
		public string LanguageName
		{
			get { return langName; }
		}
		/// <summary>
		/// This hides the base indexer, so callers get null for a missing section rather than a
		/// KeyNotFoundException; set adds or replaces the whole section.
		/// </summary>
		public StringDictionary this[string nameSpace]
		{
			get
			{
				if (ContainsKey(nameSpace)) return base[nameSpace];
				return null;
			}
			set
			{
				base[nameSpace] = value;
			}
		}
		public int TextCount
		{
			get
			{
				// This counts stored entries, not source lines: a repeated key in one section
				// overwrites the earlier value and counts once.
				return this.Sum(dic => dic.Value.Count);
			}
		}
		/// <summary>
		/// テキストリソースファイルから保持データを更新する
		/// </summary>
		/// <returns>正常に保持したテキスト数</returns>
		public int Load()
		{
			// Clearing first means a reload drops sections that the new resource no longer
			// contains.
			this.Clear();
			var src = GetSourceText();
			if (src != null)
			{
				// Blank lines are dropped, so an empty resource yields zero texts.
				string[] lines = src.Split(new string[] { "\n", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
				foreach (var line in lines)
				{
					var parsed = ParseSourceLine(line);
					if (parsed != null)
					{
						if (!ContainsKey(parsed.Item1))
						{
							this[parsed.Item1] = new StringDictionary();
						}
						// "@@" marks a line break, so "A@@B" is stored as two lines.
						this[parsed.Item1][parsed.Item2] = parsed.Item3.Replace("@@", Environment.NewLine);
					}
				}
			}
			return this.TextCount;
		}
		/// <summary>
		/// テキストリソースファイルからタブ区切りテキストを取得する
		/// </summary>
		public string GetSourceText()
		{
			// For langName "ja" this looks for a non-public static property "TextTable_ja"; if
			// none exists, null is returned and Load keeps nothing.
			string propName = "TextTable_" + langName;
			Type t = typeof(Properties.Resources);
			var p = t.GetProperty(propName, BindingFlags.Static | BindingFlags.NonPublic);
			if (p != null)
			{
				return p.GetValue(null, null) as string;
			}
			return null;
		}
		/// <summary>
		/// ソーステキストの一行をパースする
		/// </summary>
		/// <param name="line">パース対象の文字列</param>
		/// <returns>
		/// 正常にパースできた場合、Item1に名前空間、Item2にキー、Item3に表示テキスト。
		/// パースできなかった場合はnull。
		/// </returns>
		private EtubeTuple<string, string, string> ParseSourceLine(string line)
		{
			// Splitting only at the first tab lets the display text itself contain tabs.
			string[] tokens = line.Split(new char[] { '\t' }, 2);
			if (tokens.Length != 2) return null;

			// The last dot separates section from key, so a section name may itself contain dots,
			// as in the LoginDialog value "Torvofen.EtubeProject.ServiceSupport.LoginDialog".
			var lIdx = tokens[0].LastIndexOf('.');
			if (lIdx < 0) return null;
			string nameSpace = tokens[0].Substring(0, lIdx).TrimStart();
			string key = null;

			// For "Commons.OK\tOK", lIdx is 7, giving section "Commons" and key "OK"; a trailing
			// dot leaves length 0, so the line is skipped.
			int nextStrLength = tokens[0].Length - lIdx - 1;
			if (0 < nextStrLength) key = tokens[0].Substring(lIdx + 1, nextStrLength).TrimEnd();
			if (key != null) return EtubeTuple.Create(nameSpace, key, tokens[1]);

			return null;

		}
	}
}
