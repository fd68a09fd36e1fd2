/*
 * Toggles a set of UI buttons between interactable and not. Start enables them when the
 * PlayerPrefs integer under imepuske equals PrefsBroj, and @bool holds which state the next
 * SetButtonsInteractable call applies: true enables, false disables.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class ButtonInteractable : MonoBehaviour
{
    public bool @bool = true;
    public Button[] buttons;
    public string imepuske;
    public int PrefsBroj;

    public virtual void Start()
    {
        // GetInt returns 0 for a missing key, so a PrefsBroj of 0 enables the buttons when nothing
        // is saved.
        if (PlayerPrefs.GetInt(imepuske) == PrefsBroj)
        {
            for (int x = 0; x < buttons.Length; x++)
            {
                buttons[x].interactable = true;
            }
            @bool = false;
        }
        else
        {
            @bool = true;
        }
    }

    public virtual void SetButtonsInteractable()
    {
        if (@bool == true)
        {
            for (int x = 0; x < buttons.Length; x++)
            {
                buttons[x].interactable = true;
            }
            @bool = false;
        }
        else
        {
            for (int y = 0; y < buttons.Length; y++)
            {
                buttons[y].interactable = false;
            }
            @bool = true;
        }
    }
}
