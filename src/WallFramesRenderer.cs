using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws wall frames as world-space line segments, one pair of points each. Display adds to the
/// current frame's lines; at LateUpdate they become DrawnSegments, the lines of the last frame.
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/Building/WallFrames/WallFramesRenderer")]
public class WallFramesRenderer : MonoBehaviour
{
	#region Singleton
	public static WallFramesRenderer Instance { get { return ms_oInstance; } }

	static WallFramesRenderer ms_oInstance;

	void Awake()
	{
		if (ms_oInstance == null)
		{
			ms_oInstance = this;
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
	/// The segments drawn during the last frame: points 2i and 2i+1 are the ends of segment i.
	/// </summary>
	public List<Vector3> DrawnSegments { get { return m_oDrawnSegments; } }

	/// <summary>
	/// Girts are drawn across their bay, studs as their two vertical edges within each area, and
	/// areas as their outline.
	/// </summary>
	public void Display(BuildingSurface a_rSurface, WallFrameDisplayFilter a_rFilter)
	{
		foreach (InterGirtsArea l_rArea in WallFrames.Instance.GetAllInterGirtsAreas(a_rSurface))
		{
			Transform l_rBayTransform = l_rArea.Bay.transform;
			float l_fLength = l_rArea.Bay.bayLength;

			if (a_rFilter.girts && l_rArea.TopGirt != null)
			{
				float l_fHeight = l_rArea.TopGirt.StandardGirtHeight;
				DrawLine(l_rBayTransform, 0.0f, l_fHeight, l_fLength, l_fHeight);
			}

			if (a_rFilter.studs)
			{
				foreach (Stud l_rStud in l_rArea.Studs.StudsList)
				{
					DrawLine(l_rBayTransform, l_rStud.Anchor.Min, l_rArea.Bottom, l_rStud.Anchor.Min, l_rArea.Top);
					DrawLine(l_rBayTransform, l_rStud.Anchor.Max, l_rArea.Bottom, l_rStud.Anchor.Max, l_rArea.Top);
				}
			}

			if (a_rFilter.interGirtsAreas)
			{
				DrawLine(l_rBayTransform, 0.0f, l_rArea.Bottom, l_fLength, l_rArea.Bottom);
				DrawLine(l_rBayTransform, l_fLength, l_rArea.Bottom, l_fLength, l_rArea.Top);
				DrawLine(l_rBayTransform, l_fLength, l_rArea.Top, 0.0f, l_rArea.Top);
				DrawLine(l_rBayTransform, 0.0f, l_rArea.Top, 0.0f, l_rArea.Bottom);
			}
		}
	}
	#endregion

	#region Private
	List<Vector3> m_oSegmentsBeingDrawn = new List<Vector3>();
	List<Vector3> m_oDrawnSegments = new List<Vector3>();

	void DrawLine(Transform a_rBayTransform, float a_fX1, float a_fY1, float a_fX2, float a_fY2)
	{
		m_oSegmentsBeingDrawn.Add(a_rBayTransform.TransformPoint(new Vector3(a_fX1, a_fY1, 0.0f)));
		m_oSegmentsBeingDrawn.Add(a_rBayTransform.TransformPoint(new Vector3(a_fX2, a_fY2, 0.0f)));
	}

	void LateUpdate()
	{
		List<Vector3> l_oSwap = m_oDrawnSegments;
		m_oDrawnSegments = m_oSegmentsBeingDrawn;
		m_oSegmentsBeingDrawn = l_oSwap;
		m_oSegmentsBeingDrawn.Clear();
	}
	#endregion
}
