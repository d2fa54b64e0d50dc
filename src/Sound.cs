/*
 * Inspector-editable settings for one sound clip, with its runtime AudioSource kept out of the
 * Inspector.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;
    [Range(0f, 1f)]
    public float volum;
    [Range(.1f, 3f)]
    public float pitch;
    public bool playonawake;
    public bool loop;
    [HideInInspector]
    public AudioSource source;
}
