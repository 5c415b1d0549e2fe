using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Camera/CameraManager")]
public class CameraManager : MonoBehaviour
{
	#region Public fields
	public Camera controlledCamera;
	#endregion

	#region Singleton
	public static CameraManager Instance { get { return ms_oInstance; } }

	static CameraManager ms_oInstance;

	void Awake()
	{
		if (ms_oInstance == null)
		{
			ms_oInstance = this;
			ModeManager.onOrbitalModeBegin += OnOrbitalModeBegin;
		}
		else
		{
			Debug.LogWarning("A singleton can only be instantiated once!");
			Destroy(gameObject);
		}
	}
	#endregion

	#region Interface
	/// <summary>
	/// Moves the camera from its current pose to the view point's pose over the duration; a zero
	/// duration places it at once. A request for the view point already being reached does not
	/// restart the move unless forced. Once reached, the camera stays on the view point while it
	/// moves, until orbital mode begins.
	/// </summary>
	public void GoToViewPoint(CameraViewPoint a_rViewPoint, float a_fDuration, bool a_bForce = false)
	{
		if (!a_bForce && m_bMoving && m_rTargetViewPoint == a_rViewPoint)
		{
			return;
		}

		Transform l_rCameraTransform = controlledCamera.transform;
		m_rTargetViewPoint = a_rViewPoint;
		m_f3StartPosition = l_rCameraTransform.position;
		m_oStartRotation = l_rCameraTransform.rotation;
		m_fDuration = a_fDuration;
		m_fElapsedTime = 0.0f;
		m_bMoving = true;

		if (a_fDuration <= 0.0f)
		{
			UpdateMove(0.0f);
		}
	}
	#endregion

	#region Private
	CameraViewPoint m_rTargetViewPoint;
	Vector3 m_f3StartPosition;
	Quaternion m_oStartRotation;
	float m_fDuration;
	float m_fElapsedTime;
	bool m_bMoving;

	void OnDestroy()
	{
		ModeManager.onOrbitalModeBegin -= OnOrbitalModeBegin;
	}

	// The orbital constraint holds the camera from then on.
	void OnOrbitalModeBegin()
	{
		m_rTargetViewPoint = null;
		m_bMoving = false;
	}

	void Update()
	{
		if (m_rTargetViewPoint != null)
		{
			UpdateMove(Time.deltaTime);
		}
	}

	/// <summary>
	/// The target pose is read every frame, so a view point that moves during or after the
	/// transition is followed.
	/// </summary>
	void UpdateMove(float a_fDeltaTime)
	{
		m_fElapsedTime += a_fDeltaTime;
		float l_fPercent = m_fDuration <= 0.0f ? 1.0f : Mathf.Clamp01(m_fElapsedTime / m_fDuration);

		Transform l_rCameraTransform = controlledCamera.transform;
		Transform l_rTarget = m_rTargetViewPoint.transform;
		l_rCameraTransform.position = Vector3.Lerp(m_f3StartPosition, l_rTarget.position, l_fPercent);
		l_rCameraTransform.rotation = Quaternion.Slerp(m_oStartRotation, l_rTarget.rotation, l_fPercent);

		m_bMoving = l_fPercent < 1.0f;
	}
	#endregion
}
