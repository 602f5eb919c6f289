/*
 * Starts loading the Game_Main scene asynchronously as soon as this object starts.
 */
using StringOperationUtil;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneLoad : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
        StartCoroutine(Load());
    }

    // Update is called once per frame
    void Update () {

    }

    IEnumerator Load()
    {
        AsyncOperation scene = SceneManager.LoadSceneAsync("Game_Main");

        // Checks once per frame until loading finishes; in the default single mode, the new scene
        // replaces this one.
        while (!scene.isDone)
        {
            yield return null;
        }
    }
}
