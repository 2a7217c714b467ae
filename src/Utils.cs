/*
 * UI helpers: a hit test of a point against every Graphic rectangle under the main canvas, sizing
 * a RawImage to its texture's aspect ratio against an area, and rendering text as a QR code sprite
 * with ZXing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

public static class Utils
{
    public static bool PositionIsOverUIObject(Vector2 pPosition, bool pAllLayers)
    {
        Vector3[] lCorners = new Vector3[4];
        foreach (Graphic lGraphic in BaseApplication.GetInstance().MainCanvas.GetComponentsInChildren<Graphic>())
        {
            lGraphic.rectTransform.GetWorldCorners(lCorners);
            // Only active graphics count, and only layer 5 when pAllLayers is false; corners 0 and
            // 2 are bottom-left and top-right, so the test includes the edges.
            if (lGraphic.gameObject.activeInHierarchy && (pAllLayers || lGraphic.gameObject.layer == 5)
                && pPosition.x >= lCorners[0].x && pPosition.x <= lCorners[2].x && pPosition.y >= lCorners[0].y && pPosition.y <= lCorners[2].y)
            {
                return true;
            }
        }
        return false;
    }

    public static void FitRectTr(RawImage pImage, RectTransform pArea)
    {
        SizeRectTr(pImage, pArea, Mathf.Max);
    }

    public static void LimitRectTr(RawImage pImage, RectTransform pArea)
    {
        SizeRectTr(pImage, pArea, Mathf.Min);
    }

    private static void SizeRectTr(RawImage pImage, RectTransform pArea, Func<float, float, float> pScale)
    {
        Texture lTexture = pImage.texture;
        // The texture must be set. Max covers the area and Min fits inside it: a 200x100 texture
        // in a 400x400 area gives 800x400 with Max and 400x200 with Min.
        float lScale = pScale(pArea.rect.width / lTexture.width, pArea.rect.height / lTexture.height);
        pImage.rectTransform.sizeDelta = new Vector2(lTexture.width * lScale, lTexture.height * lScale);
    }

    public static Sprite StringToQRCode(string pText, Color pBackground, Color pForeground, int pSize)
    {
        // The matrix is requested at pSize by pSize so that it indexes one-to-one with the
        // texture's pixels.
        BitMatrix lMatrix = new QRCodeWriter().encode(pText, BarcodeFormat.QR_CODE, pSize, pSize);
        Texture2D lTexture = new Texture2D(pSize, pSize);
        for (int x = 0; x < pSize; x++)
        {
            for (int y = 0; y < pSize; y++)
            {
                // Matrix row y counts from the top while texture row 0 is the bottom, so each row
                // is flipped.
                lTexture.SetPixel(x, pSize - 1 - y, lMatrix[x, y] ? pForeground : pBackground);
            }
        }
        lTexture.Apply();
        return Sprite.Create(lTexture, new Rect(0, 0, pSize, pSize), new Vector2(0.5f, 0.5f));
    }
}
