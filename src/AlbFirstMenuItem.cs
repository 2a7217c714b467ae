/*
 * Declares the Albatre style and data keys for AlbFirstMenuItem, and the component that builds
 * this menu item from a data node and a style. Init must run before anything else. It caches the
 * RectTransform, stores the node and reparents the item. It then applies the two style keys:
 * minimum width and background image. OnOpen ends at once, and OnClose destroys the item's
 * GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Style keys for this item. Each one reports Style as its enumeration type and MenuItem as its
/// menu type, and returns the name of the component class it configures.
/// </summary>
public class AlbFirstMenuItemStyle : InfosEnum
{
    public override EnumerationType GetEnumType()
    {
        return EnumerationType.Style;
    }

    public override string GetRefClassName()
    {
        return "AlbFirstMenuItem";
    }

    public override MenuType GetMenuType()
    {
        return MenuType.MenuItem;
    }

    public AlbFirstMenuItemStyle(string name, InfosType type, string desc) : base(name, type, desc, Template.Albatre)
    {
    }

    /// <summary>
    /// Read as an integer in Init and written to the LayoutElement's minimum width, so a layout
    /// group keeps the item at least this wide.
    /// </summary>
    public static AlbFirstMenuItemStyle minWidth = new AlbFirstMenuItemStyle("AlbFirstMenuItem_min_width", InfosType.Integer, "Largeur minimale du menu item");
    public static AlbFirstMenuItemStyle bgImage = new AlbFirstMenuItemStyle("AlbFirstMenuItem_bg_image", InfosType.Image, "Image de fond du menu item");
}

public class AlbFirstMenuItemData : InfosEnum
{
    public override EnumerationType GetEnumType()
    {
        return EnumerationType.Data;
    }

    public override string GetRefClassName()
    {
        return "AlbFirstMenuItem";
    }

    public override MenuType GetMenuType()
    {
        return MenuType.MenuItem;
    }

    public AlbFirstMenuItemData(string name, InfosType type, string desc) : base(name, type, desc, Template.Albatre)
    {
    }
}

public class AlbFirstMenuItem : MonoBehaviour, IMenu<AlbFirstMenuItemStyle, AlbFirstMenuItemData>
{
    protected List<IMenu<InfosEnum, InfosEnum>> mCurrentItems = new List<IMenu<InfosEnum, InfosEnum>>();
    protected Dictionary<DataNode, IMenu<InfosEnum, InfosEnum>> mCurrentItemsByData = new Dictionary<DataNode, IMenu<InfosEnum, InfosEnum>>();

    public RectTransform RectTr { get; set; }
    public DataNode CurrentData { get; set; }
    public bool IsSelected { get; set; }

    public bool IsPopup { get { return false; } }

    public void Init(DataNode pDesc, Transform pParent, Style pStyle)
    {
        RectTr =  GetComponent<RectTransform>();
        CurrentData = pDesc;
        RectTr.SetParent(pParent);

        // Requires a LayoutElement on this same object; without one, GetComponent yields null and
        // this line throws.
        GetComponent<LayoutElement>().minWidth = pStyle.GetInteger(AlbFirstMenuItemStyle.minWidth);
        // GetComponentInChildren searches this object before its children, so the first Image
        // found receives the sprite, and that may be the root's own Image.
        GetComponentInChildren<Image>().sprite = pStyle.GetSprite(AlbFirstMenuItemStyle.bgImage);
    }

    public IEnumerator OnOpen()
    {
        yield break;
    }

    public IEnumerator OnClose()
    {
        try
        {
            // Destroy takes effect at the end of the current frame; any exception is swallowed so
            // the coroutine still completes in a single step.
            UnityEngine.Object.Destroy(gameObject);
        }
        catch (System.Exception)
        {
        }
        yield break;
    }

    public void Select(DataNode pNode)
    {
    }

    public void Deselect(DataNode pNode)
    {
    }
}
