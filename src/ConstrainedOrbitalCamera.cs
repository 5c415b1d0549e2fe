using UnityEngine;

/// <summary>
/// In orbital mode, keeps this object's distance to the target within [DistanceFromTargetMin, DistanceFromTargetMax],
/// moving it along the line to the target.
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/OrbitalMode/ConstrainedOrbitalCamera")]
public class ConstrainedOrbitalCamera : MonoBehaviour
{
	#region Public fields
	public Transform targetObjectTransform;
	#endregion

	#region Interface
	public float DistanceFromTargetMin
	{
		get { return m_fDistanceFromTargetMin; }
		set { m_fDistanceFromTargetMin = value; }
	}

	public float DistanceFromTargetMax
	{
		get { return m_fDistanceFromTargetMax; }
		set { m_fDistanceFromTargetMax = value; }
	}
	#endregion

	#region Private
	[SerializeField] float m_fDistanceFromTargetMin = 5.0f;
	[SerializeField] float m_fDistanceFromTargetMax = 100.0f;

	// The constraint holds in orbital mode only, so it never pulls the camera off a view point.
	void Awake()
	{
		ModeManager.onOrbitalModeBegin += OnOrbitalModeBegin;
		ModeManager.onOrbitalModeEnd += OnOrbitalModeEnd;
		enabled = false;
	}

	void OnDestroy()
	{
		ModeManager.onOrbitalModeBegin -= OnOrbitalModeBegin;
		ModeManager.onOrbitalModeEnd -= OnOrbitalModeEnd;
	}

	void OnOrbitalModeBegin()
	{
		enabled = true;
	}

	void OnOrbitalModeEnd()
	{
		enabled = false;
	}

	void LateUpdate()
	{
		Vector3 l_f3TargetPosition = targetObjectTransform.position;
		Vector3 l_f3Offset = transform.position - l_f3TargetPosition;
		float l_fDistance = l_f3Offset.magnitude;

		// At the target itself there is no direction to move along.
		if (l_fDistance > 0.0f)
		{
			float l_fClampedDistance = Mathf.Clamp(l_fDistance, m_fDistanceFromTargetMin, m_fDistanceFromTargetMax);
			transform.position = l_f3TargetPosition + l_f3Offset * (l_fClampedDistance / l_fDistance);
		}
	}
	#endregion
}
