using UnityEngine;



///A BuildingSurfaceAttribute (called attribute from now on) corresponds to an overlayed layer of the building.
///It watches the surface it is connected to and is notified through OnSurfaceChange when that surface changes.


[System.Serializable]
public abstract class BuildingSurfaceAttribute : MonoBehaviour 	
{ 
    #region BuildingSurfaceTarget

    [System.Serializable]
    public class BuildingSurfaceTarget
    {
        public BuildingSurfaces surfaces;
        public ESurface surface;

        public BuildingSurface Surface
        {
            get
            {
                if( surfaces == null )
                {
                    return null;
                }
                return surfaces.GetSurface( surface);
            }
        }

        public bool EqualTo( BuildingSurfaceTarget a_rSurfaceTarget )
        {
            // Compares the resolved surfaces, so two targets that resolve to the same surface, or
            // both to null, count as equal.
            return Surface == a_rSurfaceTarget.Surface;
        }

        public void CopyTo( BuildingSurfaceTarget a_rSurfaceTarget )
        {
            a_rSurfaceTarget.surfaces = surfaces;
            a_rSurfaceTarget.surface = surface;
        }
    }

    #endregion

    #region PublicInterface

    public BuildingSurfaceTarget surfaceTarget;

    public BuildingSurface Surface
    {
        get
        {
            if( surfaceTarget == null )
            {
                return null;
            }
            return surfaceTarget.Surface;
        }
    }

    #endregion

    protected BuildingSurfaceAttribute()
    {

    }

    #region MonoBehaviourPlugins
    protected virtual void OnLateUpdate()
	{

	}
	
	protected virtual void OnSurfaceChange()
	{
	}
	
    #endregion

    void LateUpdate()
    {
        WatchForSurfaceTargetConnectionChange();

        OnLateUpdate();
    }

    #region PrivateInterface

    /// <summary>
    /// Polled every LateUpdate, so a change made in the inspector is picked up on the next frame.
    /// </summary>
    void WatchForSurfaceTargetConnectionChange()
    {
        bool hasChanged = false;

        if ( surfaceTarget == null )
        {
            // Clearing the target is a change while the last copy still resolves to a surface;
            // OnConnectionToSurfaceTargetChange then records an empty copy.
            if ( m_rLastSurfaceTarget != null && m_rLastSurfaceTarget.Surface != null )
            {
                hasChanged = true;
            }
        }
        else if ( !surfaceTarget.EqualTo( m_rLastSurfaceTarget ) )
        {
            hasChanged = true;
        }

        if ( hasChanged )
        {
            OnConnectionToSurfaceTargetChange();
        }
    }

    [HideInInspector]
    [SerializeField]
    BuildingSurfaceTarget m_rLastSurfaceTarget;

    void OnConnectionToSurfaceTargetChange()
    {
        // Records the copy first, so the change is reported only once even if OnSurfaceChange
        // modifies the target.
        ( surfaceTarget ?? new BuildingSurfaceTarget() ).CopyTo( m_rLastSurfaceTarget );

        OnSurfaceChange();
    }

    #endregion
}
