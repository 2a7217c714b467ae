/*
 * Declares the Albatre style and data keys for AlbMobMenuItem, and the component that builds this
 * menu item. Init caches the RectTransform, stores the data node and reparents the item. It then
 * writes the node's name into the first Text it finds, and reads nothing from the style. OnOpen
 * ends at once, and OnClose destroys the item's GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class AlbMobMenuItemStyle : InfosEnum
{
    public override EnumerationType GetEnumType()
    {
        return EnumerationType.Style;
    }

    public override string GetRefClassName()
    {
        return "AlbMobMenuItem";
    }

    public override MenuType GetMenuType()
    {
        return MenuType.MenuItem;
    }

    public AlbMobMenuItemStyle(string name, InfosType type, string desc) : base(name, type, desc, Template.Albatre)
    {
    }

    public static AlbMobMenuItemStyle toDefine = new AlbMobMenuItemStyle("AlbMobMenuItem_todefine", InfosType.String, "not defined");
}

public class AlbMobMenuItemData : InfosEnum
{
    public override EnumerationType GetEnumType()
    {
        return EnumerationType.Data;
    }

    public override string GetRefClassName()
    {
        return "AlbMobMenuItem";
    }

    public override MenuType GetMenuType()
    {
        return MenuType.MenuItem;
    }

    public AlbMobMenuItemData(string name, InfosType type, string desc) : base(name, type, desc, Template.Albatre)
    {
    }
}

public class AlbMobMenuItem : MonoBehaviour, IMenu<AlbMobMenuItemStyle, AlbMobMenuItemData>
{
    public RectTransform RectTr { get; set; }
    public DataNode CurrentData { get; set; }
    public bool IsSelected { get; set; }

    public bool IsPopup { get { return false; } }

    public void Init(DataNode pDesc, Transform pParent, Style pStyle)
    {
        RectTr = GetComponent<RectTransform>();
        CurrentData = pDesc;
        // Assumes a RectTransform on this object; SetParent is called on it without a null check.
        RectTr.SetParent(pParent);
        // GetComponentInChildren checks this object before its children, so the name goes to the
        // first Text found; with no Text at all, this line throws.
        GetComponentInChildren<Text>().text = CurrentData.Name;
    }

    public IEnumerator OnOpen()
    {
        yield break;
    }

    public IEnumerator OnClose()
    {
        try
        {
            // Destroy is deferred to the end of the current frame; any exception is swallowed so
            // the coroutine still completes in one step.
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
