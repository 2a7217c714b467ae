/*
 * Declares what a menu must do: build from a data node under a parent with a style, open and close
 * as coroutines, and select or deselect nodes.
 */
using System.Collections;
using UnityEngine;

public interface IMenu<out TStyle, out TData> where TStyle : InfosEnum where TData : InfosEnum
{
    RectTransform RectTr { get; set; }
    DataNode CurrentData { get; set; }
    bool IsSelected { get; set; }
    bool IsPopup { get; }

    void Init(DataNode pDesc, Transform pParent, Style pStyle);
    IEnumerator OnOpen();
    IEnumerator OnClose();
    void Select(DataNode pNode);
    void Deselect(DataNode pNode);
}
