/*
 * Abstract contract ProjectStorage uses to collect, restore and notify each piece of project data
 * around save and load.
 */
using System;
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Parameters/StorageHandler")]
public abstract class StorageHandler : MonoBehaviour {
    public abstract Type GetSerializableDataType();
    public abstract object GetSerializableData();
    public abstract void SetSerializableData(object a_rSerializableData);

    public abstract void NotifyBeforeSave();
    public abstract void NotifyAfterLoad();
}
