/*
 * Serializable per-sound settings shown in the Inspector, plus an AudioSource field kept out of
 * it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class SoundClass

{
    public string name;
    public AudioClip clip;
    [Range(0f, 1f)]
    public float volume;
    [Range(.1f, 3f)]
    public float pitch;
    public bool loop;


    [HideInInspector]
    public AudioSource source;
}
