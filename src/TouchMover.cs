/*
 * Slides item1, or this object when none is assigned, between startPos1 and endPos1 each time it
 * is touched. Touches are ignored while Prebacaj.isOptions is set or a 0.6 s click lock is active.
 * isOn1 records which end the next move starts from. The optional dugme object is hidden when a
 * move starts and shown again when MoveObject finishes.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class TouchMover : MonoBehaviour
{
    public GameObject dugme;
    public GameObject item1;
    public Vector3 startPos1;
    public Vector3 endPos1;
    public bool isOn1;
    private bool disableM;

    public virtual void Start()
    {
        if (item1 == null)
        {
            item1 = gameObject;
        }
    }

    public virtual void Update()
    {
        for (int x = 0; x < Input.touches.Length; x++)
        {
            Touch touch = Input.touches[x];
            Ray ray = Camera.main.ScreenPointToRay(touch.position);
            RaycastHit hit = new RaycastHit();
            // The ray comes from the main camera and must hit item1's own collider within 1000
            // units.
            if (Physics.Raycast(ray, out hit, 1000) && hit.collider.gameObject == item1.gameObject)
            {
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        if (!Prebacaj.isOptions)
                        {
                            if (!disableM)
                            {
                                ObjectOne();
                            }
                        }
                        break;
                }
            }
        }
    }

    public virtual void ObjectOne()
    {
        if (!isOn1)
        {
            isOn1 = true;
            if (dugme != null)
            {
                dugme.SetActive(false);
            }
            StartCoroutine(MoveObject(item1.transform, startPos1, endPos1, 0.5f));
            // The 0.6 s lock outlasts the 0.5 s slide, so a new toggle cannot start before this
            // move ends.
            StartCoroutine(DisableClick());
        }
        else
        {
            isOn1 = false;
            if (dugme != null)
            {
                dugme.SetActive(false);
            }
            StartCoroutine(MoveObject(item1.transform, endPos1, startPos1, 0.5f));
            StartCoroutine(DisableClick());
        }
    }

    public virtual IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time)
    {
        float i = 0;
        float rate = 1f / time;
        while (i < 1f)
        {
            i += Time.deltaTime * rate;
            // For a 0.5 s move, i grows by deltaTime times 2 each frame, and Vector3.Lerp clamps
            // the final overshoot so the object ends exactly on endPos.
            thisTransform.localPosition = Vector3.Lerp(startPos, endPos, i);
            yield return null;
        }
        if (dugme != null)
        {
            dugme.SetActive(true);
        }
    }

    private IEnumerator DisableClick()
    {
        disableM = true;
        yield return new WaitForSeconds(0.6f);
        disableM = false;
    }
}
