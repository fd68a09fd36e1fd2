/*
 * Holds a float delay and an integer count; CheckOptions does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class GlobalTime : MonoBehaviour
{
    [Header("Brzina pucanja oruzja ")]
    public float delayedTimeMain = 0.15f;
    public int Count;

    public virtual void CheckOptions()
    {
    }
}
