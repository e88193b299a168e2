using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Lives across scenes. Holds the player's hints and one record per logo seen, and rewrites the
/// save file (Language.fileName under Application.persistentDataPath) after every change.
/// File: a "Hint: 10" line, then one block per logo, each starting with its "Logo_ID: LOGO_QUIZ_1_2"
/// line and followed by that logo's keyed lines. A logo id is quizType_level_logo.
/// </summary>
public class GameData : MonoBehaviour
{
	// One logo's saved progress
	private class LogoRecord
	{
		public string status		= Language.statusClosed;
		public string hint1Status	= Language.statusClosed;
		public string hint2Status	= Language.statusClosed;
		// Answer slots: "0" empty, else the 1-based suggestion order, "x" appended when revealed
		public string letters		= string.Empty;
		// Suggestion tiles: the letter, "0" appended when bombed
		public string suggestionLetters = string.Empty;
		public int dataVersion;
		public int star;
	}

	[Header("Data")]
	public int dataVersion;

	private int hint;
	// Logo ids in the order they were first seen, so the file keeps its order
	private List<string> logoIDs = new List<string>();
	private Dictionary<string, LogoRecord> logoRecords = new Dictionary<string, LogoRecord>();

	public static GameData instance = null;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		else if (instance != null)
		{
			Destroy(gameObject);
		}

