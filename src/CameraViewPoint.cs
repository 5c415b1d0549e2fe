using UnityEngine;

/// <summary>
/// A camera pose: the camera manager moves the controlled camera to this transform's position and
/// rotation.
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/Camera/CameraViewPoint")]
public class CameraViewPoint : MonoBehaviour
{
}
