using UnityEngine;
public class ComManager
{
	public ComManager (){ }
	public static SystemLanguage GetSystemLanguage ()
	{
		SystemLanguage	lang = UnityEngine.Application.systemLanguage;
		return lang;
	}
}
