/*
 * Abstract base for components that follow the BuildingShapeAndDimensions singleton. It keeps
 * OnShapeOrDimensionChange subscribed to the current Instance's change event and calls it on
 * connection, so derived classes only override the OnInitialize, OnClear, OnUpdate and
 * OnShapeOrDimensionChange hooks. Each Update compares Instance with the last connected one and
 * moves the subscription when they differ.
 */
using UnityEngine;
using System;

[System.Serializable]
public abstract class BuildingShapeAndDimensionsAttribute : MonoBehaviour
{
  /// <summary>
  /// Instance this component last connected to; compared every Update to detect a replaced
  /// singleton.
  /// </summary>
  [HideInInspector][SerializeField]
  BuildingShapeAndDimensions m_rShapeAndDimensionsLastUpdate = null;

  [HideInInspector][SerializeField]
  bool m_bInitialized = false;

  public BuildingShapeAndDimensions ShapeAndDimensions
  {
    get
    {
      return ( BuildingShapeAndDimensions.Instance );
    }
  }

  public void ForceRecreate()
  {
    Clear();
    Initialize();
  }

  public void ForceShapeOrDimensionChangeNotification()
  {
    OnShapeOrDimensionChange();
  }

  protected virtual void OnInitialize()
  {
  }

  protected virtual void OnClear()
  {
  }

  protected virtual void OnUpdate()
  {
  }

  protected virtual void OnShapeOrDimensionChange()
  {
  }

  protected virtual void Awake()
  {
    Initialize();
    AddShapeOrDimensionChangeHandler( m_rShapeAndDimensionsLastUpdate );
  }

  void Reset()
  {
    Initialize();
  }

  protected virtual void OnDestroy()
  {
    RemoveShapeOrDimensionChangeHandler( ShapeAndDimensions );
  }

  protected virtual void Update()
  {
    WatchForShapeAndDimensionsConnectionChange();
    // Outside play mode, resubscribes when the current Instance's delegate lacks this handler,
    // which also avoids adding it twice.
    if ( !Application.isPlaying &&
          ( ShapeAndDimensions != null ) &&
          !gkDelegateUtility.HasFunctionAlreadyBeenAddedToDelegate( ShapeAndDimensions.onShapeOrDimensionChange, OnShapeOrDimensionChange ) )
    {
      AddShapeOrDimensionChangeHandler( ShapeAndDimensions );
    }

    OnUpdate();
  }

  void Clear()
  {
    m_bInitialized = false;
    OnClear();
  }

  void Initialize()
  {
    if ( !m_bInitialized )
    {
      m_bInitialized = true;
      OnInitialize();
      // Only a component that was already connected to an instance gets an immediate change call
      // on initialization.
      if ( m_rShapeAndDimensionsLastUpdate != null )
      {
        OnShapeOrDimensionChange();
      }
    }
  }

  void WatchForShapeAndDimensionsConnectionChange()
  {
    if ( m_rShapeAndDimensionsLastUpdate != ShapeAndDimensions )
    {
      OnConnectionToShapeAndDimensionsChange();
    }
  }

  void OnConnectionToShapeAndDimensionsChange()
  {
    if ( m_rShapeAndDimensionsLastUpdate != null )
    {
      RemoveShapeOrDimensionChangeHandler( m_rShapeAndDimensionsLastUpdate );
    }
    if ( ShapeAndDimensions != null )
    {
      // The handler runs before subscribing, so the derived component catches up with the new
      // instance at once.
      OnShapeOrDimensionChange();
      AddShapeOrDimensionChangeHandler( ShapeAndDimensions );
    }
    m_rShapeAndDimensionsLastUpdate = ShapeAndDimensions;
  }

  void AddShapeOrDimensionChangeHandler( BuildingShapeAndDimensions a_rShapeAndDimension )
  {
    if ( a_rShapeAndDimension !=  null )
    {
      a_rShapeAndDimension.onShapeOrDimensionChange += OnShapeOrDimensionChange;
    }
  }

  void RemoveShapeOrDimensionChangeHandler( BuildingShapeAndDimensions a_rShapeAndDimension )
  {
    if ( a_rShapeAndDimension != null )
    {
      a_rShapeAndDimension.onShapeOrDimensionChange -= OnShapeOrDimensionChange;
    }
  }
}
