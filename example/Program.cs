/*
 * Drives a console run of the UI classes: Scene.Build sets up the application, canvas and pin,
 * then four menu item prefabs get one shared Style, the pin is dragged twice, a media viewer opens
 * over the image files, and a QR dialog is shown. Each step prints what it leaves behind. args[0]
 * is the menu and QR label, args[1] the QR text, and every later argument is an image file path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

Scene.Build();
// Keys are looked up by an InfosEnum's Name; any key missing here falls back to Style's defaults
// of transparent black, a null sprite or 0.
Style lStyle = new(new Dictionary<string, object>
{
    { "AlbMenuItem_icon_color", new Color(1, 0.5f, 0, 1) },
    { "AlbMenuItem_color", new Color(0.1f, 0.2f, 0.3f, 1) },
    { "AlbMenuItem_icon", Scene.Blank },
    { "AlbFullMenuItem_icon", Scene.Blank },
    { "AlbFirstMenuItem_bg_image", Scene.Blank },
    { "AlbFirstMenuItem_min_width", 320 },
});
foreach (string lName in new[] { "AlbMenuItem", "AlbFullMenuItem", "AlbMobMenuItem", "AlbFirstMenuItem" })
{
    GameObject lItem = Scene.MenuItem(lName, args[0], lStyle);
    string lLine = lName + ":";
    foreach (Graphic g in lItem.GetComponentsInChildren<Graphic>())
    {
        lLine += $" {g.gameObject.name} ({g.color.r}, {g.color.g}, {g.color.b}, {g.color.a}){(g is Text t ? $" '{t.text}'" : "")}{(g is Image { sprite: not null } ? " +sprite" : "")}";
    }
    // StartCoroutine drains OnClose before returning in this setup, so the check on the next line
    // already sees whatever OnClose did.
    CoroutineObject.GetInstance().StartCoroutine(lItem.GetComponent<IMenu<InfosEnum, InfosEnum>>().OnClose());
    // lItem == null uses UnityEngine.Object equality, so it is true once the item has been
    // destroyed, even though the reference is still held.
    Console.WriteLine($"{lLine}{(lItem.GetComponent<LayoutElement>() is LayoutElement l ? $" min width {l.minWidth}" : "")}; closed: {lItem == null}");
}

Scene.Pin.OnPositionSet += p => Console.WriteLine($"pin set at {Xyz(p)}, on screen {Xyz(BaseApplication.GetInstance().CameraMgr.GetCamera().WorldToScreenPoint(p))}");
RectTransform lIcon = (RectTransform)Scene.Pin.transform;
Scene.DragPin(new(900, 300));
// Nothing runs frames here, so the pin's Update is sent by hand to do one frame's work.
Scene.Pin.gameObject.SendMessage("Update");
Console.WriteLine($"a frame later: icon at {Xyz(lIcon.anchoredPosition)}, 3D pin scale {Scene.PinOnMap().transform.localScale.x}");
Scene.DragPin(new(200, 300));
Console.WriteLine($"dropped on the panel: icon at {Xyz(lIcon.anchoredPosition)}");

AlbMediaViewer lViewer = Scene.OpenMediaViewer(args[2..]);
// One page per file after the first two arguments: with five arguments, this prints pages 0 to 2.
for (int i = 0; i < args.Length - 2; i++)
{
    Console.WriteLine($"page {i}: {Scene.MediaPage(lViewer, i)}");
}
ScrollWithSwipe lScroll = lViewer.GetComponentInChildren<ScrollWithSwipe>();
// The release is left of the press, so Index goes up by one if that page exists.
lScroll.OnEndDrag(new() { pressPosition = new(900, 360), position = new(500, 360) });
lViewer.GetComponent<Button>().onClick.Invoke();
FullScreenImages lFullScreen = BaseApplication.GetInstance().MainCanvas.GetComponentInChildren<FullScreenImages>();
Console.WriteLine($"swiped, clicked: full screen on page {lScroll.Index}, {lFullScreen.GetComponentInChildren<RawImage>().texture.width} px wide");
// FullScreenImages' own click listener deactivates the view rather than destroying it, which is
// why activeSelf is read afterwards.
lFullScreen.GetComponent<Button>().onClick.Invoke();
lViewer.OnClose();
Console.WriteLine($"full screen shown: {lFullScreen.gameObject.activeSelf}; textures gone: {lViewer.GetComponentInChildren<RawImage>().texture == null}");

AlbQRCodesViewer lQR = AlbQRCodesViewer.CreateQRCodeView(args[0], new() { new(args[1], "QR de " + args[0]) }, lStyle);
Console.WriteLine($"QR dialog: '{lQR.Title.text}', '{lQR.Description.text}', '{lQR.ContentText.text}', code {lQR.QRCode.sprite.texture.width} px");
lQR.GetComponent<Button>().onClick.Invoke();
Console.WriteLine($"QR dialog gone: {lQR == null}");

static string Xyz(Vector3 v) => $"({v.x:0.##}, {v.y:0.##}, {v.z:0.##})";
