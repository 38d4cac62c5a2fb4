/*
 * Loads every Texture2D under the avatars resource path once, then hands out random ones or
 * shuffles their order in place.
 */
using UnityEngine;
using System.Collections.Generic;

public class MaterialCache {
    static List<Texture2D> textures = null;
    public static void LoadTextures()
    {
		if (textures != null)
		{
			return;
		}
        textures = new List<Texture2D>();
        var tex = Resources.LoadAll("avatars");
        foreach (var t in tex)
        {
            if (t is Texture2D)
                textures.Add(t as Texture2D);
        }
    }
	
    public static Texture2D GetTexture()
    {
        LoadTextures();
        if (textures == null || textures.Count == 0)
            return null;
        // The range runs past the list by half. With 4 textures, indices 4 and 5 out of 0 to 5
        // give null; with one texture, 3 / 2 is 1, so it never does.
        int index = Random.Range(0, textures.Count * 3 / 2);
        if (index >= textures.Count)
            return null;
        return textures[index];
    }

    public static void Reset()
    {
        LoadTextures();
        for (int i = 0; i < textures.Count; ++i)
        {
            int j = Random.Range(i, textures.Count);
            Texture2D tmp = textures[i];
            textures[i] = textures[j];
            textures[j] = tmp;
        }
    }
}
