// Stand-in for UnityEngine.Camera: an orthographic camera that maps world points to the viewport; nothing is drawn.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect = 9f / 16f;

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3((position.x - p.x) / (2f * orthographicSize * aspect) + 0.5f,
                               (position.y - p.y) / (2f * orthographicSize) + 0.5f,
                               position.z - p.z);
        }
    }

    // Declared only: src/ keeps an array of them.
    public struct Plane { }
}
