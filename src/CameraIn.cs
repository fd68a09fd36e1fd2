/*
 * Zooms the main orthographic camera in or out when this object is touched or mZoom is called.
 * Touches are cast through the camera found as "camera options", not the main camera. Each zoom
 * flips isZoomed and lerps orthographic size and position between the values captured in Start and
 * the inspector targets. It then writes "-" or "+" to a status text, and DisableClick blocks new
 * zooms for half a second meanwhile.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class CameraIn : MonoBehaviour
{
    private Camera CamButtons;
    private bool isZoomed;
    private Camera mCamera;
    private float normalSize;
    public float zoomedSize;
    public float duration;
    private Vector3 startPos;
    public Vector3 endPos;
    private Text text;
    private bool disableM;

    public virtual void Start()
    {
        startPos = Camera.main.transform.position;
        CamButtons = GameObject.Find("camera options").GetComponent<Camera>();
        mCamera = Camera.main;
        normalSize = mCamera.orthographicSize;
        text = GameObject.Find("Canvas/status/zoom").GetComponent<Text>();
        disableM = false;
    }

    public virtual void Update()
    {
        for (int x = 0; x < Input.touches.Length; x++)
        {
            Touch touch = Input.touches[x];
            Ray ray = CamButtons.ScreenPointToRay(touch.position);
            RaycastHit hit = new RaycastHit();
            // Only touches whose ray from the options camera hits this object's collider within
            // 1000 units start a zoom, and only in their first frame.
            if (Physics.Raycast(ray, out hit, 1000) && hit.collider.gameObject == gameObject)
            {
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        if (!disableM)
                        {
                            StartCoroutine(zoom());
                        }
                        break;
                }
            }
        }
    }

    public virtual void mZoom()
    {
        StartCoroutine(zoom());
    }

    private IEnumerator DisableClick()
    {
        disableM = true;
        yield return new WaitForSeconds(0.5f);
        disableM = false;
    }

    public virtual IEnumerator zoom()
    {
        if (!disableM)
        {
            if (!isZoomed)
            {
                isZoomed = true;
                float i = 0;
                // rate = 3 / duration makes the lerp finish in duration/3 seconds: a duration of
                // 1.5 gives rate 2, so i reaches 1 after about 0.5 s.
                float rate = 3 / duration;
                // The half-second lock does not depend on the lerp time computed above.
                StartCoroutine(DisableClick());
                while (i < 1.0f)
                {
                    i += Time.deltaTime * rate;
                    // Mathf.Lerp clamps i, so the last step, where i may pass 1, lands exactly on
                    // zoomedSize.
                    mCamera.orthographicSize = Mathf.Lerp(normalSize, zoomedSize, i);
                    mCamera.transform.position = Vector3.Lerp(startPos, endPos, i);
                    yield return null;
                }
                text.text = "-";
            }
            else
            {
                isZoomed = false;
                float i = 0;
                float rate = 3 / duration;
                StartCoroutine(DisableClick());
                while (i < 1.0f)
                {
                    i += Time.deltaTime * rate;
                    mCamera.orthographicSize = Mathf.Lerp(zoomedSize, normalSize, i);
                    mCamera.transform.position = Vector3.Lerp(endPos, startPos, i);
                    yield return null;
                }
                text.text = "+";
            }
        }
    }
}
