// Stand-in for the Unity scene "Game_Main": the title screen prefab.
using UnityEngine;
using UnityEngine.UI;

public static partial class GameMainScene
{
    /// <summary>
    /// Builds the title prefab: logo, title panel with tap-to-start, and one LanguageSelect button
    /// per language value.
    /// </summary>
    static GameObject TitleUI() => Prefab("Title_UI", root =>
    {
        var title = root.AddComponent<Title_UI>();
        var move = root.AddComponent<StateMoveButton>();
        title.GarrirelLogoObj = UI("GarrirelLogo", root.transform, false);
        title.TitleObj = UI("TitleObj", root.transform, false);
        Button("TapToStart", title.TitleObj.transform, move, nameof(StateMoveButton.MainStateMove));
        title.TitleLogo = Child<Image>("TitleLogo", title.TitleObj.transform).gameObject.AddComponent<LocalizeImage>();
        title.TitleLogo.localizeImages = Sprites("TitleLogo", 8);
        title.TapText = Label("TapText", title.TitleObj.transform);
        title.LanguageSelectObj = UI("LanguageSelect", root.transform, false);
        foreach (LocalizeLoad.eLanguage language in System.Enum.GetValues(typeof(LocalizeLoad.eLanguage)))
            Button(language.ToString(), title.LanguageSelectObj.transform, title, nameof(Title_UI.LanguageSelect), (int)language);
    });
}
