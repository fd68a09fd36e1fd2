/*
 * Drives a grenade launcher by touch. Tapping rep slides it open or closed. Tapping the ammunition
 * collider while open spawns a shell clone and marks the launcher loaded. Tapping the launcher or
 * okidac while loaded and closed plays the firing animations, destroys the shell, plays explosions
 * and slides the launcher ammo object up. Touch handling is skipped while Prebacaj.isOptions is
 * set, and animation speeds and waits are scaled by prebacaj.sliderValue().
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Launcher : MonoBehaviour
{
    private bool isFired;
    private bool isLoaded;
    private bool isEmpty;
    private bool isInView;
    public GameObject okidac;
    public GameObject AmmunitionColider;
    private Prebacaj prebacaj;
    private bool delay = true;
    public Transform point;
    public Transform shellPrefab;
    private GameObject launcher_ammo;
    private GameObject launcher;
    private Vector3 StartPos;
    public Vector3 EndPos;
    public float LauncherStartPosX;
    private bool show_once;
    private bool hide_once;
    public float kolikoGore;
    public ParticleSystem[] particleSystemExplode;
    private Transform clone;
    public AudioSource SoundAmmoIn;
    public AudioSource SoundExplosion;
    public AudioSource Sound;
    public AudioSource repOpen;
    public AudioSource repClose;
    public GameObject rep;
    private bool isOpen;
    private Vector3 repEnd;
    private Vector3 repStart;

    public virtual void Start()
    {
        isOpen = false;
        // repEnd lies 2 local units along x from the starting position, and opening and closing
        // slide between these two points.
        repStart = new Vector3(rep.transform.localPosition.x, rep.transform.localPosition.y, rep.transform.localPosition.z);
        repEnd = new Vector3(rep.transform.localPosition.x + 2, rep.transform.localPosition.y, rep.transform.localPosition.z);
        // EndPos is overwritten here as the launcher ammo object's start position raised by
        // kolikoGore on y, so any inspector value for EndPos is replaced.
        StartPos = GameObject.FindGameObjectWithTag("launcher ammo").transform.localPosition;
        EndPos = new Vector3(StartPos.x, StartPos.y + kolikoGore, StartPos.z);
        prebacaj = GameObject.FindGameObjectWithTag("ok").GetComponent<Prebacaj>();
        launcher_ammo = GameObject.FindGameObjectWithTag("launcher ammo");
        launcher = GameObject.FindGameObjectWithTag("launcher");
    }

    public virtual void Update()
    {
        if (!Prebacaj.isOptions)
        {
            for (int x = 0; x < Input.touches.Length; x++)
            {
                Touch touch = Input.touches[x];
                Ray ray = Camera.main.ScreenPointToRay(touch.position);
                RaycastHit hit = new RaycastHit();
                if (Physics.Raycast(ray, out hit, 1000))
                {
                    if (hit.collider.gameObject == gameObject || hit.collider.gameObject == okidac.gameObject)
                    {
                        switch (touch.phase)
                        {
                            case TouchPhase.Began:
                                StartCoroutine(Fire());
                                break;
                        }
                    }
                    if (hit.collider.gameObject == rep.gameObject)
                    {
                        switch (touch.phase)
                        {
                            case TouchPhase.Began:
                                Rep();
                                break;
                        }
                    }
                }
                // A second raycast is made for the ammunition collider, independent of the branch
                // above.
                if (Physics.Raycast(ray, out hit, 1000) && hit.collider.gameObject == AmmunitionColider.gameObject)
                {
                    switch (touch.phase)
                    {
                        case TouchPhase.Began:
                            StartCoroutine(TestAnimClone());
                            break;
                    }
                }
            }
        }
    }

    public virtual IEnumerator Fire()
    {
        // Firing needs a loaded shell and a closed rep; otherwise the coroutine ends at once.
        if (isLoaded && !isOpen)
        {
            // Cleared at once, so a tap during the flight finds the launcher empty.
            isLoaded = false;
            Sound.Play();
            Animation anim = Camera.main.GetComponent<Animation>();
            // Speed 1/sliderValue and waits multiplied by sliderValue keep animation and timing in
            // step: with sliderValue 0.5 the animation runs at double speed and the 0.8 s wait
            // becomes 0.4 s.
            anim["LauncherFire"].speed = 1 / prebacaj.sliderValue();
            anim.Play("LauncherFire");
            Animation projectileAnim = clone.GetComponent<Animation>();
            projectileAnim["ammo fire"].speed = 1 / prebacaj.sliderValue();
            projectileAnim.Play("ammo fire");
            yield return new WaitForSeconds(0.8f * prebacaj.sliderValue());
            // clone is the shell created by TestAnimClone, which also sets isLoaded, the flag this
            // branch requires.
            Destroy(clone.gameObject);
            SoundExplosion.Play();
            for (int i = 0; i < particleSystemExplode.Length; i++)
            {
                particleSystemExplode[i].playbackSpeed = 1 / prebacaj.sliderValue();
                particleSystemExplode[i].Play();
            }
            // This second wait uses the current time of the LauncherFire state, multiplied by
            // sliderValue.
            yield return new WaitForSeconds(anim["LauncherFire"].time * prebacaj.sliderValue());
            // Re-enabling the collider allows the next shell to be loaded, and the ammo object
            // slides from StartPos to EndPos over 0.3 s.
            AmmunitionColider.SetActive(true);
            StartCoroutine(MoveObject(launcher_ammo.transform, StartPos, EndPos, 0.3f));
        }
    }

    public virtual IEnumerator TestAnimClone()
    {
        // Loading needs delay to be true, meaning no myWait cooldown is running, plus an unloaded
        // launcher and an open rep.
        if (delay == true && !isLoaded && isOpen)
        {
            if (clone != null)
            {
                Destroy(clone.gameObject);
            }
            delay = false;
            AmmunitionColider.SetActive(false);
            clone = Instantiate(shellPrefab, point.position, point.rotation);
            Animation anim = clone.GetComponent<Animation>();
            anim.Play("launcherAmmoIn");
            // isLoaded is set at once, while the load sound plays 0.7 s later.
            isLoaded = true;
            StartCoroutine(myWait());
            yield return new WaitForSeconds(0.7f);
            SoundAmmoIn.Play();
        }
    }

    public virtual IEnumerator myWait()
    {
        delay = false;
        yield return new WaitForSeconds(0.3f);
        delay = true;
    }

    public virtual void ShowHideGrenade(float time)
    {
        // isInView picks the direction: false moves from StartPos to EndPos, true moves back, and
        // the flag flips after the move starts.
        if (isInView)
        {
            StartCoroutine(MoveObject(launcher_ammo.transform, EndPos, StartPos, time));
        }
        else
        {
            StartCoroutine(MoveObject(launcher_ammo.transform, StartPos, EndPos, time));
        }
        isInView = !isInView;
    }

    public virtual IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time)
    {
        float i = 0;
        // rate = 1/time: a 0.3 s move adds deltaTime/0.3 to i each frame, and Vector3.Lerp clamps
        // i so the last frame lands on endPos.
        float rate = 1f / time;
        while (i < 1f)
        {
            i += Time.deltaTime * rate;
            thisTransform.localPosition = Vector3.Lerp(startPos, endPos, i);
            yield return null;
        }
    }

    public virtual void Rep()
    {
        if (!isOpen)
        {
            OpenRep();
            repOpen.Play();
        }
        else
        {
            CloseRep();
            repClose.Play();
        }
        isOpen = !isOpen;
    }

    public virtual void OpenRep()
    {
        // Starting from the current localPosition lets a move begin partway through a slide.
        StartCoroutine(MoveObject(rep.transform, rep.transform.localPosition, repEnd, 0.2f));
    }

    public virtual void CloseRep()
    {
        StartCoroutine(MoveObject(rep.transform, rep.transform.localPosition, repStart, 0.2f));
    }
}
