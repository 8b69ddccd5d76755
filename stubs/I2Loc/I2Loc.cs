// Stands in for I2 Localization (Inter Illusion, namespace I2.Loc): LocalizationManager and the Localize component.
// Terms and languages come from I2Languages.csv beside the program (src/Resources/I2Languages.csv, copied to the output folder):
// a header "Key,<language>,<language>,..." then one row per term ("Category/Key"), read once when first needed. As in I2, the
// chosen language is remembered in PlayerPrefs ("I2 Language"); setting CurrentLanguage re-localizes every enabled Localize.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		const string LanguagePref = "I2 Language";

		static List<string> languages;
		static Dictionary<string, string[]> terms;
		static List<string> termOrder;
		static string currentLanguage;

		internal static readonly List<Localize> enabledLocalizes = new List<Localize>();

		static LocalizationManager()
		{
			EngineHost.OnReset += () =>
			{
				currentLanguage = null; // PlayerPrefs were reloaded: read the remembered language again
				enabledLocalizes.Clear();
			};
		}

		public static string CurrentLanguage
		{
			get
			{
				Load();
				if (currentLanguage == null)
				{
					string remembered = PlayerPrefs.GetString(LanguagePref, "");
					currentLanguage = languages.Contains(remembered) ? remembered : (languages.Count > 0 ? languages[0] : "");
				}
				return currentLanguage;
			}
			set
			{
				string language = SupportedLanguage(value, true);
				if (language == null || language == CurrentLanguage) return;
				currentLanguage = language;
				PlayerPrefs.SetString(LanguagePref, language);
				LocalizeAll();
			}
		}

		// The term's text in the current language, or an empty string when there is no such term.
		public static string GetTermTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0)
		{
			Load();
			string[] row;
			if (Term == null || !terms.TryGetValue(Term, out row)) return string.Empty;
			int index = languages.IndexOf(CurrentLanguage);
			return index >= 0 && index < row.Length ? row[index] : string.Empty;
		}

		public static List<string> GetTermsList()
		{
			Load();
			return new List<string>(termOrder);
		}

		internal static bool HasTerm(string term)
		{
			Load();
			return term != null && terms.ContainsKey(term);
		}

		public static bool HasLanguage(string Language, bool AllowDiscartingRegion = true, bool Initialize = true)
		{
			Load();
			return SupportedLanguage(Language, AllowDiscartingRegion) != null;
		}

		public static void LocalizeAll()
		{
			foreach (Localize localize in enabledLocalizes.ToArray())
				if (localize != null) localize.OnLocalize();
		}

		// The language as the data names it: the same name, or (allowing regions) the same name without its "(region)".
		static string SupportedLanguage(string language, bool allowDiscardingRegion)
		{
			Load();
			if (string.IsNullOrEmpty(language)) return null;
			if (languages.Contains(language)) return language;
			if (!allowDiscardingRegion) return null;
			string bare = WithoutRegion(language);
			foreach (string l in languages)
				if (WithoutRegion(l) == bare) return l;
			return null;
		}

		static string WithoutRegion(string language)
		{
			int paren = language.IndexOf('(');
			return (paren < 0 ? language : language.Substring(0, paren)).Trim();
		}

		static void Load()
		{
			if (terms != null) return;
			languages = new List<string>();
			terms = new Dictionary<string, string[]>();
			termOrder = new List<string>();
			string path = Path.Combine(AppContext.BaseDirectory, "I2Languages.csv");
			if (!File.Exists(path))
			{
				Debug.LogWarning("I2 Localization: no " + path);
				return;
			}
			bool header = true;
			foreach (string line in File.ReadAllLines(path))
			{
				if (line.Trim().Length == 0) continue;
				List<string> cells = SplitCsv(line);
				if (header)
				{
					header = false;
					for (int i = 1; i < cells.Count; i++) languages.Add(cells[i].Trim());
					continue;
				}
				string key = cells[0].Trim();
				string[] row = new string[languages.Count];
				for (int i = 0; i < row.Length; i++) row[i] = i + 1 < cells.Count ? cells[i + 1] : "";
				if (!terms.ContainsKey(key)) termOrder.Add(key);
				terms[key] = row;
			}
		}

		// One CSV line: cells split at commas; a cell in double quotes may hold commas and "" for a quote.
		static List<string> SplitCsv(string line)
		{
			List<string> cells = new List<string>();
			StringBuilder cell = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < line.Length; i++)
			{
				char c = line[i];
				if (quoted)
				{
					if (c == '"' && i + 1 < line.Length && line[i + 1] == '"') { cell.Append('"'); i++; }
					else if (c == '"') quoted = false;
					else cell.Append(c);
				}
				else if (c == '"') quoted = true;
				else if (c == ',') { cells.Add(cell.ToString()); cell.Length = 0; }
				else cell.Append(c);
			}
			cells.Add(cell.ToString());
			return cells;
		}
	}

	// Writes its term's translation into the tk2dTextMesh (or TextMesh) on its object: when enabled, on SetTerm and on a
	// language change. A term the data lacks leaves the text as it is.
	public class Localize : MonoBehaviour
	{
		public string mTerm = "";

		public void SetTerm(string primary)
		{
			mTerm = primary;
			OnLocalize();
		}

		void OnEnable()
		{
			LocalizationManager.enabledLocalizes.Add(this);
			OnLocalize();
		}

		void OnDisable()
		{
			LocalizationManager.enabledLocalizes.Remove(this);
		}

		internal void OnLocalize()
		{
			if (!LocalizationManager.HasTerm(mTerm)) return;
			string translation = LocalizationManager.GetTermTranslation(mTerm);
			tk2dTextMesh tk2dText = GetComponent<tk2dTextMesh>();
			if (tk2dText != null)
			{
				tk2dText.text = translation;
				return;
			}
			TextMesh textMesh = GetComponent<TextMesh>();
			if (textMesh != null) textMesh.text = translation;
		}
	}
}
