/*
 * SelectableColor holds one slot: its chosen index into a ColorsParameters list and the color that
 * index gives. SelectableColors owns the slots and builds or rebinds them in Initialize from the
 * parameter list a subclass supplies. SetColor raises onColorChange only when a slot's color
 * really changes. Only the chosen indices are serialized, so Initialize must run again after
 * loading before parameters and colors are usable.
 */
using System.Collections.Generic;
using System;
using UnityEngine;



[Serializable()]
public class SelectableColor
{
    #region PublicInterface

    #region ColorParameters

    public string ColorReference
    {
        get { return m_rColorsParameters.ColorsList[m_iColorValueIndex].reference; }
    }

    #endregion

    public Color Color
    {
        get { return m_oColor; }
    }

    public int ColorValueIndex
    {
        get { return m_iColorValueIndex; }
    }

    /// <summary>
    /// Without parameters it returns false and keeps the old index; otherwise it stores the index
    /// even when the color stays the same, and returns whether the color changed.
    /// </summary>
    public bool SetColor( int a_iColorValueIndex )
    {
        if( m_rColorsParameters == null)
        {
            return false;
        }
        m_iColorValueIndex = a_iColorValueIndex;
        return SetColor( m_rColorsParameters.GetColor( a_iColorValueIndex ) );
    }

    //Should be called by its owner (SelectableColors)
    public void Initialize( ColorsParameters a_rColorParameters )
    {
        m_rColorsParameters = a_rColorParameters;
    }

    #endregion

    #region PrivateImplemenation

    //This parameters are not accessible to serialization because this is not an embeded info.
    //(it will be validated/setted, through a function by its owner.
    private ColorsParameters m_rColorsParameters;

    private Color m_oColor = new Color();
    private bool m_bColorHasBeenInitialized;

    [HideInInspector][SerializeField]
    private int m_iColorValueIndex;

    private bool SetColor( Color a_oColor )
    {
        // The first call always counts as a change because the flag starts false, so a freshly
        // loaded slot reports its color even if it equals the default.
        bool s_bColorHasChanged = m_oColor != a_oColor || !m_bColorHasBeenInitialized;
        if( s_bColorHasChanged )
        {
            m_oColor = a_oColor;
            m_bColorHasBeenInitialized = true;
        }
        return s_bColorHasChanged;
    }
    #endregion
}

[AddComponentMenu("PrivozaSmallBuildings/Building/Colors/SelectableColors")]
public abstract class SelectableColors : AccessoryComponent
{
	#region PublicInterfaceTypes

	//Triggered after a color changed.
	public Action<Color, int> onColorChange;

	#endregion
	
    #region abstract method

	public abstract List<ColorsParameters> GetColorParametersList( bool a_bFiltered );

    #endregion

	#region PublicInterface
	
	[HideInInspector][SerializeField]
	private List<SelectableColor> m_oColors = new List<SelectableColor>();

	/// <summary>
	/// The getter builds a new list on each call. The setter applies values in order, so the first
	/// value goes to slot 0, the second to slot 1, and so on, each able to raise onColorChange.
	/// </summary>
	public List<int> ColorValueIndices
	{
		get
		{
			List<int> s_oColorValueIndices = new List<int>();
			
			foreach( SelectableColor color in m_oColors )
			{
				s_oColorValueIndices.Add( color.ColorValueIndex );
			}
			
			return s_oColorValueIndices;
		}
		set
		{
			int i = 0;
			foreach( int s_ColorValueIndice in value )
			{
				SetColor( i, s_ColorValueIndice );
				i++;
			}
		}
	}

	/// <summary>
	/// Reports white and false when the index is at or beyond the slot count.
	/// </summary>
	public bool TryGetColor( int a_iColorIndex, out Color a_oColor )
	{
		a_oColor = Color.white;

		if( m_oColors != null && m_oColors.Count > a_iColorIndex)
		{
			a_oColor = GetColor( a_iColorIndex );
			return true;
		}
		return false;
	}

	public bool TryGetColorReference( int a_iColorIndex, out string a_oColorReference )
	{
		a_oColorReference = string.Empty;
		if( m_oColors != null && m_oColors.Count > a_iColorIndex)
		{
			a_oColorReference = m_oColors[a_iColorIndex].ColorReference;
			return true;
		}
		return false;
	}
	
	public Color GetColor( int a_iColorIndex )
	{
		return m_oColors[a_iColorIndex].Color;
	}

	public int GetColorValueIndex( int a_iColorIndex )
	{
		return m_oColors[a_iColorIndex].ColorValueIndex;
	}

	public void SetColor( int a_iColorIndex, int a_iColorValueIndex )
	{
		SelectableColor selectableColor = m_oColors[a_iColorIndex];
		
		bool colorHasChanged = selectableColor.SetColor( a_iColorValueIndex );

		// Listeners hear only real changes, and they get the new color with the slot index.
		if( colorHasChanged && onColorChange != null )
		{
			onColorChange( selectableColor.Color, a_iColorIndex );
		}
	}

	#endregion

    #region PrivateImplementation

	//Initialisez colors acording to current color parameters list
	//a_bRefreshColors : forces the colors Reference list to be updated as well
    protected void Initialize( bool a_bRefreshColors, bool a_bResetSelectedIndex )
    {
        //Save current state if needed
        List<ColorsParameters> s_oColorParametersList = GetColorParametersList( false );
		// Keeps the old slot objects so their chosen indices can be restored after the list is
		// rebuilt.
		List<SelectableColor> s_oSavedList = new List<SelectableColor>();
		s_oSavedList.AddRange( m_oColors );

        //Initialize list only if needed
		if( a_bRefreshColors )
		{
			// A refresh gives a fresh slot for each parameter entry; without it the existing slots
			// are rebound in place.
			m_oColors.Clear();
			
			for( int i=0, s_iSize=s_oColorParametersList.Count; i<s_iSize; i++ )
			{
				SelectableColor selectableColor = new SelectableColor();
				m_oColors.Add( selectableColor );
			}
		}

		int j=0;
		foreach( SelectableColor selectableColor in m_oColors )
		{
            //Get newly valuated refColorsParameters
            ColorsParameters refColorsParameters = s_oColorParametersList[j];

            //Initialize color componant
			selectableColor.Initialize( refColorsParameters );
			
			//Compute color index
			int colorValueIndex = 0;
			if( !a_bResetSelectedIndex )
            {
                if( j < s_oSavedList.Count)
                {
                    // The saved index is clamped into the new color list. Example: a saved index
                    // of 5 against a list of 3 colors becomes 2. A reset, or a slot with no saved
                    // match, uses 0.
                    colorValueIndex = Mathf.Clamp( s_oSavedList[j].ColorValueIndex, 0, refColorsParameters.ColorsList.Count-1 );
                }
            }
			// Each slot's color is set here, so onColorChange fires for every slot whose color
			// changed, and for every slot on its first call after a load.
			SetColor( j, colorValueIndex );
			
			j++;
		}
	}

	#endregion
}
