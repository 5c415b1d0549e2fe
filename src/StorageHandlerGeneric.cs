/*
 * Generic handler that owns one data object of type TSerializableDataType and exposes it to
 * ProjectStorage as an untyped object. Subclasses fill that object in BeforeSave and apply it in
 * AfterLoad.
 */
using System;
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Storage/StorageHandlerGeneric")]
public class StorageHandlerGeneric<TSerializableDataType> : StorageHandler where TSerializableDataType : new() {
    private TSerializableDataType m_oSerializableData;

    public StorageHandlerGeneric() {
        // Creating the object here means GetSerializableDataType works before any load.
        m_oSerializableData = new TSerializableDataType();
    }

    public override Type GetSerializableDataType() {
        // Returns the runtime type of the held object, which ProjectStorage matches deserialized
        // objects against.
        return m_oSerializableData.GetType();
    }

    public override object GetSerializableData() {
        return m_oSerializableData;
    }

    public override void SetSerializableData(object a_rSerializableData) {
        // Replaces the held object, so later BeforeSave and AfterLoad calls see the loaded
        // instance.
        m_oSerializableData = (TSerializableDataType)a_rSerializableData;
    }

    public override void NotifyBeforeSave() {
        BeforeSave(m_oSerializableData);
    }

    public override void NotifyAfterLoad() {
        AfterLoad(m_oSerializableData);
    }

    protected virtual void BeforeSave(TSerializableDataType a_rSerializableData) { }

    protected virtual void AfterLoad(TSerializableDataType a_rSerializableData) { }
}
