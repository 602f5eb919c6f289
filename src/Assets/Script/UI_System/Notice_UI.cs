/*
 * Fills the notice screen's icon slots with other games from the given list. The coroutine picks
 * up to two different entries and downloads each icon with WWW, waiting a frame at a time. On
 * success it shows the icon and on click passes that entry's URL to
 * StateMoveButton.GameIconButton. An empty list or a failed download leaves the slot transparent.
 */
using static Company_AnotherGames;
using static Company_AnotherGames.type.function;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// お知らせ画面UI
/// </summary>
public class Notice_UI : MonoBehaviour
{
    public List<RawImage> AppliIconImage = new List<RawImage>();

    private void Start()
    {

    }

    private void Update()
    {

    }

    public IEnumerator CompanyAnotherGamesLoad(List<GameList> data)
    {
        // Slot indices: -1 for an empty list, 0 for both slots with one entry so it appears twice,
        // and two different random indices otherwise.
        int[] Index = new int[2];//初期位置

        switch (data.Count)
        {
            case 0:
                Index[0] = -1;
                Index[1] = -1;
                break;

            case 1:
                Index[0] = 0;
                Index[1] = 0;
                break;

            case 2:
                Index[0] = 0;
                Index[1] = 1;
                break;

            default:
                Index[0] = UnityEngine.Random.Range(0, data.Count);
                // The offset runs from 1 to Count-1, so the second index never equals the first.
                // Example: Count 5, first index 3 and offset 4 give (3+4)%5 = 2.
                Index[1] = (Index[0] + UnityEngine.Random.Range(1, data.Count)) % data.Count;
                break;
        }

        if (Index[0] == -1)
        {
            for (int i = 0; i < AppliIconImage.Count; i++)
            {
                AppliIconImage[i].color = new Color(1, 1, 1, 0);
            }
        }
        else
        {
            for (int i = 0; i < AppliIconImage.Count; i++)
            {
                // Slot i uses Index[i]; slots are filled in order, one download at a time.
                WWW www = new WWW(data[Index[i]].icon);

                while (!www.isDone)
                {
                    yield return null;
                }

                // A failed download makes the slot transparent and adds no click listener.
                if (!string.IsNullOrEmpty(www.error))
                {
                    AppliIconImage[i].color = new Color(1, 1, 1, 0);
                    www.Dispose();
                    continue;
                }

                AppliIconImage[i].texture = www.texture;
                www.Dispose();
                AppliIconImage[i].color = Color.white;

                // Copied into a local in each iteration so each listener keeps its own URL.
                string URL = data[Index[i]].google;

                AppliIconImage[i].GetComponent<ButtonSystem>().Event.AddListener(() => GetComponent<StateMoveButton>().GameIconButton(URL));
            }
        }
    }
}
