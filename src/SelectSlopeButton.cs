/*
 * Lets the user cycle the building's roof slope through the options of the selected size category.
 * Each press advances the index, wrapping around, and the chosen slope is written to
 * BuildingShapeAndDimensions, shown as a percentage and marked by rotating the button. The button
 * hides itself when the category offers fewer than two slopes, and it re-reads the list whenever
 * the size category or parapet changes.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DimensionMode/SelectSlopeButton")]
public class SelectSlopeButton : MonoBehaviour
{
	public gkTextMeshColor slopeTextMesh;
	public Renderer buttonRenderer;

	private gkButton m_rButton;
	private int m_iCurrentSlopeIndex;

	public int SlopeIndex
	{
		get { return m_iCurrentSlopeIndex; }
		set
		{
			// Setting the same index does no work; a new index re-applies the slope immediately.
			if (m_iCurrentSlopeIndex != value)
			{
				m_iCurrentSlopeIndex = value;
				UpdateSlopeDependencies();
			}
		}
	}

	private void Start () 
	{
		m_rButton = GetComponent<gkButton>();
		m_rButton.onDown += OnDown;

		// Subscribing in Start assumes both singletons exist by then.
		SizeCategory.Instance.onSizeCategorySelection += OnSizeCategorySelection;
		BuildingShapeAndDimensions.Instance.onParapetChange += OnParapetChange;
	}

	private void OnDestroy()
	{
		m_rButton.onDown -= OnDown;

		SizeCategory.Instance.onSizeCategorySelection -= OnSizeCategorySelection;
		if(BuildingShapeAndDimensions.Instance != null)
		{
			BuildingShapeAndDimensions.Instance.onParapetChange -= OnParapetChange;
		}
	}

	private void OnSizeCategorySelection()
	{
		OnSlopeAvailableChange();
	}

	private void OnParapetChange()
	{
		OnSlopeAvailableChange();
	}

	private void OnSlopeAvailableChange()
	{
		var slopes = SizeCategory.Instance.SelectedSizeCategoryParameters.RoofSlopes;
		var slopeCount = slopes.Count;
		// Visibility is rechecked on each change, but the slope is re-applied either way, clamped
		// to the new list.
		if(slopeCount>1)
		{
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}

		UpdateSlopeDependencies();
	}
	
	private void OnDown()
	{
		CycleSlope();
	}

	private void CycleSlope()
	{		
		var slopes = SizeCategory.Instance.SelectedSizeCategoryParameters.RoofSlopes;
		var slopeCount = slopes.Count;
		
		m_iCurrentSlopeIndex ++;
		// Wraps around; for example, with 3 slopes, index 2 becomes 3 and then 0. At least one
		// slope is needed here, which the visible button implies since it hides below two.
		m_iCurrentSlopeIndex = m_iCurrentSlopeIndex % slopeCount;
		
		UpdateSlopeDependencies();
	}
	
	private void UpdateSlopeDependencies()
	{
		var slopes = SizeCategory.Instance.SelectedSizeCategoryParameters.RoofSlopes;
		var slopeCount = slopes.Count;
		// Clamping covers an index left over from a longer list; for example, index 4 with 3
		// slopes uses index 2.
		var index = Mathf.Clamp(m_iCurrentSlopeIndex,0,slopeCount-1);
		var slope = slopes[index];

		slopeTextMesh.SetText(slope+"%");
		
		var buildingShapeAndDimensions = BuildingShapeAndDimensions.Instance;
		buildingShapeAndDimensions.RoofSlope = slope;
		
		// The last slope tilts the button 60 degrees about z, and every other slope leaves it
		// flat.
		var angle = index>=slopeCount-1?60f: 0f;
		buttonRenderer.transform.localRotation = Quaternion.Euler(0,0f,angle);
	}	
}
