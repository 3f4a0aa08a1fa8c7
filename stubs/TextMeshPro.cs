// Stand-in for TextMesh Pro (TMPro), which can't be had here: text components that hold their
// text. Nothing is drawn.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        public string text = "";
    }

    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text = "";
    }
}
