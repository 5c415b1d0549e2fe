/*
 * Tints a set of vertex colors with one slot of a SelectableColors palette. When the accessory
 * component initializes, it finds the palette, subscribes to its changes and applies the slot's
 * current color. Changes to other slots are ignored, and OnDestroy unsubscribes.
 */
using UnityEngine;


[AddComponentMenu( "PrivozaSmallBuildings/Building/Accessories/SelectableColorRenderer" )]
public class SelectableColorRenderer : AccessoryComponent
{
	#region Definitions

	public AccessoryRenderer accessoryRenderer; //This is optionnal
	public SelectableColors selectableColors; //This overrides the one found on the accessoryRenderer if any.
	
	public gkVertexColor[] vertexColors;
	public int colorIndex;

	#endregion
	
	/// <summary>
	/// An explicit selectableColors wins; otherwise the palette is the colors of the renderer's
	/// accessory. If neither is found, nothing subscribes and the vertex colors keep their values.
	/// </summary>
	protected override void OnInitializeAccessoryComponent()
	{
		m_rSelectableColors = selectableColors;
		if( m_rSelectableColors == null && accessoryRenderer != null )
		{
			Accessory accessory = accessoryRenderer.Accessory;
			if( accessory != null )
			{
				m_rSelectableColors = accessory.colors;
			}
		}

		if( m_rSelectableColors != null )
		{
			m_rSelectableColors.onColorChange += OnColorChange;
			Color color;
			// TryGetColor fails when colorIndex is at or beyond the slot count, and then nothing
			// is applied until a change for this index arrives.
			if( m_rSelectableColors.TryGetColor( colorIndex, out color ) )
			{
				OnColorChange( color, colorIndex );
			}
		}
	}

	void OnDestroy()
	{
		if( m_rSelectableColors != null )
		{
			m_rSelectableColors.onColorChange -= OnColorChange;
		}
	}
	
	void OnColorChange( Color a_oColor, int a_iColorIndex )
	{
		if( a_iColorIndex == colorIndex )
		{
			foreach( gkVertexColor vc in vertexColors )
			{
				vc.VertexColor = a_oColor;
			}
		}
	}
	
	#region Fields

	SelectableColors m_rSelectableColors;
	
	#endregion
}
