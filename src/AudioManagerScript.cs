/*
 * Keeps a single audio manager alive across scene loads, gives each configured sound its own
 * AudioSource built from its settings, and plays sounds looked up by name.
 */
using System;
using UnityEngine;


public class AudioManagerScript : MonoBehaviour
{
    public SoundClass[] clips;
	public static AudioManagerScript instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        else
        {
            // A later copy removes itself and returns, so the first manager keeps the only set of
            // sources.
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);

        foreach (SoundClass m in clips)

     
        {
            m.source = gameObject.AddComponent<AudioSource>();
            m.source.clip = m.clip;
            m.source.volume = m.volume;
            m.source.pitch = m.pitch;
            m.source.loop = m.loop;
        }
    }

    public void PlayClip(string name)
     {
         // Array.Find returns the first name match, or null if none matches.
         SoundClass n = Array.Find(clips, sound => sound.name == name);
         if (n == null)
         {
            Debug.Log("Sound: " + name + "not found");
             return;
         }
         else n.source.Play();
     }

}
