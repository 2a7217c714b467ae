/*
 * Builds a menu item that shows its data node's name, an icon and a coloured background, all
 * styled from the given Style. Init caches the RectTransform, stores the node and reparents the
 * item. It then writes the label text, icon sprite, icon and label colour, and background colour.
 * A colour whose four channels are all below 0.0001 counts as unset. An unset icon colour leaves
 * the prefab's colours in place, and an unset button colour falls back to the general background
 * colour. OnOpen ends at once, and OnClose destroys the item.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class AlbFullMenuItemStyle : InfosEnum
{
    public override EnumerationType GetEnumType()
    {
        return EnumerationType.Style;
    }

    public override string GetRefClassName()
    {
        return "AlbFullMenuItem";
    }

    public override MenuType GetMenuType()
    {
        return MenuType.MenuItem;
    }

    public AlbFullMenuItemStyle(string name, InfosType type, string desc) : base(name, type, desc, Template.Albatre)
    {
    }

    public static AlbFullMenuItemStyle Icon = new AlbFullMenuItemStyle("AlbFullMenuItem_icon", InfosType.Image, "(95x95) Icone sur le menu item");
    public static AlbMenuItemStyle IconColor = new AlbMenuItemStyle("AlbMenuItem_icon_color", InfosType.Color, "Couleur d'icone");
    public static AlbMenuItemStyle BackgroundColor = new AlbMenuItemStyle("AlbMenuItem_color", InfosType.Color, "Couleur de fond du menu item");
    public static AlbMenuItemStyle BtnBackgroundColor = new AlbMenuItemStyle("AlbMenuItem_btn_background_color", InfosType.Color, "Couleur de fond du menu item seulement");
}

public class AlbFullMenuItemData : InfosEnum
{
    public override EnumerationType GetEnumType()
    {
        return EnumerationType.Data;
    }

    public override string GetRefClassName()
    {
        return "AlbFullMenuItem";
    }

    public override MenuType GetMenuType()
    {
        return MenuType.MenuItem;
    }

    public AlbFullMenuItemData(string name, InfosType type, string desc) : base(name, type, desc, Template.Albatre)
    {
    }
}

public class AlbFullMenuItem : MonoBehaviour, IMenu<AlbFullMenuItemStyle, AlbFullMenuItemData>
{
    public RectTransform RectTr { get; set; }
    public DataNode CurrentData { get; set; }
    public bool IsSelected { get; set; }

    public bool IsPopup { get { return false; } }

    public void Init(DataNode pDesc, Transform pParent, Style pStyle)
    {
        RectTr = GetComponent<RectTransform>();
        CurrentData = pDesc;
        RectTr.SetParent(pParent);
        // The label is the first Text found, searching this object before its children.
        GetComponentInChildren<Text>().text = CurrentData.Name;

        Color CIconColor = pStyle.GetColor(AlbMenuItemStyle.IconColor);
        // A colour counts as set when any channel reaches 0.0001. For example, opaque black
        // (0,0,0,1) is applied because alpha is 1, while (0,0,0,0) keeps the label's existing
        // colour.
        if (CIconColor.r >= 0.0001 || CIconColor.g >= 0.0001 || CIconColor.b >= 0.0001 || CIconColor.a >= 0.0001)
            GetComponentInChildren<Text>().color = CIconColor;

        // Transform.Find returns null when the IconWrapper/Icon path is missing, so the prefab
        // must contain it or the next line throws.
        Transform Logo = RectTr.Find("IconWrapper/Icon");
        Logo.GetComponent<Image>().sprite = pStyle.GetSprite(AlbFullMenuItemStyle.Icon);
        // Tints the icon with the same colour and the same unset test that the label uses.
        if (CIconColor.r >= 0.0001 || CIconColor.g >= 0.0001 || CIconColor.b >= 0.0001 || CIconColor.a >= 0.0001)
            Logo.GetComponent<Image>().color = CIconColor;

        Color BackColor = pStyle.GetColor(AlbMenuItemStyle.BtnBackgroundColor);
        // Uses the general background colour when all channels are below 0.0001. Any channel at or
        // above that, as in (1,1,1,0.5), makes the button colour win.
        if(BackColor.r < 0.0001 && BackColor.g < 0.0001 && BackColor.b < 0.0001 && BackColor.a < 0.0001)
        {
            GetComponent<Image>().color = pStyle.GetColor(AlbMenuItemStyle.BackgroundColor);
        }
        else
        {
            GetComponent<Image>().color = BackColor;
        }
    }

    public IEnumerator OnOpen()
    {
        yield break;
    }

    public IEnumerator OnClose()
    {
        try
        {
            // Destroy is deferred to the end of the frame; exceptions are swallowed so the
            // coroutine still ends normally.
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
