// Replacement for the gk framework's gkButtonRenderer_VertexColorComponentIntensity, written from this project's callers (only switched on and off).
using UnityEngine;

public class gkButtonRenderer_VertexColorComponentIntensity : MonoBehaviour
{
}
