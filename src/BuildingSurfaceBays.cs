/*
 * Keeps a surface's list of bay components in step with the bay count from
 * BuildingShapeAndDimensions, then sizes them, lines them up and marks the braced ones. Update,
 * which also runs in the editor, checks every frame whether the count changed or a bay was lost,
 * and rebuilds if so. UpdateSurfaceBays runs that same check, resets this object's transform and
 * refreshes all bays. A refresh always runs in this order: lengths, then placement, which chains
 * each bay's left edge to the previous bay's right edge, then bracing, which clears every flag
 * before setting them by surface type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("PrivozaSmallBuildings/Building/Surface/Bay/BuildingSurfaceBays")]
public class BuildingSurfaceBays : MonoBehaviour
{
    #region Constants
    /// <summary>
    /// Side walls of buildings longer than 30 get a second braced bay.
    /// </summary>
    const float mc_fMinimumBuildingLengthForSecondSideWallBracedBay = 30f;
    #endregion

    #region Parameters
    const int mc_iDefaultSurfaceBayCount = 4;
    #endregion

    #region Data
    [SerializeField] List<BuildingSurfaceBay> m_oBays;
    #endregion

    #region References
    [HideInInspector] [SerializeField] BuildingSurface m_rSurface;
    #endregion

    #region Accessors
    public static int DefaultSurfaceBayCount { get { return mc_iDefaultSurfaceBayCount; } }

    /// <summary>
    /// Without the BuildingShapeAndDimensions singleton, the count stays at the current list size,
    /// or 4 when there is no list yet.
    /// </summary>
    public int NumberOfBays
    {
        get
        {
            var oBuildingShapeAndDimensions = BuildingShapeAndDimensions.Instance;
            return oBuildingShapeAndDimensions == null ?
                (m_oBays == null ? DefaultSurfaceBayCount : m_oBays.Count) :
                oBuildingShapeAndDimensions.GetNumberOfBays(m_rSurface.surface);
        }
    }

    public List<BuildingSurfaceBay> BayList { get { return m_oBays; } }
    #endregion

    #region API
    public BuildingSurfaceBay GetBay(int a_iBayIndex)
    {
        var iBayCount = m_oBays.Count;
        // Returns null for an out-of-range index instead of throwing.
        return a_iBayIndex >= 0 && a_iBayIndex < iBayCount ? m_oBays[a_iBayIndex] : null;
    }

    public void Initialize(BuildingSurface a_rSurface)
    {
        this.name = a_rSurface.name + "_Bays";
        m_rSurface = a_rSurface;
        InitializeBays();
    }

    public void UpdateSurfaceBays()
    {
        ReconstructBayIfNeeded();
        UpdatePlacement();
        UpdateBays();
    }
    #endregion

    #region MonoBehaviour
    void Update()
    {
        ReconstructBayIfNeeded();
    }
    #endregion

    #region Methods
    bool ReconstructBayIfNeeded()
    {
        // Returns true whenever a surface is set, even when nothing was rebuilt. It returns false
        // only before Initialize.
        if (m_rSurface != null)
        {
            // A count mismatch triggers a full rebuild and refresh.
            if (m_oBays == null || m_oBays.Count != NumberOfBays)
            {
                InitializeBays();
                UpdateBays();
                return true;
            }

            // Otherwise bays are refreshed only if a destroyed bay was replaced.
            if (RecreateNullBay())
                UpdateBays();
            return true;
        }

        return false;
    }

    void UpdatePlacement()
    {
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
    }

    void InitializeBays()
    {
        CreateOrDestroyBaysIfNeeded();
        RecreateNullBay();
        SetupBays();
    }

    void CreateOrDestroyBaysIfNeeded()
    {
        if (m_oBays == null)
        {
            m_oBays = new List<BuildingSurfaceBay>();
        }

        var iCurrentBayCount = m_oBays.Count;
        var iTargetBayCount = NumberOfBays;
        if (iCurrentBayCount > iTargetBayCount)
        {
            // Removes from the end backwards so the remaining indices stay valid. Example: going
            // from 6 bays to 4 removes index 5, then index 4.
            for (int i = iCurrentBayCount - 1; i >= iTargetBayCount; i--)
            {
                DestroyBay(m_oBays[i]);
                m_oBays.RemoveAt(i);
            }
        }
        else if (iCurrentBayCount < iTargetBayCount)
        {
            for (int i = iCurrentBayCount; i < iTargetBayCount; i++)
            {
                m_oBays.Add(CreateBay());
            }
        }

        // Only slots that existed before are checked for null, since the new ones were just
        // created. Example: going from 3 to 5 checks indices 0 to 2.
        var iLowestCount = Mathf.Min(iTargetBayCount, iCurrentBayCount);
        for (int i = 0; i < iLowestCount; i++)
        {
            if (m_oBays[i] == null)
            {
                m_oBays[i] = CreateBay();
            }
        }
    }

    bool RecreateNullBay()
    {
        bool bResult = false;
        // Unity objects compare equal to null once destroyed, so bays deleted in the editor are
        // caught here. SetupBay reinitializes each replacement with its index.
        for (int i = 0, iBayCount = m_oBays.Count; i < iBayCount; i++)
        {
            if (m_oBays[i] == null)
            {
                m_oBays[i] = CreateBay();
                SetupBay(i);
                bResult = true;
            }
        }

        return bResult;
    }

    void SetupBays()
    {
        for(int i = 0, iBayCount = m_oBays.Count; i < iBayCount; i++)
        {
            SetupBay(i);
        }
    }

    void SetSideWallBracedBays()
    {
        // The second bay, not the first, is cross-braced on side walls; a single bay is braced
        // itself.
        var oBayLeft = m_oBays[Mathf.Min(1, m_oBays.Count - 1)];
        oBayLeft.Braced = true;
        oBayLeft.BracedBayType = EBracedBayType.Cross;
        if(BuildingShapeAndDimensions.Instance.Length > mc_fMinimumBuildingLengthForSecondSideWallBracedBay)
        {
            // Mirrors the first choice from the other end. With 2 bays, the left choice is index 1
            // and this is index 0. With 1 bay, both choices are index 0.
            var oBayRight = m_oBays[Mathf.Max(m_oBays.Count - 2, 0)];
            oBayRight.Braced = true;
            oBayRight.BracedBayType = EBracedBayType.Cross;
        }
    }

    void SetEndWallBracedBays()
    {
        // With a single bay, the same bay is set to Left and then to Right, and ends up Right.
        var oBayLeft = m_oBays[0];
        var oBayRight = m_oBays[m_oBays.Count - 1];
        oBayLeft.Braced = true;
        oBayLeft.BracedBayType = EBracedBayType.Left;
        oBayRight.Braced = true;
        oBayRight.BracedBayType = EBracedBayType.Right;
    }

    void UpdateBays()
    {
        UpdateBaysDimension();
        UpdateBaysPlacement();
        SetBracedBays();
    }

    void SetBracedBays()
    {
        // Clearing first makes bays no longer chosen lose their flag. Roof surfaces get no braced
        // bays. BracedBayType is not reset.
        foreach(var oBay in m_oBays)
        {
            oBay.Braced = false;
        }

        switch (m_rSurface.surfaceType)
        {
            case ESurfaceType.EndWall:
                SetEndWallBracedBays();
                break;
            case ESurfaceType.SideWall:
                SetSideWallBracedBays();
                break;
        }
    }

    void UpdateBaysDimension()
    {
        var iBayCount = m_oBays.Count;
        if (iBayCount > 0)
        {
            switch (m_rSurface.surfaceType)
            {
                case ESurfaceType.EndWall:
                    // The spacings are indexed by bay position, so the list needs at least as many
                    // entries as there are bays.
                    var listSpacings = Parameters_BaySpacing.Instance.GetEndWallBaySpacings(BuildingShapeAndDimensions.Instance.GetEndWallBaySpacingIndex(m_rSurface.surface));
                    int iBayIndex = 0;
                    foreach (var oBay in m_oBays)
                    {
                        oBay.bayLength = listSpacings[iBayIndex];
                        ++iBayIndex;
                    }
                    break;
                case ESurfaceType.SideWall:
                case ESurfaceType.Roof:
                    var oBuildingShapeAndDimensions = BuildingShapeAndDimensions.Instance;
                    var iSpacingIndex = 0;
                    // Left and RoofLeft read the spacings in reverse. Example: with 4 bays, bay 0
                    // takes spacing 3 and bay 3 takes spacing 0.
                    var bReverse = m_rSurface.surface == ESurface.Left || m_rSurface.surface == ESurface.RoofLeft;
                    foreach (var oBay in m_oBays)
                    {
                        var iActualIndex = bReverse ? iBayCount - 1 - iSpacingIndex : iSpacingIndex;
                        oBay.bayLength = oBuildingShapeAndDimensions.GetSideWallBaySpacing(iActualIndex);
                        ++iSpacingIndex;
                    }
                    break;
            }
        }
    }

    void UpdateBaysPlacement()
    {
        var iBayCount = m_oBays.Count;
        // Running right edge. Example: lengths 5, 6, 5 place the bays at 0, 5 and 11.
        var fLastBayRight = 0f;

        for (int i = 0; i < iBayCount; i++)
        {
            fLastBayRight = UpdateBayPlacement(i, fLastBayRight);
        }
    }

    BuildingSurfaceBay CreateBay()
    {
        return gkComponentUtility.Build<BuildingSurfaceBay>(gameObject);
    }

    void DestroyBay(BuildingSurfaceBay a_rBay)
    {
        if(Application.isPlaying)
        {
            Destroy(a_rBay.gameObject);
        }
        else
        {
            DestroyImmediate(a_rBay.gameObject);
        }
    }

    void AddArcPillarToBay(BuildingSurfaceBay a_rBay)
    {
        gkComponentUtility.Build<BuildingArcPillarMeshInstance>(a_rBay.gameObject);
    }

    void SetupBay(int a_iBayIndex)
    {
        var oBay = m_oBays[a_iBayIndex];

        // Bay names are 1-based, while indices are 0-based.
        oBay.name = m_rSurface.name + "_Bay_" + (a_iBayIndex + 1);
        oBay.Initialize(a_iBayIndex, m_rSurface);
    }

    float UpdateBayPlacement(
        int a_iBayIndex,
        float a_fLastBayRight)
    {
        var oBay = m_oBays[a_iBayIndex];
        var f3LocalPosition = Vector3.right * a_fLastBayRight;
        oBay.transform.localPosition = f3LocalPosition;
        // Copies this object's world rotation onto the bay.
        oBay.transform.rotation = transform.rotation;
        // Must run after the position and length are set, because the bay's pillar and polygon are
        // derived from them.
        oBay.OnUpdatePlacement();
        return a_fLastBayRight + oBay.bayLength;
    }
    #endregion
}
