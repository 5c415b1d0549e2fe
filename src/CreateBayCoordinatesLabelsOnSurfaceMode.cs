using System.Collections.Generic ;
using UnityEngine ;


/// <summary>
/// When surface mode begins, puts a label at the bottom of the edited surface on each bay
/// boundary, showing its distance from the surface's origin, and hands the labels to the
/// alignment.
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/UI/BluePrints/CreateBayCoordinatesLabelsOnSurfaceMode")]
public class CreateBayCoordinatesLabelsOnSurfaceMode : MonoBehaviour
{
    public BayCoordinatesLabel bayCoordinatesLabelModel ;
    public BayCoordinatesLabelsAlignement bayCoordinatesLabelsAlignement ;
    List<BayCoordinatesLabel> m_oLabels = new List<BayCoordinatesLabel>() ;

    void Awake()
    {
        ModeManager.onSurfaceModeBegin += OnSurfaceModeBegin ;
        ModeManager.onSurfaceModeEnd += OnSurfaceModeEnd ;

        // The model never shows as a label of its own.
        bayCoordinatesLabelModel.gameObject.SetActive(false) ;
    }

    private void OnDestroy()
    {
        ModeManager.onSurfaceModeBegin -= OnSurfaceModeBegin ;
        ModeManager.onSurfaceModeEnd -= OnSurfaceModeEnd ;
    }

    private void OnSurfaceModeBegin()
    {
        BuildingSurface l_rSurface = ModeManager.Instance.EditedSurface ;
        bayCoordinatesLabelsAlignement.Clear() ;

        // One boundary before the first bay, then one after each bay.
        float l_fCoordinate = 0.0f ;
        CreateLabel(l_rSurface, l_fCoordinate) ;
        foreach (BuildingSurfaceBay l_rBay in l_rSurface.Bays.BayList)
        {
            l_fCoordinate += l_rBay.bayLength ;
            CreateLabel(l_rSurface, l_fCoordinate) ;
        }
    }

    private void OnSurfaceModeEnd()
    {
        foreach (BayCoordinatesLabel l_oLabel in m_oLabels)
        {
            Destroy(l_oLabel.gameObject) ;
        }
        m_oLabels.Clear() ;
    }

    private void CreateLabel(BuildingSurface a_rSurface, float a_fCoordinate)
    {
        BayCoordinatesLabel l_oLabel = Instantiate(bayCoordinatesLabelModel) as BayCoordinatesLabel ;
        Transform l_rTransform = l_oLabel.transform ;
        l_rTransform.parent = a_rSurface.Origin ;
        l_rTransform.localPosition = new Vector3(a_fCoordinate, 0.0f, 0.0f) ;
        l_rTransform.localRotation = Quaternion.identity ;
        l_oLabel.gameObject.SetActive(true) ;
        l_oLabel.Initialize(a_fCoordinate, E2DSpaceAxis.X) ;

        bayCoordinatesLabelsAlignement.Add(l_oLabel) ;
        m_oLabels.Add(l_oLabel) ;
    }
}
