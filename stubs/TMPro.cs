// Stand-in for TextMesh Pro (TMPro): a world-space text holding its string and colour.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        public string text { get; set; }
        public Color color { get; set; } = Color.white;
    }
}
