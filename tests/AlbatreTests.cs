/*
 * Tests the menu items, the drag-and-drop map pin, the media viewer and the QR code dialog against
 * a scene built by Scene.Build. xUnit makes a new instance for each test, so the constructor
 * rebuilds the scene and re-subscribes to the pin every time. Parallel runs are turned off because
 * all tests share Scene and singletons such as BaseApplication.
 */
using System;
using System.Collections.Generic;
using DataUtils;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AlbatreTests
{
    /// <summary>
    /// Differs from the white and black defaults, so each assert shows which style key was applied.
    /// </summary>
    static readonly Color Orange = new(1, 0.5f, 0, 1);
    /// <summary>
    /// Gets each world position the pin reports, so a test can check that a drop gave one point and
    /// a rejected drop gave none.
    /// </summary>
    readonly List<Vector3> mPinSet = new();
    readonly Camera mCamera;
    readonly RectTransform mIcon;

    public AlbatreTests()
    {
        Scene.Build();
        // Scene.Pin is only read after Build, so the handler goes onto this test's pin.
        Scene.Pin.OnPositionSet += mPinSet.Add;
        mCamera = BaseApplication.GetInstance().CameraMgr.GetCamera();
        mIcon = (RectTransform)Scene.Pin.transform;
    }

    /// <summary>
    /// Every item gets the label "Carte", and its style is built from the given key/value pairs.
    /// </summary>
    static GameObject Item(string pName, Dictionary<string, object> pValues) => Scene.MenuItem(pName, "Carte", new Style(pValues));

    static Image Icon(GameObject pItem) => pItem.transform.Find("IconWrapper/Icon").GetComponent<Image>();

    /// <summary>
    /// Rounds to two decimals, so small float errors from the camera projection don't break tuple
    /// comparisons.
    /// </summary>
    static (double, double) Round(Vector3 pV) => (Math.Round(pV.x, 2), Math.Round(pV.y, 2));

    /// <summary>
    /// Copies the red channel into an 8-bit grey buffer with rows from the top, since GetPixel
    /// counts y from the bottom. For example, with width 3 and height 2, i = 4 reads x = 1, y = 2 -
    /// 1 - 1 = 0. ZXing then decodes the QR code from that buffer.
    /// </summary>
    static string Decode(Texture2D pCode)
    {
        byte[] lGrey = new byte[pCode.width * pCode.height];
        for (int i = 0; i < lGrey.Length; i++)
        {
            lGrey[i] = (byte)(pCode.GetPixel(i % pCode.width, pCode.height - 1 - i / pCode.width).r * 255);
        }
        return new QRCodeReader().decode(new BinaryBitmap(new HybridBinarizer(new RGBLuminanceSource(lGrey, pCode.width, pCode.height, RGBLuminanceSource.BitmapFormat.Gray8)))).Text;
    }

    [Fact]
    public void MenuItem_ShowsLabelTintsTextAndIconTakesItemColour_OnCloseDestroys()
    {
        GameObject lItem = Item("AlbMenuItem", new() { { "AlbMenuItem_icon_color", Orange }, { "AlbMenuItem_color", Color.black }, { "AlbMenuItem_icon", Scene.Blank } });
        Text lText = lItem.GetComponentInChildren<Text>();
        // The icon_color key tints both the label and the icon, while the color key sets the
        // item's background.
        Assert.Equal(("Carte", Orange, Orange, Scene.Blank, Color.black), (lText.text, lText.color, Icon(lItem).color, Icon(lItem).sprite, lItem.GetComponent<Image>().color));
        CoroutineObject.GetInstance().StartCoroutine(lItem.GetComponent<AlbMenuItem>().OnClose());
        // Unity's overloaded == gives true for an object that has been destroyed, even though the
        // reference is still held.
        Assert.True(lItem == null);
    }

    [Fact]
    public void MenuItems_UnsetIconColourLeavesTint_ButtonColourWins_FullAndFirstReadTheirOwnKeys()
    {
        foreach (string lName in new[] { "AlbMenuItem", "AlbFullMenuItem" })
        {
            // Both item kinds read AlbMenuItem_ colours, and btn_background_color takes over from
            // color. Only the full item reads its own icon key.
            GameObject lItem = Item(lName, new() { { "AlbMenuItem_color", Color.black }, { "AlbMenuItem_btn_background_color", Orange }, { "AlbFullMenuItem_icon", Scene.Blank } });
            Assert.Equal((Color.white, Color.white, Orange), (lItem.GetComponentInChildren<Text>().color, Icon(lItem).color, lItem.GetComponent<Image>().color));
            Assert.Equal(lName == "AlbFullMenuItem", Icon(lItem).sprite == Scene.Blank);
        }
        // The first item reads its own prefix, and the int 320 ends up as the float minWidth.
        GameObject lFirst = Item("AlbFirstMenuItem", new() { { "AlbFirstMenuItem_min_width", 320 }, { "AlbFirstMenuItem_bg_image", Scene.Blank } });
        Assert.Equal((320f, Scene.Blank), (lFirst.GetComponent<LayoutElement>().minWidth, lFirst.GetComponent<Image>().sprite));
    }

    [Fact]
    public void Pin_DropOnMapGivesTheTerrainPointUnderThePointer()
    {
        Scene.DragPin(new(900, 300));
        Vector3 lPoint = Assert.Single(mPinSet);
        // The drop point lies on the ground at height 0, and projecting it back gives the pointer
        // position.
        Assert.Equal(0, lPoint.y, 4);
        Assert.Equal((900, 300), Round(mCamera.WorldToScreenPoint(lPoint)));
        Assert.Equal(0, Scene.Pin.GetComponent<Image>().color.a);
    }

    [Fact]
    public void Pin_DropOverPanelGoesBack_FrameFollowsThePin_ResetAndInactivePin()
    {
        // Screen point (300, 100) is over the panel, so the icon goes back to its anchored place
        // and no marker is shown.
        Scene.DragPin(new(300, 100));
        Assert.Equal((200, 360), Round(mIcon.anchoredPosition));
        Assert.False(Scene.PinOnMap().activeSelf);

        Scene.Pin.SetWorldPosition(new(30, 0, 10));
        // With no engine loop, Update is sent by hand, so the icon moves to the marker's screen
        // position.
        Scene.Pin.gameObject.SendMessage("Update");
        Transform lOnMap = Scene.PinOnMap().transform;
        Vector3 lScreen = mCamera.WorldToScreenPoint(lOnMap.position);
        Assert.Equal(Round(lScreen), Round(mIcon.anchoredPosition));
        // A 44-unit offset along the camera's right, scaled by the marker, spans 11 pixels, which
        // fixes the marker's size on screen.
        Assert.Equal(11, (mCamera.WorldToScreenPoint(lOnMap.position + mCamera.transform.right * 44 * lOnMap.localScale.x) - lScreen).magnitude, 2);
        Scene.Pin.SetVisibilityOnMap(false);
        Assert.False(lOnMap.GetChild(0).gameObject.activeSelf);

        Scene.Pin.Reset();
        Assert.Equal(1, Scene.Pin.GetComponent<Image>().color.a);
        Scene.DragPin(new(900, 300));
        // After Reset, a new drop makes a new marker object.
        Assert.NotSame(lOnMap.gameObject, Scene.PinOnMap());
        Scene.Pin.Activate = false;
        Scene.DragPin(new(300, 100));
        // An inactive pin ignores the drag, so the icon stays where the earlier drop put it, and
        // only one position is reported in the whole test.
        Assert.Equal((900, 300), Round(mIcon.anchoredPosition));
        Assert.Single(mPinSet);
    }

    [Fact]
    public void MediaViewer_EachPageShowsItsImageCoveringAndFitting_WithCreditsFadedIn_MissingFileLeavesItEmpty()
    {
        AlbMediaViewer lViewer = Scene.OpenMediaViewer(new[] { "data/wide.png", "data/missing.png", "data/tall.png" });
        // The two sizes work out for an 800x450 area. For 4x2, the covering scale is max(800/4,
        // 450/2) = 225, giving 900x450, and the fitting scale is min(200, 225) = 200, giving
        // 800x400.
        Assert.Equal("wide.png 1 4x2:900x450 4x2:800x400", Scene.MediaPage(lViewer, 0));
        Assert.Equal("missing.png 0 x:0x0 x:0x0", Scene.MediaPage(lViewer, 1));
        // For 2x3, the covering scale is max(400, 150) = 400, giving 800x1200, and the fitting
        // scale is min(400, 150) = 150, giving 300x450.
        Assert.Equal("tall.png 1 2x3:800x1200 2x3:300x450", Scene.MediaPage(lViewer, 2));
    }

    [Fact]
    public void MediaViewer_SwipesStopAtTheEnds_ClickOpensFullScreenOnThePage_OnCloseDestroysTextures()
    {
        AlbMediaViewer lViewer = Scene.OpenMediaViewer(new[] { "data/wide.png", "data/tall.png" });
        ScrollWithSwipe lScroll = lViewer.GetComponentInChildren<ScrollWithSwipe>();
        // A swipe right on the first page stays put, and the two swipes left stop at the last
        // page, giving index 1 and an x of -800, one 800-wide page.
        foreach (int lEnd in new[] { 600, 400, 400 })
        {
            lScroll.OnEndDrag(new() { pressPosition = new(500, 300), position = new(lEnd, 300) });
        }
        Assert.Equal((1, -800f), (lScroll.Index, ((RectTransform)lScroll.transform.Find("Viewport/Content")).anchoredPosition.x));
        lViewer.GetComponent<Button>().onClick.Invoke();
        FullScreenImages lFullScreen = BaseApplication.GetInstance().MainCanvas.GetComponentInChildren<FullScreenImages>();
        // A height of 3 shows that full screen opened on tall.png, the current page.
        Assert.Equal(3, lFullScreen.GetComponentInChildren<RawImage>().texture.height);
        lFullScreen.GetComponent<Button>().onClick.Invoke();
        // Clicking full screen hides it rather than destroying it.
        Assert.False(lFullScreen.gameObject.activeSelf);
        lViewer.OnClose();
        Assert.All(lViewer.GetComponentsInChildren<RawImage>(), i => Assert.True(i.texture == null));
    }

    [Fact]
    public void QRCodes_OpensTheDialogOnTheSelectedCode_ClickCloses_UnknownLanguageKeyGivesTheKey()
    {
        // The last argument picks the second code, so the dialog shows its description and encodes
        // its URL.
        AlbQRCodesViewer lViewer = AlbQRCodesViewer.CreateQRCodeView("Carte", new() { new("https://alb.fr/1", "Un"), new("https://alb.fr/2", "Deux") }, null, 1);
        Assert.Equal(("Carte", "Deux", "https://alb.fr/2"), (lViewer.Title.text, lViewer.Description.text, Decode(lViewer.QRCode.sprite.texture)));
        Assert.Equal("Scannez ce QR code pour retrouver ce contenu.", lViewer.ContentText.text);
        // A key with no translation returns the key itself.
        Assert.Equal("AlbInconnu", LanguageManager.GetValue("AlbInconnu"));
        lViewer.GetComponent<Button>().onClick.Invoke();
        // Clicking the dialog destroys it.
        Assert.True(lViewer == null);
    }
}
