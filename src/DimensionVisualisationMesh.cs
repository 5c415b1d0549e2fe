/*
 * Places the parts of a dimension arrow (two heads, a body, a value label and a corner marker) for
 * the building's width, length or height, and writes the measured size as text. It redraws on
 * shape or dimension changes and whenever the inspector parameters differ from the last copy
 * applied. UpdateDimension takes start, end and border direction from the shared
 * BuildingShapeAndDimensions instance. UpdateArrow then positions and scales each assigned part,
 * correcting positions and body scale for scaleTransform.
 */
using UnityEngine;


[ExecuteInEditMode, AddComponentMenu("PrivozaSmallBuildings/Building/Mesh/DimensionsVisualisations/DimensionVisualisationMesh")]
public class DimensionVisualisationMesh : BuildingShapeAndDimensionsAttribute
{
	//------------------------------------------------------------------------------------------------------------------
	// Inspector
	//------------------------------------------------------------------------------------------------------------------
    public Transform    arrowHeadStart;
    public Transform    arrowHeadEnd;
    public Transform    arrowBody;
    public Transform    valueLabel;
	
    public Transform    beginCorner;

    public gkTextMeshColor valueText;

	[System.Serializable]
	public class Parameters
	{
        public EDimensionType   dimensionType;

		public float            arrowBodyThickness      = 1;
        public float            arrowHeadThickness      = 1;
        public float            arrowOffsetFromBorder   = 1;
        public bool             centerValueLabel        = true;
        public float            valueLabelOffset;


		/// <summary>
		/// EqualTo and CopyTo cover the same five fields, so after CopyTo the two objects compare
		/// equal.
		/// </summary>
		public bool EqualTo( Parameters a_rParameters )
		{
            return arrowBodyThickness == a_rParameters.arrowBodyThickness &&
                    arrowHeadThickness == a_rParameters.arrowHeadThickness &&
                    arrowOffsetFromBorder == a_rParameters.arrowOffsetFromBorder &&
                    centerValueLabel == a_rParameters.centerValueLabel &&
                    valueLabelOffset == a_rParameters.valueLabelOffset;
		}

		public void CopyTo( Parameters a_rParameters )
		{
            a_rParameters.arrowBodyThickness = arrowBodyThickness;
            a_rParameters.arrowHeadThickness = arrowHeadThickness;
            a_rParameters.arrowOffsetFromBorder = arrowOffsetFromBorder;
            a_rParameters.centerValueLabel = centerValueLabel;
            a_rParameters.valueLabelOffset = valueLabelOffset;
		}
	};

	public Parameters	parameters;

    public Transform localTransform;
    public Transform scaleTransform;

	//------------------------------------------------------------------------------------------------------------------
	// Private properties
	//------------------------------------------------------------------------------------------------------------------
	[SerializeField, HideInInspector] private Parameters m_oLastParameters;


    //------------------------------------------------------------------------------------------------------------------
	// Methods
	//------------------------------------------------------------------------------------------------------------------
	protected override void OnUpdate()
	{
        if( !parameters.EqualTo( m_oLastParameters ) )
		{
			UpdateDimension();
			// Copied after the redraw so the next update finds them equal and does not redraw
			// again.
			parameters.CopyTo( m_oLastParameters );
		}
	}

    protected override void OnShapeOrDimensionChange()
	{
		UpdateDimension();
	}

    
	
    private void UpdateDimension()
	{
        // Reads the shared instance rather than this component's own ShapeAndDimensions property.
        BuildingShapeAndDimensions shapeDim = BuildingShapeAndDimensions.Instance;
		

        // Compute start and end
        Vector3 start = Vector3.zero;
        Vector3 end = Vector3.zero;
        Vector3 borderNormal = Vector3.zero;

        float distance = 0;

        Vector3 halfExtent = shapeDim.BaseExtent;
        Vector3 size = shapeDim.BaseSize;
	
        switch( parameters.dimensionType )
        {
            case EDimensionType.Width:
                    // Width spans the z axis from -halfExtent.x to +halfExtent.x, but the label shows
                    // size.x. For example, a halfExtent.x of 2.5 gives ends at z -2.5 and 2.5.
                    start    = new Vector3( 0, 0, -halfExtent.x );
                    end      = new Vector3( 0, 0, halfExtent.x  );
                    borderNormal = Vector3.right ;
                    distance = size.x;
                    break;
            // Length runs along z from 0 to size.z at the +x border. For size.z 6 the arrow spans
            // z 0 to 6, and the label shows size.z.
            case EDimensionType.Length:
                    start    = new Vector3( halfExtent.x, 0, 0      );
                    end      = new Vector3( halfExtent.x, 0, size.z );
                    borderNormal = Vector3.right ;
                    distance = size.z;
                    break;

            // Height is also laid along z, from 0 to size.y, at the same x border.
            case EDimensionType.Height:
                    start    = new Vector3( halfExtent.x, 0, 0      );
                    end      = new Vector3( halfExtent.x, 0, size.y );
                    borderNormal = Vector3.right ;
                    distance = size.y;
                    break;
        }
		

        // Every case uses +x as the border direction, so the arrow is pushed outward along x by
        // arrowOffsetFromBorder.
        UpdateArrow( start, end, borderNormal );


        if( valueText != null )
        {
            valueText.SetText( DimensionUtility.MetersToString_CentimetersPrecison( distance ) );
        }
	}

