// Stands in for Unity UI: only what the game's scripts use.
namespace UnityEngine.UI;

public class Slider : MonoBehaviour
{
    /// <summary>
    /// No clamping to maxValue, unlike Unity.
    /// </summary>
    public float maxValue, value;
}
