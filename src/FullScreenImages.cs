/*
 * Full-screen image view that is created under the main canvas from the FullScreenImages prefab.
 * SetItems loads the chosen media file into its first RawImage, and a click on its Button only
 * deactivates the view. pIndex must be a valid index into pMedias.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FullScreenImages : MonoBehaviour
{
    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(delegate
        {
            gameObject.SetActive(false);
        });
    }

    public static FullScreenImages CreateFullScreenImages()
    {
        GameObject lView = GameObject.Instantiate(Resources.Load<GameObject>("FullScreenImages"));
        lView.transform.SetParent(BaseApplication.GetInstance().MainCanvas.transform);
        return lView.GetComponent<FullScreenImages>();
    }

    public IEnumerator SetItems(List<MediaInfo> pMedias, int pIndex)
    {
        yield return TexturesUtils.TextureFromFile_Coroutine(pMedias[pIndex].LocalUrl, GetComponentInChildren<RawImage>());
    }
}
