/*
 * Holds the current quiz type, level and logo number, and loads that logo's data from a text
 * resource into public fields. Other scripts read these fields, for example ButtonPopup, which
 * shows hintClue1 and hintClue2. LoadLogoInfo builds a Resources path from quizType, level and
 * logo. LoadLogoFromFile then clears the old values and parses lines of the form "KEY: value". The
 * object is a singleton kept across scenes, so fields such as keepLogoStatus carry state from one
 * scene to the next.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelLoader : MonoBehaviour 
{
	[Header("Level Info")]
	public QUIZ_TYPE quizType;
	public int level;
	public int logo;
	
	// Logo Info
	[Header("Logo Info")]
	public string hintClue1;
	public string hintClue2;
	public string url;
	public string logoImage;
	public List<string> logoTexts = new List<string>();
	public List<int> enableTexts = new List<int>();
	public int star;
	public int version;
	
	// Level Status
	[Header("Level Status")]
	public bool keepLogoStatus;
	public bool multiplayerMode;
		
	private string strQuizType = "QUIZ TYPE: ";
	private string strLevel = "LEVEL: ";
	private string strLogo = "LOGO: ";
	private string strHintClue1 = "HINT CLUE 1: ";
	private string strHintClue2 = "HINT CLUE 2: ";
	private string strURL = "URL: ";
	private string strLogoImage = "LOGO IMAGE: ";
	private string strLogoText = "LOGO TEXT: ";
	private string strEnableText = "ENABLE TEXT: ";
	private string strStar = "STAR: ";
	private string strVersion = "VERSION: ";
	
	public static LevelLoader instance = null;
	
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
		
	/// <summary>
	/// A myLogo of 0 means the logo field is used. If the resource is missing, only a log line is
	/// written and the fields keep the previous logo's values, because ResetVariables runs only
	/// after a successful load.
	/// </summary>
	public void LoadLogoInfo(int myLogo = 0)
	{
		TextAsset t = Resources.Load(GetLogoInfoPath(myLogo), typeof(TextAsset)) as TextAsset;
		
		if(t != null)
		{
			LoadLogoFromFile(t.text);
		}
		else
		{
			Debug.Log("Cannot load logo text file: " + myLogo + ".txt");
		}
	}
	
	/// <summary>
	/// With LOGO_QUIZ, level 2 and logo 5 the result is Levels/Logos/Level2/5; QUIZ_TYPE.NONE,
	/// level 0 or logo 0 gives an empty string.
	/// </summary>
	private string GetLogoInfoPath(int myLogo = 0)
	{
		string path = "Levels/";

		switch(quizType)
		{
			case QUIZ_TYPE.LOGO_QUIZ:
				path += "Logos";
				break;
			case QUIZ_TYPE.SLOGAN_QUIZ:
				path += "Slogans";
				break;
			case QUIZ_TYPE.MINIMALIST_QUIZ:
				path += "Minimalist";
				break;
			case QUIZ_TYPE.EXPERT_QUIZ:
				path += "Expert";
				break;
			case QUIZ_TYPE.NONE:
				path = string.Empty;
				break;
		} // switch
		
		if(myLogo == 0) myLogo = logo;
		
		if(path != string.Empty && level != 0 && myLogo != 0)
		{
			return (path + "/Level" + level.ToString() + "/" + myLogo.ToString());
		}
		else
		{
			return (string.Empty);
		}
	}
	
	private void LoadLogoFromFile(string content)
	{
		// Lines are split on \n only, so a trailing \r stays on each line; the Trim on each value
		// removes it. Blank lines are dropped.
		string[] lines = content.Split(new string[] {"\n"}, System.StringSplitOptions.RemoveEmptyEntries);
		ResetVariables();
		
		foreach(string line in lines)
		{
			// The quiz type, level and logo lines are skipped; those fields keep the values that
			// were used to find this file.
			if(line.StartsWith(strQuizType)) 
			{
				continue;
			}
			else if(line.StartsWith(strLevel)) 
			{
				continue;
			}
			else if(line.StartsWith(strLogo)) 
			{
				continue;
			}
			else if(line.StartsWith(strHintClue1)) 
			{
				// Replace removes every occurrence of the key text, not only the leading one; Trim
				// then strips spaces and any \r.
				hintClue1 = line.Replace(strHintClue1, string.Empty).Trim();
			}
			else if(line.StartsWith(strHintClue2)) 
			{
				hintClue2 = line.Replace(strHintClue2, string.Empty).Trim();
			}
			else if(line.StartsWith(strURL)) 
			{
				url = line.Replace(strURL, string.Empty).Trim();
			}
			else if(line.StartsWith(strLogoImage)) 
			{
				logoImage = line.Replace(strLogoImage, string.Empty).Trim();
			}
			else if(line.StartsWith(strLogoText)) 
			{
				// Splitting with None keeps empty pieces, so each position lines up with ENABLE
				// TEXT; "A| |C" gives A, empty, C.
				string[] texts = line.Replace(strLogoText, string.Empty).Trim().Split(new string[]{"|"}, System.StringSplitOptions.None);
				
				for(int i = 0; i < texts.Length; i ++)
				{
					if(texts[i] == " " || texts[i] == string.Empty)
					{
						logoTexts.Add(string.Empty);
					}
					else
					{
						string text = texts[i];
						logoTexts.Add(text);
					}
				}
			}
			else if(line.StartsWith(strEnableText))
			{
				string[] ts = line.Replace(strEnableText, string.Empty).Trim().Split(new string[]{"|"}, System.StringSplitOptions.None);

				for(int i = 0; i < ts.Length; i ++)
				{
					// Only an exact "0" maps to 0; any other piece, including an empty one, maps
					// to 1.
					if(ts[i] == "0")
						enableTexts.Add(0);
					else
						enableTexts.Add(1);
				}
			}
			else if(line.StartsWith(strStar)) 
			{
				// int.Parse throws a FormatException if the value is not a whole number, which
				// ends the rest of the parse.
				star = int.Parse(line.Replace(strStar, string.Empty).Trim());
			}
			else if(line.StartsWith(strVersion)) 
			{
				version = int.Parse(line.Replace(strVersion, string.Empty).Trim());
			}
		} // foreach
	}
	
	/// <summary>
	/// LOGO_QUIZ with level 3 gives Quizzes/Logos/Level3; level 0 gives an empty string; a negative
	/// level returns the folder without a level part.
	/// </summary>
	public string GetLogoTexturePath()
	{
		string path = "Quizzes/";
		
		switch(quizType)
		{
			case QUIZ_TYPE.LOGO_QUIZ:
				path += "Logos";
				break;
			case QUIZ_TYPE.SLOGAN_QUIZ:
				path += "Slogans";
				break;
			case QUIZ_TYPE.MINIMALIST_QUIZ:
				path += "Minimalist";
				break;
			case QUIZ_TYPE.EXPERT_QUIZ:
				path += "Expert";
				break;
			case QUIZ_TYPE.NONE:
				path = string.Empty;
				break;
		} // switch
		
		if(path != string.Empty && level > 0)
		{
			return (path + "/Level" + level.ToString());
		}
		else if(level == 0)
		{
			return (string.Empty);
		}
		else
		{
			return (path);
		}
	}
	
	/// <summary>
	/// Runs before each parse so that keys missing from a file end up empty or zero instead of
	/// keeping the previous logo's data.
	/// </summary>
	private void ResetVariables()
	{
		hintClue1 = string.Empty;
		hintClue2 = string.Empty;
		url = string.Empty;
		logoImage = string.Empty;
		logoTexts.Clear();
		enableTexts.Clear();
		star = 0;
		version = 0;
	}
}
