using System.Collections.Generic;
using UnityEngine;

public class TranslateManager : Singleton<TranslateManager>
{
	public Dictionary<string, string> dic_korean = new Dictionary<string, string>();
	public Dictionary<string, string> dic_english = new Dictionary<string, string>();
	public Dictionary<string, string> dic_japanese = new Dictionary<string, string>();
	public Dictionary<string, string> dic_french = new Dictionary<string, string>();
	public Dictionary<string, string> dic_russian = new Dictionary<string, string>();
	public Dictionary<string, string> dic_portuguese = new Dictionary<string, string>();
	public Dictionary<string, string> dic_german = new Dictionary<string, string>();
	public Dictionary<string, string> dic_spanish = new Dictionary<string, string>();
	public Dictionary<string, string> dic_thai = new Dictionary<string, string>();
	public Dictionary<string, string> dic_italian = new Dictionary<string, string>();
	public Dictionary<string, string> dic_indonesio = new Dictionary<string, string>();
	public Dictionary<string, string> dic_vietnamese = new Dictionary<string, string>();
	public Dictionary<string, string> dic_simpleChinese = new Dictionary<string, string>();
	public Dictionary<string, string> dic_traditionChinese = new Dictionary<string, string>();

	private Dictionary<string, string> m_dicCurrent;

	public void SetLanguageData(SystemLanguage language)
	{
		switch (language)
		{
			case SystemLanguage.Korean: m_dicCurrent = dic_korean; break;
			case SystemLanguage.Japanese: m_dicCurrent = dic_japanese; break;
			case SystemLanguage.French: m_dicCurrent = dic_french; break;
			case SystemLanguage.Russian: m_dicCurrent = dic_russian; break;
			case SystemLanguage.Portuguese: m_dicCurrent = dic_portuguese; break;
			case SystemLanguage.German: m_dicCurrent = dic_german; break;
			case SystemLanguage.Spanish: m_dicCurrent = dic_spanish; break;
			case SystemLanguage.Thai: m_dicCurrent = dic_thai; break;
			case SystemLanguage.Italian: m_dicCurrent = dic_italian; break;
			case SystemLanguage.Indonesian: m_dicCurrent = dic_indonesio; break;
			case SystemLanguage.Vietnamese: m_dicCurrent = dic_vietnamese; break;
			case SystemLanguage.ChineseSimplified: m_dicCurrent = dic_simpleChinese; break;
			case SystemLanguage.ChineseTraditional: m_dicCurrent = dic_traditionChinese; break;
			default: m_dicCurrent = dic_english; break;
		}
	}

	public string GetTranslateText(string key)
	{
		string text;

		if (m_dicCurrent != null && m_dicCurrent.TryGetValue(key, out text) && !string.IsNullOrEmpty(text))
		{
			return text;
		}

		return dic_english.TryGetValue(key, out text) ? text : key;
	}
}
