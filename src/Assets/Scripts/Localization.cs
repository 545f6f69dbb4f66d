using UnityEngine;
using SimpleJSON;

// The texts of one language: Resources "TextResources/<Constants.LANG_NAME>", a JSON object of eLocStrings names.
public class Localization
{
	private static Localization instance = null;
	public static Localization Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new Localization();
				instance.loadLangFile(User.Instance.SupportedLang);
			}
			return instance;
		}
	}

	private JSONNode texts = null;

	public void loadLangFile(Constants.eSupportedLangs l)
	{
		TextAsset ta = Resources.Load("TextResources/" + Constants.LANG_NAME[(int)l - 1]) as TextAsset;
		texts = (ta != null) ? JSON.Parse(ta.text) : null;
	}

	// the text of id; the id's name when the language has none
	public string getText(Constants.eLocStrings id)
	{
		string key = id.ToString();
		return (texts != null && texts.HasKey(key)) ? texts[key].Value : key;
	}
}
