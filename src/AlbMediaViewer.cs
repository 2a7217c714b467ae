/*
 * Shows a swipeable gallery of media. Init finds the scroll content, sets the swipe page count and
 * starts SettingImages. SettingImages makes one "AlbMediaViewerItem" per media, then loads each
 * local file in turn. Loaded textures go into _loadedTextures so OnClose can destroy them. A click
 * opens a reused FullScreenImages view at the current swipe index.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UI.Animation.Extensions.AnimationGroup;

public class AlbMediaViewer : MonoBehaviour
{
    /// <summary>
    /// Holds one texture per successfully loaded item; OnClose destroys every entry.
    /// </summary>
    List<Texture> _loadedTextures = new List<Texture>();
    RectTransform Content;
    private List<MediaInfo> _medias;
    FullScreenImages fullscreen;

    public void Init(List<MediaInfo> medias)
    {
        _medias = medias;
        Content = (RectTransform)transform.Find("Scroll View/Viewport/Content");
        GetComponentInChildren<ScrollWithSwipe>().PagesCount = medias.Count;
        // The coroutine runs on the shared CoroutineObject, not on this component, so disabling
        // this object does not stop the loading.
        CoroutineObject.GetInstance().StartCoroutine(SettingImages(medias));
        GetComponent<Button>().onClick.AddListener(OnImageClicked);
    }

    private void OnImageClicked()
    {
        if(fullscreen == null)
        {
            // Made on the first click only and reused afterwards.
            fullscreen = FullScreenImages.CreateFullScreenImages();
        }
        fullscreen.gameObject.SetActive(true);
        CoroutineObject.GetInstance().StartCoroutine(fullscreen.SetItems(_medias, GetComponentInChildren<ScrollWithSwipe>().Index));
    }

    IEnumerator SettingImages(List<MediaInfo> medias)
    {
        GameObject ItemPrefab = Resources.Load<GameObject>("AlbMediaViewerItem");
        List<RectTransform> lItems = new List<RectTransform>();
        // Every page is created before any file loads, so the content holds as many pages as
        // PagesCount from the start.
        for (int i = 0; i < medias.Count; i++)
        {
            RectTransform item = GameObject.Instantiate(ItemPrefab).GetComponent<RectTransform>();
            item.SetParent(Content);
            lItems.Add(item);
        }

        for (int i = 0; i < lItems.Count; i++)
        {
            RectTransform item = lItems[i];
            RawImage blured = null;
            RawImage normal = null;
            Text credit = null;
            bool hasblured = false;
            bool hasnormal = false;
            bool hascredit = false;

            if (item != null)
            {
                Transform blurtf = item.Find("BluredImage");
                if (blurtf != null)
                {
                    blured = blurtf.GetComponent<RawImage>();
                    hasblured = blured != null;
                }
                Transform normaltf = item.Find("RawImage");
                if (normaltf != null)
                {
                    normal = normaltf.GetComponent<RawImage>();
                    hasnormal = normal != null;
                }
                Transform credittf = item.Find("Credits");
                if (credittf != null)
                {
                    credit = credittf.GetComponent<Text>();
                    hascredit = credit != null;
                }

                if (hascredit)
                {
                    // Credits are set even when the image file is missing.
                    credit.text = medias[i].credits;
                }
               
            }
            
            string url = medias[i].LocalUrl;
            // A missing file or image child leaves the item without a texture or fade-in; the
            // single & evaluates all three checks.
            if (File.Exists(url) & hasblured & hasnormal)
            {
                yield return TexturesUtils.TextureFromFile_Coroutine(url, blured);
                // The sharp and blurred images share one loaded texture, so each item adds only
                // one entry to _loadedTextures.
                normal.texture = blured.texture;
                _loadedTextures.Add(blured.texture);
                Utils.FitRectTr(blured, item);
                Utils.LimitRectTr(normal, item);
                yield return null;

                // The fade runs on the shared runner and is not awaited, so the next item starts
                // loading at once.
                UIAnim_Group group = new UIAnim_Group(false, 0);
                group.AddAnimation(new UIAnim_ChangeAlphaGroup(0.1f, item, 1f));
                CoroutineObject.GetInstance().StartCoroutine(group.DoAnimation());
            }
            blured = null;
            normal = null;
        }
    }

    /// <summary>
    /// Frees only the textures loaded by SettingImages; the items and the full-screen view are left
    /// as they are.
    /// </summary>
    public void OnClose()
    {
        foreach(Texture t in _loadedTextures)
        {
            Destroy(t);
        }
    }

}
