/*
 * Sorts the vertices of a pillar model into eight groups, an outer and an inner set for each of
 * four corners. Each group gets a corner origin on a unit square centred at zero. The two
 * overrides classify a vertex by the signs of x and y and by whether |x| reaches 0.5, and map a
 * group index back to its corner origin.
 */
using UnityEngine;

[System.Serializable]
public abstract class PillarMeshCreator : GroupedVertexMeshCreator
{
	//#############################################################################################
	// BEGIN PROTECTED 
	//#############################################################################################

	//------------------------------------------------------------------------------------------------------------------
	// enums 
	//------------------------------------------------------------------------------------------------------------------
	public enum EPillarOriginType
	{
		/// <summary>
		/// The order matches the first four vertex groups and the origin table, which the modulo in
		/// GetPillarOriginType relies on.
		/// </summary>
		TopLeft,
        TopRight,
		BottomLeft,
        BottomRight,

        Count
	}

    public enum EPillarVertexGroup
    {
        /// <summary>
        /// Extern groups come first and intern groups repeat the same corner order, so index % 4
        /// gives the corner for both.
        /// </summary>
        TopLeftExtern,
        TopRightExtern,
        BottomLeftExtern,
        BottomRightExtern,

        TopLeftIntern,
        TopRightIntern,
        BottomLeftIntern,
        BottomRightIntern,

        Count
    }
	//------------------------------------------------------------------------------------------------------------------
	// protected methods 
	//------------------------------------------------------------------------------------------------------------------
    protected int GetVertexGroupIndex( EPillarVertexGroup a_ePillarVertexGroup )
    {
        // The enum value is the group index, 0 to 7.
        return (int)a_ePillarVertexGroup;
    }

	//#############################################################################################
	// BEGIN PRIVATE 
	//#############################################################################################

    private static Vector3[] mc_oVertexGroupOrigins = new Vector3[] { new Vector3(-0.5f, 0.5f, 0), new Vector3(0.5f, 0.5f, 0), new Vector3(-0.5f, -0.5f, 0), new Vector3(0.5f, -0.5f, 0) };

    

    //------------------------------------------------------------------------------------------------------------------
    // Overidden methods
    //------------------------------------------------------------------------------------------------------------------
    protected override int ChooseVertexGroupIndex( Vector3 a_f3Vertex )
    {
        return GetVertexGroupIndex( ChooseVertexGroup( a_f3Vertex ) );
    }

    protected override Vector3 GetVertexGroupOrigin( int a_iVertexGroupIndex )
    {
        EPillarVertexGroup ePillarVertexGroup = GetVertexGroup( a_iVertexGroupIndex );
        return GetPillarOrigin( ePillarVertexGroup );
    }

    //------------------------------------------------------------------------------------------------------------------
    // private  methods 
    //------------------------------------------------------------------------------------------------------------------
    
    private EPillarVertexGroup ChooseVertexGroup( Vector3 a_f3Vertex )
    {
        const float f2Half = 0.5f;
        // Zero counts as positive on both axes, and z is ignored.
        bool bXIsPositive = a_f3Vertex.x >= 0;
        bool bXIsNegative = !bXIsPositive;
        bool bYIsPositive = a_f3Vertex.y >= 0;
        bool bYIsNegative = !bYIsPositive;

        


        // A vertex is outer when |x| is at least 0.5, whatever its y. For example, (-0.6, 0.2) is
        // TopLeftExtern (0) and (0.3, -0.1) is BottomRightIntern (7).
        bool bIsAtExtern = Mathf.Abs( a_f3Vertex.x ) >= f2Half;
        bool bIsAtIntern = !bIsAtExtern;

        EPillarVertexGroup ePillarVertexGroup = EPillarVertexGroup.TopLeftExtern;

        // The eight branches cover every combination of signs and extern/intern, so each vertex
        // matches exactly one and the initial value is always overwritten.
        if( bYIsPositive && bXIsNegative && bIsAtExtern )
        {
            ePillarVertexGroup = EPillarVertexGroup.TopLeftExtern;
        }
        else if( bYIsPositive && bXIsPositive && bIsAtExtern )
        {
            ePillarVertexGroup = EPillarVertexGroup.TopRightExtern;
        }
        else if( bYIsPositive && bXIsNegative && bIsAtIntern )
        {
            ePillarVertexGroup = EPillarVertexGroup.TopLeftIntern;
        }

        else if( bYIsPositive && bXIsPositive && bIsAtIntern )
        {
            ePillarVertexGroup = EPillarVertexGroup.TopRightIntern;
        }

        else if( bYIsNegative && bXIsNegative && bIsAtExtern )
        {
            ePillarVertexGroup = EPillarVertexGroup.BottomLeftExtern;
        }
        else if( bYIsNegative && bXIsPositive && bIsAtExtern )
        {
            ePillarVertexGroup = EPillarVertexGroup.BottomRightExtern;
        }
        else if( bYIsNegative && bXIsNegative && bIsAtIntern )
        {
            ePillarVertexGroup = EPillarVertexGroup.BottomLeftIntern;
        }
        else if( bYIsNegative && bXIsPositive && bIsAtIntern )
        {
            ePillarVertexGroup = EPillarVertexGroup.BottomRightIntern;
        }

        return ePillarVertexGroup;
    }

    private EPillarVertexGroup GetVertexGroup( int a_iVertexGroupIndex )
    {
        // Expects an index from 0 to 7, as produced by ChooseVertexGroupIndex.
        return (EPillarVertexGroup)a_iVertexGroupIndex;
    }


    private Vector3 GetPillarOrigin( EPillarVertexGroup a_eVertexGroup )
    {
        return mc_oVertexGroupOrigins[ (int)GetPillarOriginType( a_eVertexGroup ) ];
    }

    private EPillarOriginType GetPillarOriginType( EPillarVertexGroup a_eVertexGroup )
    {
        // The extern and intern groups of one corner share an origin: TopRightIntern is 5, and 5 %
        // 4 = 1, which is TopRight with origin (0.5, 0.5, 0).
        return (EPillarOriginType)( (int)a_eVertexGroup % (int)EPillarOriginType.Count );
    }
}
