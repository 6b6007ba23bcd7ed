// Stand-in for the audio toolkit's ObjectPoolController (global namespace): no pooling, plain Instantiate and Destroy.
using UnityEngine;

public static class ObjectPoolController
{
    public static GameObject Instantiate(GameObject prefab) => Object.Instantiate(prefab);

    public static GameObject Instantiate(GameObject prefab, Vector3 position, Quaternion rotation)
        => Object.Instantiate(prefab, position, rotation);

    public static void Destroy(GameObject obj) => Object.Destroy(obj);
}
