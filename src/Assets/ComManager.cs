/*
 * Reports the operating-system language through Unity's static Application API.
 */
using UnityEngine;
public class ComManager
{
	public ComManager (){ }
	/// <summary>
	/// Needs no instance, since the constructor sets no state.
	/// </summary>
	public static SystemLanguage GetSystemLanguage ()
	{
		return UnityEngine.Application.systemLanguage;
	}
}
