/*
 * Empty MonoBehaviour for the menu screen; Start and Update do nothing.
 */
using UnityEngine;

public class Menu_UI : MonoBehaviour
{
    private void Start()
    {

    }

    private void Update()
    {

    }
}
