using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The wall frames of the building: for each surface, one BayFrames per bay, holding its girts
/// and the areas between them.
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/Building/WallFrames/WallFrames")]
public class WallFrames : MonoBehaviour
{
	#region Singleton
	public static WallFrames Instance { get { return ms_oInstance; } }

	static WallFrames ms_oInstance;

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
	/// Rebuilds every bay's frames. Heights are in the surface origin's space, whose bottom is 0
	/// and whose top is the surface polygon's height.
	/// </summary>
	public void Initialize()
	{
		m_oBayFramesBySurface.Clear();
		foreach (BuildingSurface l_rSurface in BuildingSurfaces.Instance.Surfaces)
		{
			List<float> l_oGirtsHeights = StandardGirtsHeights.Instance.GetStandardGirtsHeights(l_rSurface.surfaceType);
			float l_fSurfaceTop = l_rSurface.Polygon.ComputeLocalHeight();
			List<BayFrames> l_oBayFramesList = new List<BayFrames>();

			foreach (BuildingSurfaceBay l_rBay in l_rSurface.Bays.BayList)
			{
				BayFrames l_oBayFrames = new BayFrames(l_rSurface, l_rBay);
				l_oBayFrames.Initialize(l_oGirtsHeights, 0.0f, l_fSurfaceTop);
				l_oBayFramesList.Add(l_oBayFrames);
			}

			m_oBayFramesBySurface[l_rSurface] = l_oBayFramesList;
		}
	}

	/// <summary>
	/// The areas of every bay of the surface, bay by bay from the bottom up; empty before
	/// Initialize.
	/// </summary>
	public List<InterGirtsArea> GetAllInterGirtsAreas(BuildingSurface a_rSurface)
	{
		List<InterGirtsArea> l_oAreas = new List<InterGirtsArea>();
		List<BayFrames> l_oBayFramesList;
		if (m_oBayFramesBySurface.TryGetValue(a_rSurface, out l_oBayFramesList))
		{
			foreach (BayFrames l_oBayFrames in l_oBayFramesList)
			{
				l_oAreas.AddRange(l_oBayFrames.InterGirtsAreas.InterGirtsAreaList);
			}
		}
		return l_oAreas;
	}
	#endregion

	#region Private
	Dictionary<BuildingSurface, List<BayFrames>> m_oBayFramesBySurface = new Dictionary<BuildingSurface, List<BayFrames>>();
	#endregion
}