		DontDestroyOnLoad(gameObject);
	}

	#region Save file

	private string FilePath()
	{
		return Path.Combine(Application.persistentDataPath, Language.fileName);
	}

	/// <summary>
	/// Reads the save file. With no file the player starts with Configure's default hints.
	/// </summary>
	public void LoadGameData()
	{
		hint = 0;
		logoIDs.Clear();
		logoRecords.Clear();

		string path = FilePath();
		if (!File.Exists(path))
		{
			hint = Configure.instance.defaultHintNumber;
			SaveGameData();
			return;
		}

		LogoRecord record = null;
		string value;
		foreach (string line in File.ReadAllLines(path))
		{
			if (ReadValue(line, Language.hint, out value))
			{
				int.TryParse(value, out hint);
			}
			else if (ReadValue(line, Language.logoID, out value))
			{
				// A new block begins
				record = new LogoRecord();
				if (!logoRecords.ContainsKey(value))
				{
					logoIDs.Add(value);
				}
				logoRecords[value] = record;
			}
			else if (record == null)
			{
				continue;
			}
			else if (ReadValue(line, Language.logoStatus, out value))
			{
				record.status = value;
			}
			else if (ReadValue(line, Language.logoHint1Status, out value))
			{
				record.hint1Status = value;
			}
			else if (ReadValue(line, Language.logoHint2Status, out value))
			{
				record.hint2Status = value;
			}
			else if (ReadValue(line, Language.logoLetters, out value))
			{
				record.letters = value;
			}
			else if (ReadValue(line, Language.logoSuggestionLetters, out value))
			{
				record.suggestionLetters = value;
			}
			else if (ReadValue(line, Language.logoDataVersion, out value))
			{
				int.TryParse(value, out record.dataVersion);
			}
			else if (ReadValue(line, Language.logoStar, out value))
			{
				int.TryParse(value, out record.star);
			}
		}
	}

	// "KEY: value" => value (trimmed, "\r" too)
	private bool ReadValue(string line, string key, out string value)
	{
		value = string.Empty;
		if (!line.StartsWith(key + ":"))
		{
			return false;
		}
		value = line.Substring(key.Length + 1).Trim();
		return true;
	}

	private void SaveGameData()
	{
		List<string> lines = new List<string>();
		lines.Add(Language.hint + ": " + hint.ToString());

		foreach (string id in logoIDs)
		{
			LogoRecord record = logoRecords[id];
			lines.Add(string.Empty);
			lines.Add(Language.logoID + ": " + id);
			lines.Add(Language.logoStatus + ": " + record.status);
			lines.Add(Language.logoHint1Status + ": " + record.hint1Status);
			lines.Add(Language.logoHint2Status + ": " + record.hint2Status);
			lines.Add(Language.logoLetters + ": " + record.letters);
			lines.Add(Language.logoSuggestionLetters + ": " + record.suggestionLetters);
			lines.Add(Language.logoDataVersion + ": " + record.dataVersion.ToString());
			lines.Add(Language.logoStar + ": " + record.star.ToString());
		}

		File.WriteAllLines(FilePath(), lines);
	}

	#endregion

	#region Hint

	public int GetHint()
	{
		return hint;
	}

	public void SetHint(int number)
	{
		hint = number;
		SaveGameData();
	}

	#endregion

	#region Logo ID

	public string GetCurrentLogoID()
	{
		return GetLogoIDByLogo(LevelLoader.instance.logo);
	}

	/// <summary>
	/// That logo of LevelLoader's quiz type and level; 0 is LevelLoader's logo.
	/// </summary>
	public string GetLogoIDByLogo(int logo)
	{
		if (logo == 0)
		{
			logo = LevelLoader.instance.logo;
		}
		return LogoID(LevelLoader.instance.quizType, LevelLoader.instance.level, logo);
	}

	private string LogoID(QUIZ_TYPE quizType, int level, int logo)
	{
		return quizType.ToString() + "_" + level.ToString() + "_" + logo.ToString();
	}

	// null => current logo
	private LogoRecord GetRecord(string id)
	{
		if (id == null)
		{
			id = GetCurrentLogoID();
		}
		LogoRecord record;
		logoRecords.TryGetValue(id, out record);
		return record;
	}

	// The record to change, a blank one when the logo has none yet
	private LogoRecord GetOrAddRecord(string id)
	{
		if (id == null)
		{
			id = GetCurrentLogoID();
		}
		LogoRecord record = GetRecord(id);
		if (record == null)
		{
			record = new LogoRecord();
			logoIDs.Add(id);
			logoRecords[id] = record;
		}
		return record;
	}

	#endregion

	#region Logo

	/// <summary>
	/// Makes the logo's record match the info LevelLoader has just loaded (logo 0 = LevelLoader's
	/// logo). No record, or another data version: a fresh closed record with empty answer slots
	/// and shuffled suggestion letters.
	/// </summary>
	public void CheckVersion(int logo)
	{
		string id = GetLogoIDByLogo(logo);
		LogoRecord record = GetRecord(id);
		if (record != null && record.dataVersion == LevelLoader.instance.version)
		{
			return;
		}

		// One empty slot per playable letter; those letters go to the suggestions
		List<string> letters = new List<string>();
		List<string> suggestions = new List<string>();
		foreach (string letter in LevelLoader.instance.logoTexts)
		{
			if (!string.IsNullOrEmpty(letter) && letter != "_space" && !SpecialCharacter(letter))
			{
				letters.Add("0");
				suggestions.Add(letter);
			}
		}

		// Fill the enabled suggestion slots with random letters
		int slots = 0;
		foreach (int enable in LevelLoader.instance.enableTexts)
		{
			if (enable != 0)
			{
				slots++;
			}
		}
		while (suggestions.Count < slots)
		{
			suggestions.Add(((char)('A' + Random.Range(0, 26))).ToString());
		}
		suggestions = Shuffle(suggestions);

		record = GetOrAddRecord(id);
		record.status = Language.statusClosed;
		record.hint1Status = Language.statusClosed;
		record.hint2Status = Language.statusClosed;
		record.letters = string.Join("|", letters.ToArray());
		record.suggestionLetters = string.Join("|", suggestions.ToArray());
		record.dataVersion = LevelLoader.instance.version;
		record.star = LevelLoader.instance.star;
		SaveGameData();
	}

	/// <summary>
	/// Whether the logo (0 = LevelLoader's logo) is solved; makes its record first.
	/// </summary>
	public bool LogoOpen(int logo)
	{
		CheckVersion(logo);
		return GetLogoStatus(GetLogoIDByLogo(logo)) == Language.statusOpen;
	}

	public string GetLogoStatus(string id)
	{
		LogoRecord record = GetRecord(id);
		return record != null ? record.status : Language.statusClosed;
	}

	public void SetLogoStatus(string id, string status)
	{
		GetOrAddRecord(id).status = status;
		SaveGameData();
	}

	/// <summary>
	/// Clue 1 or 2.
	/// </summary>
	public string GetLogoHintStatus(string id, int hintNumber)
	{
		LogoRecord record = GetRecord(id);
		if (record == null)
		{
			return Language.statusClosed;
		}
		return hintNumber == 2 ? record.hint2Status : record.hint1Status;
	}

	public void SetLogoHintStatus(string id, string status, int hintNumber)
	{
		LogoRecord record = GetOrAddRecord(id);
		if (hintNumber == 2)
		{
			record.hint2Status = status;
		}
		else
		{
			record.hint1Status = status;
		}
		SaveGameData();
	}

	/// <summary>
	/// A fresh list each call; callers change it and write it back joined with "|".
	/// </summary>
	public List<string> GetListLogoLetters(string id)
	{
		LogoRecord record = GetRecord(id);
		return SplitLetters(record != null ? record.letters : string.Empty);
	}

	public void SetLogoLetters(string id, string letters)
	{
		GetOrAddRecord(id).letters = letters;
		SaveGameData();
	}

	public List<string> GetListLogoSuggestionLetters(string id)
	{
		LogoRecord record = GetRecord(id);
		return SplitLetters(record != null ? record.suggestionLetters : string.Empty);
	}

	public void SetLogoSuggestionLetters(string id, string letters)
	{
		GetOrAddRecord(id).suggestionLetters = letters;
		SaveGameData();
	}

	private List<string> SplitLetters(string letters)
	{
		// An empty value is an empty list, as string.Join gives back
		if (string.IsNullOrEmpty(letters))
		{
			return new List<string>();
		}
		return new List<string>(letters.Split('|'));
	}

	public int GetLogoStar(string id)
	{
		LogoRecord record = GetRecord(id);
		return record != null ? record.star : 0;
	}

	#endregion

	#region Counts

	public int GetTotalOpenLogo()
	{
		int count = 0;
		foreach (string id in logoIDs)
		{
			if (logoRecords[id].status == Language.statusOpen)
			{
				count++;
			}
		}
		return count;
	}

	public int GetQuizTypeOpenLogo(QUIZ_TYPE quizType)
	{
		string prefix = quizType.ToString() + "_";
		int count = 0;
		foreach (string id in logoIDs)
		{
			if (id.StartsWith(prefix) && logoRecords[id].status == Language.statusOpen)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Solved logos among the level's logos 1..GetLevelLogoCount.
	/// </summary>
	public int GetLevelOpenLogo(QUIZ_TYPE quizType, int level)
	{
		int count = 0;
		int logoCount = Configure.instance.GetLevelLogoCount(quizType, level);
		for (int i = 1; i <= logoCount; i++)
		{
			LogoRecord record = GetRecord(LogoID(quizType, level, i));
			if (record != null && record.status == Language.statusOpen)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// The stars of the level's solved logos added up.
	/// </summary>
	public int GetLevelLogoPoint(QUIZ_TYPE quizType, int level)
	{
		int point = 0;
		int logoCount = Configure.instance.GetLevelLogoCount(quizType, level);
		for (int i = 1; i <= logoCount; i++)
		{
			LogoRecord record = GetRecord(LogoID(quizType, level, i));
			if (record != null && record.status == Language.statusOpen)
			{
				point += record.star;
			}
		}
		return point;
	}

	/// <summary>
	/// Open once enough logos of LevelLoader's quiz type are solved.
	/// </summary>
	public bool LevelOpen(int level)
	{
		return GetQuizTypeOpenLogo(LevelLoader.instance.quizType) >= Configure.instance.GetLevelRequireLogoCount(level);
	}

	#endregion

	#region Helpers

	/// <summary>
	/// Fixed tokens shown as they are, never spelled by the player ("_space" is handled apart).
	/// </summary>
	public bool SpecialCharacter(string letter)
	{
		switch (letter)
		{
			case "_enter":
			case "_dash":
			case "_and":
			case "_quote":
			case "_exclamation":
			case "_plus":
			case "_slash":
				return true;
			default:
				return false;
		}
	}

	/// <summary>
	/// A shuffled copy; the list passed in is left as it was.
	/// </summary>
	public List<string> Shuffle(List<string> list)
	{
		List<string> shuffled = new List<string>(list);
		for (int i = shuffled.Count - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			string temp = shuffled[i];
			shuffled[i] = shuffled[j];
			shuffled[j] = temp;
		}
		return shuffled;
	}

	#endregion
}