    private void UpdateArrow( Vector3 a_f3Start, Vector3 a_f3End, Vector3 a_f3OffsetFromBorderNormal )
	{
        if( beginCorner != null )
        {
            beginCorner.localPosition = a_f3Start;
        }

        // positioning
        Vector3 diff = ( a_f3End - a_f3Start ).normalized;
        float distance = ( a_f3End - a_f3Start ).magnitude;
        float halfDistance = distance * 0.5f;

        // Values
		float arrowHeadWidth = parameters.arrowHeadThickness;
        float arrowHeadHeight = parameters.arrowHeadThickness;
        float halfHeight = parameters.arrowHeadThickness * 0.5f;
        float arrowBodyWidth = parameters.arrowBodyThickness;
        // The body fills the gap between the heads. With distance 6 and head thickness 1, the body
        // is 4 long and centred at 3, and the heads are centred at 0.5 and 5.5.
        float arrowBodyHeight = distance - 2.0f * arrowHeadHeight;

        Vector3 arrowHeadScale = new Vector3( arrowHeadWidth, 1, arrowHeadHeight );

        Vector3 offset = a_f3OffsetFromBorderNormal * parameters.arrowOffsetFromBorder;


        // Movement
        if( arrowBody != null )
        {
            SetLocalPosition( arrowBody, a_f3Start + diff * halfDistance + offset );
            SetLocalScale( arrowBody, new Vector3( arrowBodyWidth, 1, arrowBodyHeight ) );
        }

        if( arrowHeadStart != null )
        {
            SetLocalPosition( arrowHeadStart, a_f3Start + diff * halfHeight + offset );
            arrowHeadStart.localScale = arrowHeadScale;
        }

        if( arrowHeadEnd != null )
        {
            SetLocalPosition( arrowHeadEnd, a_f3End - diff * halfHeight + offset );
            arrowHeadEnd.localScale = arrowHeadScale;
        }

        if( valueLabel != null )
        {
            Vector3 labelPos;

            if( parameters.centerValueLabel )
            {
                // A centred label sits at the midpoint, shifted by valueLabelOffset along the
                // arrow; otherwise the offset is measured from start. Distance 6 and offset 0.5
                // give 3.5 or 0.5.
                labelPos = a_f3Start + diff * ( halfDistance + parameters.valueLabelOffset );
            }
            else
            {
                labelPos = a_f3Start + diff * parameters.valueLabelOffset;
            }
            labelPos += offset;

            SetLocalPosition( valueLabel, labelPos );
        }
    }

    private void SetLocalPosition( Transform a_rTransform, Vector3 a_f3LocalPosition )
    {
        // The position is set only when localTransform is assigned. It is moved into
        // scaleTransform's frame by subtracting scaleTransform's local position and dividing y and
        // z, but not x, by its scale. For example, z 6 with scale z 2 and position 0 gives 3.
        if( localTransform != null )
        {
            Vector3 scale = scaleTransform.localScale;
            Vector3 scaleTransformPos = scaleTransform.localPosition;

            Vector3 newLocPos = a_f3LocalPosition - scaleTransformPos;

            newLocPos.y /= scale.y;
            newLocPos.z /= scale.z;

            a_rTransform.localPosition = newLocPos;
        }
    }

    private void SetLocalScale( Transform a_rTransform, Vector3 a_f3LocalScale )
    {
        // Divides y and z by scaleTransform's scale to cancel it, so a requested z of 4 with scale
        // z 2 becomes 2.
        Vector3 scale = scaleTransform.localScale;
        a_f3LocalScale.y /= scale.y;
        a_f3LocalScale.z /= scale.z;

        a_rTransform.localScale = a_f3LocalScale;
    }

    private Vector3 GetLocalScale( Transform a_rTransform )
    {
        return scaleTransform.localScale;
    }
}
