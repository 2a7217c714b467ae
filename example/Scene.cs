/*
 * Builds a minimal scene for the example and wraps the actions the example takes on it. Build must
 * run first. It creates the BaseApplication singleton, a camera, the main canvas, a 480x720 panel
 * and the draggable pin icon, and it fills the static fields that the other methods read.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scene
{
    public static Sprite Blank;
    public static RectTransform Panel;
    public static AlbDragAndDropPin Pin;

    public static void Build()
    {
        // Adding BaseApplication runs its Awake, which sets the instance that GetInstance returns
        // from here on.
        BaseApplication lApp = new GameObject("Application", typeof(BaseApplication), typeof(WorldManager)).GetComponent<BaseApplication>();
        lApp.WorldMng = lApp.GetComponent<WorldManager>();
        lApp.CameraMgr = new GameObject("Camera", typeof(Camera), typeof(CameraManager)).GetComponent<CameraManager>();
        lApp.CameraMgr.transform.position = new(0, 100, -100);
        // From (0, 100, -100) toward the origin, the camera looks down at 45 degrees, with forward
        // about (0, -0.71, 0.71).
        lApp.CameraMgr.transform.LookAt(Vector3.zero);
        lApp.MainCanvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas)).GetComponent<Canvas>();
        Blank = Sprite.Create(new Texture2D(1, 1), new(0, 0, 1, 1), new(0.5f, 0.5f));

        Panel = UIObject("Panel", lApp.MainCanvas.transform, Vector2.zero, new(480, 720));
        RectTransform lPin = UIObject("Pin", Panel, new(200, 360), new(40, 40));
        lPin.GetComponent<Image>().sprite = Blank;
        Pin = lPin.gameObject.AddComponent<AlbDragAndDropPin>();
    }

    static RectTransform UIObject(string pName, Transform pParent, Vector2 pPosition, Vector2 pSize)
    {
        // Layer 5 is the layer that Utils.PositionIsOverUIObject counts when pAllLayers is false.
        RectTransform lRect = (RectTransform)new GameObject(pName, typeof(RectTransform), typeof(Image)) { layer = 5 }.transform;
        lRect.SetParent(pParent);
        lRect.anchoredPosition = pPosition;
        lRect.sizeDelta = pSize;
        return lRect;
    }

    public static GameObject MenuItem(string pName, string pLabel, Style pStyle)
    {
        GameObject lItem = GameObject.Instantiate(Resources.Load<GameObject>(pName));
        // Every item is initialized under the shared Panel, so Build must have run.
        lItem.GetComponent<IMenu<InfosEnum, InfosEnum>>().Init(new DataNode { Name = pLabel }, Panel, pStyle);
        return lItem;
    }

    /// <summary>
    /// Reads the pin's private ObjOnMap field by reflection, so renaming or removing that field
    /// makes GetField return null and this call throw.
    /// </summary>
    public static GameObject PinOnMap() => (GameObject)typeof(AlbDragAndDropPin).GetField("ObjOnMap", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Pin);

    public static void DragPin(Vector2 pTo)
    {
        Vector2 lFrom = ((RectTransform)Pin.transform).anchoredPosition;
        // One event serves all three calls: the drag starts from the icon's current
        // anchoredPosition and moves straight to pTo, with delta holding the whole move.
        PointerEventData lEvent = new() { pressPosition = lFrom, position = pTo, delta = pTo - lFrom };
        Pin.OnBeginDrag(lEvent);
        Pin.OnDrag(lEvent);
        Pin.OnEndDrag(lEvent);
    }

    public static AlbMediaViewer OpenMediaViewer(string[] pFiles)
    {
        AlbMediaViewer lViewer = GameObject.Instantiate(Resources.Load<GameObject>("AlbMediaViewer")).GetComponent<AlbMediaViewer>();
        lViewer.transform.SetParent(BaseApplication.GetInstance().MainCanvas.transform);
        // Each file becomes a MediaInfo whose credits are its file name, e.g. photos/a.png gives
        // a.png.
        lViewer.Init(pFiles.Select(f => new MediaInfo { credits = Path.GetFileName(f), LocalUrl = f }).ToList());
        return lViewer;
    }

    public static string MediaPage(AlbMediaViewer pViewer, int pIndex)
    {
        // Relies on the AlbMediaViewer prefab having Scroll View/Viewport/Content with one child
        // per file; a wrong path or index throws.
        Transform lPage = pViewer.transform.Find("Scroll View/Viewport/Content").GetChild(pIndex);
        string lText = lPage.Find("Credits").GetComponent<Text>().text + " " + lPage.GetComponent<CanvasGroup>().alpha;
        foreach (RawImage lImage in lPage.GetComponentsInChildren<RawImage>())
        {
            // A missing texture prints its size as empty, e.g. " x:300x200".
            lText += $" {lImage.texture?.width}x{lImage.texture?.height}:{lImage.rectTransform.sizeDelta.x}x{lImage.rectTransform.sizeDelta.y}";
        }
        return lText;
    }
}
