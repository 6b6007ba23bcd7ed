// Stand-in for UnityEngine.TextCore: src/ only imports the namespace, so it holds one internal type.
namespace UnityEngine.TextCore
{
    internal struct FaceInfo { }
}
