// Stands in for Unity's API outside the engine: only what the project calls.
using System;
using StbImageSharp;

namespace UnityEngine;

public class Camera : Component
{
    public float fieldOfView = 60;
    public int pixelWidth = 1280, pixelHeight = 720;

    float Focal => pixelHeight / 2f / MathF.Tan(fieldOfView * MathF.PI / 360);

    public Vector3 WorldToScreenPoint(Vector3 position)
    {
        Vector3 d = position - transform.position;
        float z = Vector3.Dot(d, transform.forward);
        return new Vector3(pixelWidth / 2f + Focal * Vector3.Dot(d, transform.right) / z, pixelHeight / 2f + Focal * Vector3.Dot(d, transform.up) / z, z);
    }

    public Ray ScreenPointToRay(Vector3 pos) => new Ray(transform.position,
        transform.forward * Focal + transform.right * (pos.x - pixelWidth / 2f) + transform.up * (pos.y - pixelHeight / 2f));
}

public static class RectTransformUtility
{
    public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => cam.WorldToScreenPoint(worldPoint);
}

public class Canvas : Component { }
public class CanvasGroup : Component { public float alpha = 1; }
public class Renderer : Component { public Material material = new Material(); }
public class Material : Object { public Texture mainTexture; }
public class Texture : Object { public int width, height; }

public class Texture2D : Texture
{
    Color[] mPixels;

    public Texture2D(int width, int height)
    {
        this.width = width;
        this.height = height;
        mPixels = new Color[width * height];
    }

    public void SetPixel(int x, int y, Color color) => mPixels[y * width + x] = color;
    public Color GetPixel(int x, int y) => mPixels[y * width + x];
    /// <summary>
    /// Apply does nothing here; in Unity it uploads the changed pixels to the GPU.
    /// </summary>
    public void Apply() { }

    public bool LoadImage(byte[] data)
    {
        ImageResult image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
        width = image.Width;
        height = image.Height;
        mPixels = new Color[width * height];
        for (int i = 0, s = 0; i < mPixels.Length; i++, s += 4)
        {
            SetPixel(i % width, height - 1 - i / width, new Color(image.Data[s] / 255f, image.Data[s + 1] / 255f, image.Data[s + 2] / 255f, image.Data[s + 3] / 255f));
        }
        return true;
    }
}

public class Sprite : Object
{
    public Texture2D texture;

    /// <summary>
    /// rect and pivot are ignored here; the sprite keeps only its texture.
    /// </summary>
    public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
}

public class TextAsset : Object { public string text; }
/// <summary>
/// Fixed at 1/60 s, unlike Unity's measured frame time.
/// </summary>
public static class Time { public static float deltaTime => 1 / 60f; }
