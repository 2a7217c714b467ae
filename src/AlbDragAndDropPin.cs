/*
 * Lets the user drag a UI icon onto a 3D map. While the pointer is right of screen x 480, the icon
 * turns invisible and a world pin follows the terrain under the pointer. The pin is made on first
 * use from the "DragPin" resource, by OnBeginDrag or SetWorldPosition. Update turns the pin to
 * match the camera, caps its on-screen size and, when not dragging, keeps the icon over it. A drop
 * outside UI reports the pin position through OnPositionSet; a drop over UI sends the icon back to
 * its start.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AlbDragAndDropPin : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    /// <summary>
    /// Screen-pixel length that 44 world units along the camera's right axis may span at the pin
    /// before Update shrinks it.
    /// </summary>
    private const float TARGET_SCREEN_SIZE = 11f;

    private RectTransform rectTr;
    private Vector2 startPos;
    private Image img;
    public bool Activate = true;
    private Color transparent = new Color(1, 1, 1, 0);
    private Camera cam;
    private bool dragging = false;

    private GameObject ObjOnMap;

    public UnityAction<Vector3> OnPositionSet;

    private void Awake()
    {
        cam = BaseApplication.GetInstance().CameraMgr.GetCamera();
        rectTr = GetComponent<RectTransform>();
        img = GetComponent<Image>();
        // Home position read once in Awake; OnEndDrag and Reset put the icon back here.
        startPos = rectTr.anchoredPosition;
    }

    private void Update()
    {
        if (ObjOnMap != null)
        {
            Vector3 camForward = cam.transform.forward;
            // The pin's apparent size is taken as the pixel length of this 44-unit offset once it
            // is projected to the screen.
            Vector3 camRight = cam.transform.right * 44;
            // Looking at a point one unit along the camera's forward axis gives the pin the same
            // facing as the camera.
            Vector3 lookPos = ObjOnMap.transform.position + camForward;
            ObjOnMap.transform.LookAt(lookPos);
            transform.localScale = Vector3.one;

            Vector3 screenCenter = cam.WorldToScreenPoint(ObjOnMap.transform.position);
            float dist = (cam.WorldToScreenPoint(ObjOnMap.transform.position + camRight) - screenCenter).magnitude;
            // Example: if 44 units span 22 pixels, ratio is 2 and the pin scale becomes 0.5. At 11
            // pixels or less the pin keeps the scale it already has.
            if (dist > TARGET_SCREEN_SIZE)
            {
                float ratio = Mathf.Max(dist / TARGET_SCREEN_SIZE, 1.0f);
                ObjOnMap.transform.localScale = transform.localScale / ratio;
            }
            // During a drag the pointer deltas move the icon; only afterwards does it follow the
            // pin.
            if (!dragging && ObjOnMap.activeSelf)
            {
                Vector3 anchorPos = RectTransformUtility.WorldToScreenPoint(this.cam, ObjOnMap.transform.position);
                rectTr.anchoredPosition3D = anchorPos;

                //Fix anchor on screen
                RectTransform cRect = ((RectTransform)rectTr.parent);
                Vector3[] fourCornersArray = new Vector3[4];
                cRect.GetWorldCorners(fourCornersArray);
                // The parent's bottom-left world corner (index 0 of GetWorldCorners) is
                // subtracted, so the position is measured from that corner instead of the screen
                // origin.
                rectTr.anchoredPosition = anchorPos - fourCornersArray[0];
            }
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!Activate)
        {
            return;
        }
        if (ObjOnMap == null)
        {
            // The pin is created hidden and given the icon's sprite texture; it appears only once
            // OnDrag sees the pointer past x 480.
            ObjOnMap = GameObject.Instantiate(Resources.Load<GameObject>("DragPin"));
            ObjOnMap.GetComponentInChildren<Renderer>().material.mainTexture = img.sprite.texture;
            ObjOnMap.SetActive(false);
        }
        dragging = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!Activate)
        {
            return;
        }
        rectTr.anchoredPosition += eventData.delta;
        // A pointer right of screen x 480 counts as over the map; to the left the icon is visible
        // again and the pin is hidden.
        if (eventData.position.x > 480)
        {
            img.color = transparent;
            ObjOnMap.SetActive(true);
            Ray ray = cam.ScreenPointToRay(eventData.position);
            BaseApplication.GetInstance().WorldMng.RaycastOnTerrain(ray, out Vector3 worldpos);
            // The pin takes whatever worldpos the terrain raycast writes out.
            ObjOnMap.transform.position = worldpos;

        }
        else
        {
            img.color = Color.white;
            
            ObjOnMap.SetActive(false);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!Activate)
        {
            return;
        }

        dragging = false;
        // The layer is 0 only while the over-UI test runs, then set back to 5, Unity's built-in UI
        // layer.
        gameObject.layer = 0;
        if (Utils.PositionIsOverUIObject(eventData.position, false))
        {
            rectTr.anchoredPosition = startPos;
        }
        else
        {
            // The pin's last placed position is reported. OnDrag moves the pin only while the
            // pointer is past x 480.
            OnPositionSet?.Invoke(ObjOnMap.transform.position);
        }
        gameObject.layer = 5;
    }

    /// <summary>
    /// Places the pin from code and hides the icon; a pin made here does not get the sprite
    /// texture.
    /// </summary>
    public void SetWorldPosition(Vector3 pos)
    {
        if (ObjOnMap == null)
        {
            ObjOnMap = GameObject.Instantiate(Resources.Load<GameObject>("DragPin"));
            ObjOnMap.SetActive(false);
        }
        ObjOnMap.SetActive(true);
        ObjOnMap.transform.position = pos;
        img.color = transparent;
    }

    public void Reset()
    {
        rectTr.anchoredPosition = startPos;
        img.color = Color.white;
        // Unity destroys the object at the end of the frame, after which ObjOnMap compares equal
        // to null and the next drag builds a new pin.
        Destroy(ObjOnMap);
    }

    private void OnDestroy()
    {
        Destroy(ObjOnMap);
    }

    public void SetVisibilityOnMap(bool activate)
    {
        if (ObjOnMap != null)
        {
            // Only the pin's first child is toggled, so the root stays active and Update keeps
            // placing and scaling it.
            ObjOnMap.transform.GetChild(0).gameObject.SetActive(activate);
        }
    }
}
