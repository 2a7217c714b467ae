/*
 * Lazily creates one host object the first time GetInstance is called, or again once that object
 * is destroyed, so static code can start coroutines.
 */
using UnityEngine;

public class CoroutineObject : MonoBehaviour
{
    private static CoroutineObject mInstance;

    public static CoroutineObject GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new GameObject("CoroutineObject").AddComponent<CoroutineObject>();
        }
        return mInstance;
    }
}
