/*
 * Keeps the sound and music flags in a lazily created singleton and stores them as JSON in
 * settings.txt through JsonSerializable. Setting either flag saves at once. The music flag, when
 * set and in Apply, mutes or unmutes the AudioSource on Camera.main, which must exist at that
 * point.
 */
using UnityEngine;

public class Setting : JsonSerializable
{
    #region Instance
    private static Setting m_instance = null;
    public static Setting Instance {
        get
        {
            if(m_instance == null)
            {
                m_instance = new Setting();
            }
            return m_instance;
        }
    }

    #endregion

    private bool m_sound = true;
    public bool SoundEnabled {
        get             { return m_sound; }
        set             { m_sound = value; Save(); }
    }

    private bool m_music = true;
    public bool MusicEnabled {
        get             { return m_music; }
        set             { m_music = value;
                        Camera.main.GetComponent<AudioSource>().mute = !value;
                         Save(); }
    }

    public Setting()
    {
    }

	override
	public bool FromJson(string text)
    {
        var json = JsonSerializable.ParseJson(text);
        // The current value goes along with each member to AsBool, and Apply then matches the
        // camera mute to the music flag.
        m_sound 	= AsBool(ObjMember(json	, "SoundEnabled"), m_sound);
        m_music 	= AsBool(ObjMember(json	, "MusicEnabled"), m_music);
        Apply();
        return true;
    }
    
    public void Apply()
    {
        Camera.main.GetComponent<AudioSource>().mute = !m_music;
    }
	
	public bool Load()
    {
        try {
            return LoadFile("settings.txt");
        }
        catch(System.Exception e) {
            // A failed load still applies the current music flag to the camera.
            Debug.LogWarning("Load setting error: " + e.Message);
            Apply();
            return false;
        }
    }
    public void Save()
    {
        SaveFile("settings.txt");
    }
	
	
}
