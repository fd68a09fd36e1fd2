/*
 * Opens and closes an animated options menu. ShowHide toggles isShowing and sets the animator
 * integer NeonMenuInt to 1 or 0. It locks or unlocks the options button and calls DisableTouch on
 * the Prebacaj and rotateOk components of the "ok" object, and, for non-revolver weapons, on any
 * Reload and Repertir found in Start. It also hides or shows the gms objects. AnimSetInt drives
 * the same animator parameter separately.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class CustomizePopUp : MonoBehaviour
{
    private bool isShowing;
    private Animator animator;
    private Button bOptions;
    private Repertir repertir;
    private Prebacaj prebacaj;
    private Reload reload;
    private rotateOk roatateok;
    public GameObject[] gms;

    public virtual void Start()
    {
        bOptions = GameObject.FindGameObjectWithTag("button options").GetComponent<Button>();
        animator = GetComponent<Animator>();
        prebacaj = GameObject.FindGameObjectWithTag("ok").GetComponent<Prebacaj>();
        // Reload and Repertir are looked up only for non-revolver weapons, and each stays null if
        // no object carries its tag. ShowHide checks the same flag and null before using them.
        if (!prebacaj.revolver.isRevolver)
        {
            if (GameObject.FindGameObjectWithTag("magazin") != null)
            {
                reload = GameObject.FindGameObjectWithTag("magazin").GetComponent<Reload>();
            }
            if (GameObject.FindGameObjectWithTag("rep") != null)
            {
                repertir = GameObject.FindGameObjectWithTag("rep").GetComponent<Repertir>();
            }
        }
        roatateok = GameObject.FindGameObjectWithTag("ok").GetComponent<rotateOk>();
    }

    public virtual void ShowHide()
    {
        if (!isShowing)
        {
            isShowing = true;
            animator.SetInteger("NeonMenuInt", 1);
            bOptions.interactable = false;
            prebacaj.DisableTouch(true);
            if (!prebacaj.revolver.isRevolver)
            {
                if (reload != null)
                {
                    reload.DisableTouch(true);
                }
                if (repertir != null)
                {
                    repertir.DisableTouch(true);
                }
            }
            roatateok.DisableTouch(true);
            for (int x = 0; x < gms.Length; x++)
            {
                gms[x].SetActive(false);
            }
        }
        else
        {
            animator.SetInteger("NeonMenuInt", 0);
            isShowing = false;
            bOptions.interactable = true;
            prebacaj.DisableTouch(false);
            if (!prebacaj.revolver.isRevolver)
            {
                if (reload != null)
                {
                    reload.DisableTouch(false);
                }
                if (repertir != null)
                {
                    repertir.DisableTouch(false);
                }
            }
            roatateok.DisableTouch(false);
            for (int y = 0; y < gms.Length; y++)
            {
                gms[y].SetActive(true);
            }
        }
    }

    public virtual void AnimSetInt(int broj)
    {
        // Works as a toggle per value: asking for the value already set resets it to 0, so
        // AnimSetInt(2) twice yields 2 then 0. It leaves isShowing and the touch locks unchanged.
        if (animator.GetInteger("NeonMenuInt") != broj)
        {
            animator.SetInteger("NeonMenuInt", broj);
        }
        else
        {
            animator.SetInteger("NeonMenuInt", 0);
        }
    }
}
