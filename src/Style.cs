/*
 * Reads typed values from a name-keyed dictionary using an InfosEnum's Name, falling back to
 * transparent black, null or 0 when the key is absent.
 */
using System.Collections.Generic;
using UnityEngine;

public class Style
{
    private Dictionary<string, object> mValues;

    public Style(Dictionary<string, object> pValues)
    {
        mValues = pValues;
    }

    public Color GetColor(InfosEnum pKey)
    {
        return Get(pKey, new Color(0, 0, 0, 0));
    }

    public Sprite GetSprite(InfosEnum pKey)
    {
        return Get<Sprite>(pKey, null);
    }

    public int GetInteger(InfosEnum pKey)
    {
        return Get(pKey, 0);
    }

    private T Get<T>(InfosEnum pKey, T pDefault)
    {
        // The cast throws when the stored type differs, e.g. an int stored under a color key.
        return mValues.TryGetValue(pKey.Name, out object lValue) ? (T)lValue : pDefault;
    }
}
