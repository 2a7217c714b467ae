/*
 * Reads an image file synchronously into a new texture and assigns it to the RawImage; the
 * coroutine finishes without waiting a frame.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class TexturesUtils
{
    public static IEnumerator TextureFromFile_Coroutine(string pPath, RawImage pImage)
    {
        Texture2D lTexture = new Texture2D(2, 2);
        lTexture.LoadImage(File.ReadAllBytes(pPath));
        pImage.texture = lTexture;
        yield break;
    }
}
