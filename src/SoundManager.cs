/*
 * Awake maps each direct child holding an AudioSource by its name, with a later child replacing an
 * earlier one of the same name. playSound plays a sound only while sound is enabled and ignores
 * unknown names.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : Singleton<SoundManager>
{
    Dictionary<string, AudioSource> soundMap = new Dictionary<string, AudioSource>();

    void Awake()
    {
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            AudioSource a = t.GetComponent<AudioSource>();
            if (a != null)
            {
                soundMap[t.name] = a;
            }
        }
    }

    public void playSound(string name)
    {
        if (Setting.Instance.SoundEnabled && soundMap.ContainsKey(name))
        {
            soundMap[name].Play();
        }
    }
}
