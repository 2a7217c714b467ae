/*
 * Holds the scene-wide canvas, camera manager and world manager in a singleton that Awake sets,
 * plus a camera accessor and a raycast against flat terrain.
 */
using UnityEngine;

public class BaseApplication : MonoBehaviour
{
    private static BaseApplication mInstance;

    public Canvas MainCanvas;
    public CameraManager CameraMgr;
    public WorldManager WorldMng;

    private void Awake()
    {
        mInstance = this;
    }

    public static BaseApplication GetInstance()
    {
        return mInstance;
    }
}

public class CameraManager : MonoBehaviour
{
    public Camera GetCamera()
    {
        return GetComponent<Camera>();
    }
}

public class WorldManager : MonoBehaviour
{
    public float TerrainHeight;

    public bool RaycastOnTerrain(Ray pRay, out Vector3 pPoint)
    {
        // Intersects the ray with the plane y = TerrainHeight: for an origin y of 100, a direction
        // y of -0.5 and a height of 0, the distance is 200; a ray heading away from the plane
        // gives a negative distance and no hit.
        float lDistance = (TerrainHeight - pRay.origin.y) / pRay.direction.y;
        pPoint = lDistance > 0 ? pRay.origin + pRay.direction * lDistance : Vector3.zero;
        return lDistance > 0;
    }
}
