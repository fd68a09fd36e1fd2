/*
 * Turns taps on the fire selector lever, seen through Camera.main, into fire mode changes. Each
 * tap advances the private mode counter, then rotates the lever to the matching angle over 0.5 s
 * and updates the static Prebacaj.modeOfFire, the static Repertir.horizontalLimit and the status
 * image sprite. Start must run before SetMode, because it finds the sound, the status image and
 * the repeater, and captures the default spread limit that both the full and the halved limits
 * come from.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cycles the fire selector through 2 or 3 positions, rotating the lever and setting the shared
/// fire mode and spread limit.
/// </summary>
[Serializable]
public class FireRate : MonoBehaviour
{
    public float numberOfPos;
    public float rotateValue;
    private float halfFromRotate;
    [NonSerialized]
    private static float mhorizontalLimit;
    private Repertir repertir;
    private Prebacaj prebacaj;
    private int mode;
    private AudioSource sound;
    private Quaternion rotateTo;
    private Quaternion rotateFrom;
    [NonSerialized]
    public static bool isOptions;
    public float pos1;
    public float pos2;
    public float pos3;
    /// <summary>
    /// Index 0 is shown for mode 1, index 1 for mode 2 or setMode, and index 2 for mode 3. A 2
    /// position lever uses two entries and a 3 position lever uses three.
    /// </summary>
    public Sprite[] sprite;
    private GameObject statusno;
    /// <summary>
    /// This is the modeOfFire value set when a 2 position lever returns to pos1.
    /// </summary>
    public int setMode;

    public virtual void Start()
    {
        isOptions = false;
        // halfFromRotate is set but not read in this class.
        halfFromRotate = rotateValue / 2;
        // Starting mode equals the count, so the first tap on a 2 position lever goes to mode 1.
        mode = (int)numberOfPos;
        statusno = GameObject.Find("Canvas/status/rate status");
        sound = GameObject.Find("sounds/rate of fire").GetComponent<AudioSource>();
        repertir = GameObject.FindGameObjectWithTag("rep").GetComponent<Repertir>();
        prebacaj = GameObject.FindGameObjectWithTag("ok").GetComponent<Prebacaj>();
        mhorizontalLimit = Repertir.horizontalLimitDefault;
    }

    public virtual void Update()
    {
        if (!isOptions)
        {
            for (int x = 0; x < Input.touches.Length; x++)
            {
                Touch touch = Input.touches[x];
                Ray ray = Camera.main.ScreenPointToRay(touch.position);
                RaycastHit hit = new RaycastHit();
                // Only hits on this object's own collider within 1000 units count. Each touch in
                // the Began phase calls SetMode, so two fingers landing in the same frame advance
                // the mode twice.
                if (Physics.Raycast(ray, out hit, 1000) && hit.collider.gameObject == gameObject)
                {
                    switch (touch.phase)
                    {
                        case TouchPhase.Began:
                            SetMode();
                            break;
                    }
                }
            }
        }
    }

    public virtual void SetMode()
    {
        sound.Play();
        // numberOfPos of 2 toggles single and setMode; 3 cycles 3, 2, 1, back to 3; any other
        // count only plays the sound.
        if (numberOfPos == 2)
        {
            // Trace with 2 positions: mode starts at 2, so the first tap sets mode 1, pos2 and the
            // half limit. The next tap finds mode 1, which is not 2, and sets pos1, mode 2, the
            // full limit and setMode.
            if (mode == numberOfPos)
            {
                mode = 1;
                Prebacaj.modeOfFire = 1;
                // Mode 1 halves the horizontal limit; a default of 4 gives 2.
                Repertir.horizontalLimit = mhorizontalLimit / 2f;
                // The turn starts from the lever's current rotation, so a tap made mid-turn
                // continues from wherever the lever is.
                rotateFrom = transform.rotation;
                rotateTo = Quaternion.Euler(new Vector3(0, 0, pos2));
                StartCoroutine(RotateObject(transform, rotateFrom, rotateTo, 0.5f));
                statusno.GetComponent<Image>().sprite = sprite[0];
            }
            else
            {
                rotateFrom = transform.rotation;
                rotateTo = Quaternion.Euler(new Vector3(0, 0, pos1));
                StartCoroutine(RotateObject(transform, rotateFrom, rotateTo, 0.5f));
                mode = (int)numberOfPos;
                Repertir.horizontalLimit = mhorizontalLimit;
                Prebacaj.modeOfFire = setMode;
                statusno.GetComponent<Image>().sprite = sprite[1];
            }
        }
        else
        {
            if (numberOfPos == 3)
            {
                // Trace with 3 positions from the starting mode 3: the first tap goes to pos2 and
                // mode 2. The second goes to pos3, mode 1 and the half limit. The third goes to
                // pos1 and mode 3.
                switch (mode)
                {
                    case 1:
                        rotateFrom = transform.rotation;
                        rotateTo = Quaternion.Euler(new Vector3(0, 0, pos1));
                        StartCoroutine(RotateObject(transform, rotateFrom, rotateTo, 0.5f));
                        mode = 3;
                        Repertir.horizontalLimit = mhorizontalLimit;
                        Prebacaj.modeOfFire = 3;
                        Debug.Log("full auto");
                        statusno.GetComponent<Image>().sprite = sprite[2];
                        break;
                    case 2:
                        rotateFrom = transform.rotation;
                        rotateTo = Quaternion.Euler(new Vector3(0, 0, pos3));
                        StartCoroutine(RotateObject(transform, rotateFrom, rotateTo, 0.5f));
                        mode = 1;
                        Repertir.horizontalLimit = mhorizontalLimit / 2f;
                        Prebacaj.modeOfFire = 1;
                        statusno.GetComponent<Image>().sprite = sprite[0];
                        break;
                    case 3:
                        Repertir.horizontalLimit = mhorizontalLimit;
                        // The Euler and current rotations are swapped, but the call passes them
                        // back in order, so it still rotates from current to pos2.
                        rotateFrom = Quaternion.Euler(new Vector3(0, 0, pos2));
                        rotateTo = transform.rotation;
                        StartCoroutine(RotateObject(transform, rotateTo, rotateFrom, 0.5f));
                        mode = 2;
                        Prebacaj.modeOfFire = 2;
                        statusno.GetComponent<Image>().sprite = sprite[1];
                        break;
                }
            }
        }
    }

    public virtual IEnumerator RotateObject(Transform thisTransform, Quaternion startPos, Quaternion endPos, float time)
    {
        float i = 0;
        // Rate 1 / time finishes in time seconds; 0.5 s gives a rate of 2.
        float rate = 1f / time;
        while (i < 1f)
        {
            i += Time.deltaTime * rate;
            // Quaternion.Lerp clamps i to 1, so the last frame lands exactly on endPos even when i
            // overshoots.
            thisTransform.transform.rotation = Quaternion.Lerp(startPos, endPos, i);
            yield return null;
        }
    }

    public virtual void DisableTouch(bool setBool)
    {
        // This writes the static flag, so locking or unlocking through any instance applies to
        // every lever.
        isOptions = setBool;
    }
}
