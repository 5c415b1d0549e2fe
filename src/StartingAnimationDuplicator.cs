using System.Collections.Generic ;
using UnityEngine ;

/// <summary>
/// This is a component used on the artist context to create back and forth animation are launch layer.
/// This will duplicate an StartingAnimationprefab, and reparent children transforms beneath
/// </summary>
[AddComponentMenu("PrivozaSmallBuildings/StartingMode/StartingAnimationDuplicator")]
public class StartingAnimationDuplicator : MonoBehaviour
{
    // ------------------------------------------------------------------------
    public StartingAnimation startingAnimationModel ;
    /// <summary>
    /// Durations and delays are eased from the Start value for the first child toward the End value
    /// for later children.
    /// </summary>
    public float durationStart = 0.2f ;
    public float durationEnd = 0.05f ;
    public float delayStart = 0.0f ;
    public float delayEnd = 1.5f ;
    /// <summary>
    /// With an empty list the method returns early and the model is neither used nor destroyed.
    /// </summary>
    public List<Transform> childredToBeAnimated ;
    public gkInterpolate.EaseType interpolationDuration ;
    public gkInterpolate.EaseType interpolationDelay ;
    // ------------------------------------------------------------------------
    void Awake()
    {
        // Number of children
        int l_iNumber = childredToBeAnimated.Count ;
         
        // None
        if (l_iNumber <= 0)
            return ;
        
        // -------

        // Detach children from the model
        gkTransformUtility.DetachChildrenFromParentToGreatParent(startingAnimationModel.transform) ;

        // -------

        // For each child
        Transform l_rStartingAnimationModelTransform = startingAnimationModel.transform ;
        // The index gives each child its place along the ease curve.
        int l_iIndex = 0 ;  
        foreach(Transform l_rChild in childredToBeAnimated)
        {
            // Instantiate the intern starting animation model
            var l_oStartingAnimation = Instantiate(startingAnimationModel) as StartingAnimation ;                        
            
            // Get Transformm
            var l_oStartingAnimationTransform = l_oStartingAnimation.transform ;

            // Start animation inherit transform from this animaton duplicator
            l_oStartingAnimationTransform.parent        = l_rChild.parent ;
            // Each copy takes the model's local pose, but under the child's own parent.
            l_oStartingAnimationTransform.localPosition = l_rStartingAnimationModelTransform.localPosition ;
            l_oStartingAnimationTransform.localRotation = l_rStartingAnimationModelTransform.localRotation ;
            l_oStartingAnimationTransform.localScale    = l_rStartingAnimationModelTransform.localScale ;

            // End animation become the parent of this child
            l_rChild.parent = l_oStartingAnimationTransform ;

            // Compute parameters
            float l_fH = (float)l_iIndex / l_iNumber ;
            // h = index / count never reaches 1, so for example with 4 children h runs 0, 0.25,
            // 0.5, 0.75 and the last child stops short of delayEnd.
            float l_fDelay = gkInterpolate.Ease(interpolationDelay)(delayStart, (delayEnd - delayStart), l_fH, 1.0f) ;
            float l_fDuration = gkInterpolate.Ease(interpolationDuration)(durationStart, (durationEnd - durationStart), l_fH, 1.0f) ;
            
            // Set duration and delay
            l_oStartingAnimation.delay = l_fDelay ;
            // These values are set before StartingAnimation.Start runs, so each copy starts with
            // its own timing.
            l_oStartingAnimation.duration = l_fDuration ;         
            
            // Next
            l_iIndex ++ ;
        }
        
        // No more used
        Destroy(startingAnimationModel.gameObject) ;
    }
}
