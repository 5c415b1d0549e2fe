/*
 * Positions and rotates this transform between viewPointBegin and viewPointEnd according to how
 * large the building is. On each shape or dimension change, each axis computes how far the
 * building's bounds size lies between its sizeBegin and sizeEnd, times its weight. The largest of
 * the three becomes InterpolationPercent. A change in that percent raises
 * onInterpolationPercentChange, which the XXXL offset and scale adapters listen to.
 */
using System;
using System.Linq;
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/DimensionMode/DimensionViewPoint_AdaptViewToDimension")]
public class DimensionViewPoint_AdaptViewToDimension : MonoBehaviour
{
    [Serializable]
    public class AxisInterpolation
    {
        public float WeightedInterpolationPercent
        {
            get
            {
                // A zero or negative weight gives 0 without reading the bounds, so that axis can
                // never be the maximum unless all three are 0.
                if (weight <= 0.0f)
                    return 0.0f;

                float lAxisSize = gk3DSpaceUtility.GetAxisValue(BuildingShapeAndDimensions.Instance.BoundsSize, axis);
                // With the defaults 10 and 100 and weight 1, a size of 55 gives (55 - 10) / 90 =
                // 0.5. Sizes under 10 clamp to 0 and sizes over 100 clamp to 1. The clamp happens
                // before the weight, so a weight of 0.5 caps this axis at 0.5.
                float lPercent = (lAxisSize - sizeBegin) / (sizeEnd - sizeBegin);
                return Mathf.Clamp01(lPercent) * weight;
            }
        }

        public E3DSpaceAxis Axis
        {
            get { return axis; }
            set { axis = value; }
        }

        public float sizeBegin = 10.0f;
        public float sizeEnd = 100.0f;
        public float weight = 1.0f;
        /// <summary>
        /// Not serialized. Awake sets it according to which of x, y or z holds the instance.
        /// </summary>
        private E3DSpaceAxis axis;
    }

    public System.Action onInterpolationPercentChange;
    public Transform viewPointBegin, viewPointEnd;
    public AxisInterpolation x, y, z;

    private float interpolationPercent;

    public float InterpolationPercent
    {
        get { return interpolationPercent; }
        set
        {
            // The event fires only on a real change, so dimension changes that keep the same
            // percent do not re-run listeners.
            if (interpolationPercent != value)
            {
                interpolationPercent = value;
                if (onInterpolationPercentChange != null)
                    onInterpolationPercentChange();
            }
        }
    }

    //=========================================================================================
    void Awake()
    {
        BuildingShapeAndDimensions.Instance.onShapeOrDimensionChange += OnShapeOrDimensionChange;

        x.Axis = E3DSpaceAxis.X;
        y.Axis = E3DSpaceAxis.Y;
        z.Axis = E3DSpaceAxis.Z;
    }

    void OnDestroy()
    {
        if (BuildingShapeAndDimensions.Instance != null)
            BuildingShapeAndDimensions.Instance.onShapeOrDimensionChange -= OnShapeOrDimensionChange;
    }

    void OnShapeOrDimensionChange()
    {
        UpdatePosition();
    }

    void UpdatePosition()
    {
        // The largest axis wins: x 0.2, y 0.1 and z 0.7 give 0.7. The setter runs listeners before
        // the transform below is moved.
        InterpolationPercent = Mathf.Max(Mathf.Max(x.WeightedInterpolationPercent, y.WeightedInterpolationPercent), z.WeightedInterpolationPercent);

        transform.localPosition = Vector3.Lerp(viewPointBegin.localPosition, viewPointEnd.localPosition, InterpolationPercent);
        transform.localRotation = Quaternion.Slerp(viewPointBegin.localRotation, viewPointEnd.localRotation, InterpolationPercent);
    }
}
