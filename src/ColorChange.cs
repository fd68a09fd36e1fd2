/*
 * Tints child SpriteRenderers, except those on the "noo" sorting layer, with a named colour. The
 * name is saved to PlayerPrefs under ImePuske and restored in Awake. RainOn switches to a mode
 * where FixedUpdate blends between color1 and color2 each step, and ChangeColor turns that mode
 * off again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ColorChange : MonoBehaviour
{
    public string ImePuske;
    public int brojPuske;
    private Dictionary<string, Color> colors = new Dictionary<string, Color>();
    private SpriteRenderer[] sprites;
    public Color color1 = Color.blue;
    public Color color2 = Color.yellow;
    private float duration = 0.4f;
    private float colorValue = 2.5f;
    private bool rainOn;

    public virtual void Awake()
    {
        rainOn = false;
        // Children are gathered once here, so sprites added later are not tinted.
        sprites = GetComponentsInChildren<SpriteRenderer>();
        if (PlayerPrefs.HasKey(ImePuske))
        {
            ChangeColor(PlayerPrefs.GetString(ImePuske));
        }
    }

    public virtual void FixedUpdate()
    {
        RainBow();
    }

    public virtual void ChangeColor(string boja)
    {
        rainOn = false;
        colors["blue"] = Color.blue;
        colors["red"] = Color.red;
        colors["yellow"] = new Color32(255, 227, 0, 255);
        colors["green"] = Color.green;
        colors["gray"] = Color.gray;
        // Only the five names filled in above exist, and an unknown name throws
        // KeyNotFoundException here, before SaveColor runs.
        color1 = colors[boja];
        color2 = new Color(UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value);
        SaveColor(boja);
        for (int x = 0; x < sprites.Length; x++)
        {
            if (sprites[x].sortingLayerName != "noo")
            {
                sprites[x].color = colors[boja];
            }
        }
    }

    public virtual void SaveColor(string boja)
    {
        PlayerPrefs.SetString(ImePuske, boja);
    }

    public virtual void RainBow()
    {
        float x;
        if (rainOn)
        {
            // PingPong over 0.4 divided by 0.4 gives x from 0 to 1 and back: at Time.time 0.5,
            // PingPong is 0.3 and x is 0.75.
            x = Mathf.PingPong(Time.time, duration) / duration;
            for (int i = 0; i < sprites.Length; i++)
            {
                if (sprites[i].sortingLayerName != "noo")
                {
                    sprites[i].color = Color.Lerp(color1, color2, x);
                }
            }
        }
    }

    public virtual void RainOn()
    {
        // A call while already on picks two fresh random colours, while the first call keeps
        // color1 from ChangeColor.
        if (rainOn)
        {
            color2 = new Color(UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value);
            color1 = new Color(UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value);
        }
        rainOn = true;
    }
}
