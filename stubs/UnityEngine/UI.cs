// Stand-in for Unity's UI: the Slider and the Text the game reads and writes.
namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float minValue;
        public float maxValue = 1f;
        public float value;
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }
}
