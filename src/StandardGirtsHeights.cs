/*
 * Computes and stores the standard girt heights for each surface type from the building's shape
 * and dimensions and the girt parameters. The lists are created once on initialize and refilled in
 * place on each shape or dimension change, so a list obtained earlier stays current. A static
 * instance gives other code access to them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Wraps the list so that an array of lists can be serialized by Unity.
/// </summary>
[Serializable]
public class GirtsHeights
{
	public List<float> values = new List<float>();
}

[AddComponentMenu("PrivozaSmallBuildings/Building/WallFrames/StandardGirtsHeights")]
public class StandardGirtsHeights : BuildingShapeAndDimensionsAttribute
{
	#region Start/End Building
	protected override void OnInitialize()
	{
		CreateStandardGirtsHeightsLists();
		UpdateStandardGirtsHeights();
	}
	
	protected override void OnClear()
	{
	}
	
	protected override void OnUpdate()
	{
	}
	#endregion
	
	#region Shape/Dimension Changed
	protected override void OnShapeOrDimensionChange()
	{
		UpdateStandardGirtsHeights();
	}
	#endregion
	
		
	#region Interface
	/// <summary>
	/// Converts the horizontal roof spacing into a distance along the sloped roof surface using the
	/// shape's ratio.
	/// </summary>
	public float RoofSurfaceGirtSpacing { get { return Parameters_Girts.Instance.spaceBetweenGirtOnRoof * ShapeAndDimensions.RoofHorizontalYToRoofSurfaceY; } }
	public float RoofHorizontalGirtSpacing { get { return Parameters_Girts.Instance.spaceBetweenGirtOnRoof; } }
	
	public List<float> GetStandardGirtsHeights(ESurfaceType a_eSurfaceType)
	{
		// The enum value is used as the array index, so it must be below ESurfaceType.Count.
		return m_oStandardGirtsHeightsBySurfaceType[(int)a_eSurfaceType].values;
	}
	#endregion
	
	#region Singleton
	public static StandardGirtsHeights Instance { get { return ms_oInstance; } }

	private static StandardGirtsHeights ms_oInstance;

	protected override void Awake()
	{
		// A new component takes the instance slot. An Awake on the instance itself while playing
		// warns and destroys the object.
		if (ms_oInstance != this)
		{
			ms_oInstance = this;
		}
		else if (Application.isPlaying)
		{
			Debug.LogWarning("A singleton can only be instantiated once!");
			Destroy(gameObject);
			return;
		}
		
		base.Awake();
	}
	
	protected override void Update()
	{
		// The instance is reclaimed on every Update, so the slot stays set even after it has been
		// lost.
		if (ms_oInstance != this)
		{
			ms_oInstance = this;
		}
		
		base.Update();
	}
	#endregion

	#region Private
	[SerializeField]
	[HideInInspector]
	private GirtsHeights[] m_oStandardGirtsHeightsBySurfaceType;
	
	private void CreateStandardGirtsHeightsLists()
	{
		int l_count = (int)(ESurfaceType.Count);
		m_oStandardGirtsHeightsBySurfaceType = new GirtsHeights[l_count];
		
		for (int i = 0; i < l_count; ++i)
		{
			m_oStandardGirtsHeightsBySurfaceType[i] = new GirtsHeights();
		}
	}

	private void UpdateStandardGirtsHeights()
	{
		int l_count = (int)(ESurfaceType.Count);
		for (int l_i = 0; l_i < l_count; ++l_i)
		{
			List<float> l_girtsHeights = m_oStandardGirtsHeightsBySurfaceType[l_i].values;
			// The same list object is cleared and refilled rather than replaced.
			l_girtsHeights.Clear();
			ComputeStandardGirtsHeights((ESurfaceType)l_i, ref l_girtsHeights);
		}
	}
	
	/// <summary>
	/// For walls, the heights go from the start offset up to the smaller of the surface height and
	/// Height minus the end offset. For example, with a start of 0.5, a step of 1, Height 3, an end
	/// offset of 0.2 and surface height 3, the end is 2.8, giving 0.5, 1.5 and 2.5. End walls then
	/// add heights from Height up to the roof height. Roof heights start one spacing up, not at
	/// zero.
	/// </summary>
	private void ComputeStandardGirtsHeights(ESurfaceType a_eSurfaceType, ref List<float> a_oGirtsHeights)
	{
		float l_surfaceHeight = 0;
		
		switch (a_eSurfaceType)
		{
			case ESurfaceType.SideWall:
				l_surfaceHeight = ShapeAndDimensions.Height;
				break;
			case ESurfaceType.EndWall:
				l_surfaceHeight= ShapeAndDimensions.RoofHeightFromBuildingBottom;
				break;
			case ESurfaceType.Roof:
				l_surfaceHeight = ShapeAndDimensions.RoofSurfaceHeight;
				break;
		}
		
		float l_maxGirtsHeight = l_surfaceHeight;
		
		switch (a_eSurfaceType)
		{
			case ESurfaceType.EndWall:
			case ESurfaceType.SideWall:				
				float l_startOffsetFromBaseBottom = Parameters_Girts.Instance.startOffsetFromBaseBottom;
				float l_endGirtsLocalHeight_overTheBase = ShapeAndDimensions.Height - Parameters_Girts.Instance.endOffsetFromBaseTop;
				
				if (l_startOffsetFromBaseBottom <= l_maxGirtsHeight)
				{
					AddGirtsHeights(a_oGirtsHeights, l_startOffsetFromBaseBottom, l_endGirtsLocalHeight_overTheBase, l_maxGirtsHeight, Parameters_Girts.Instance.spaceBetweenGirtOnBase);
				}
				
				if (a_eSurfaceType == ESurfaceType.EndWall)
				{
					float l_startOverTheBaseLocalHeight = ShapeAndDimensions.Height;
					AddGirtsHeights(a_oGirtsHeights, l_startOverTheBaseLocalHeight, l_maxGirtsHeight, Parameters_Girts.Instance.spaceBetweenGirtOverTheBase);
				}
				break;
			case ESurfaceType.Roof:
				float l_roofSurfaceGirtSpacing = RoofSurfaceGirtSpacing;
				AddGirtsHeights(a_oGirtsHeights, l_roofSurfaceGirtSpacing, l_maxGirtsHeight, l_roofSurfaceGirtSpacing);
				break;
		}
	}
	
	private void AddGirtsHeights(List<float> fGirtsHeights, float a_fHeight, float a_fMaxHeight)
	{
		if (a_fHeight <= a_fMaxHeight)
		{
			fGirtsHeights.Add(a_fHeight);
		}
	}
	
	private void AddGirtsHeights(List<float> fGirtsHeights, float a_fBegin, float a_fEnd, float a_fMaxHeight, float a_fStep)
	{
		float l_end = Mathf.Min(a_fMaxHeight, a_fEnd);
		
		AddGirtsHeights(fGirtsHeights, a_fBegin, l_end, a_fStep);
	}
	private void AddGirtsHeights(List<float> fGirtsHeights, float a_fBegin, float a_fEnd, float a_fStep)
	{
		// The step must be above zero for the loop to end. Repeated float addition can drift, so a
		// value meant to land exactly on a_fEnd may be left out.
		for (float l_fHeight = a_fBegin; l_fHeight <= a_fEnd; l_fHeight += a_fStep)
		{
			fGirtsHeights.Add(l_fHeight);
		}
	}
	#endregion
}
