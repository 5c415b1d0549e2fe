/*
 * Singleton component that saves and loads a whole project as one XML list holding one object per
 * configured StorageHandler. On save, each handler first copies live state into its data object;
 * the list is then serialized and the text handed to ProjectFileSystem. On load, the list is
 * deserialized, each object is routed to the handler registered for its runtime type, and then
 * every handler is notified and onLoadProject is raised. Awake must run first, because it builds
 * the type-to-handler map and the XmlSerializer that both paths rely on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Storage/ProjectStorage")]
public class ProjectStorage : MonoBehaviour {
    /// <summary>
    /// The order of this list sets the order of objects in the saved file and the order of the
    /// before-save and after-load notifications.
    /// </summary>
    public List<StorageHandler> storageHandlers;
    public Action onLoadProject;

    private static ProjectStorage ms_oInstance;
    /// <summary>
    /// Keyed by each handler's data type; two handlers with the same type make Add throw in
    /// FillDictionary.
    /// </summary>
    private Dictionary<Type, StorageHandler> m_oStorageHandlerByProjectDataTypes = new Dictionary<Type, StorageHandler>();
    private XmlSerializer m_oXmlSerializer;

    public static ProjectStorage Instance {
        get {
            return ms_oInstance;
        }
    }

    public string SaveProject(string a_oProjectFilePath, string a_oPathOverride = "", bool a_bReturnFile = false) {
        // Called before any handler is notified, ahead of Storage_Accessories reading
        // AccessoryLayer's saves.
        AccessoryLayer.Instance.UpdateSaveState();

        // Every handler refreshes its data object before any object is collected.
        foreach (StorageHandler t_oStorageHandler in storageHandlers)
            t_oStorageHandler.NotifyBeforeSave();

        List<object> t_oSerializableObjects = new List<object>();
        foreach (StorageHandler t_oStorageHandler in storageHandlers)
            t_oSerializableObjects.Add(t_oStorageHandler.GetSerializableData());

        TextWriter t_oWriter = new StringWriter();
        m_oXmlSerializer.Serialize(t_oWriter, t_oSerializableObjects);
        string t_oText = t_oWriter.ToString();
        t_oWriter.Close();

        ProjectFileSystem.Write(a_oProjectFilePath, t_oText, a_oPathOverride);

        // The text is returned only on request; otherwise the caller gets an empty string.
        if (a_bReturnFile == true)
            return t_oText;
        else
            return string.Empty;
    }

    public void LoadProject(string a_oProjectFilePath, bool a_bTemplate = false) {
        string t_oLoadedProject = ProjectFileSystem.Read(a_oProjectFilePath, a_bTemplate);
        StringReader t_oReader = new StringReader(t_oLoadedProject);
        List<object> t_oLoadedSerializableObjects = m_oXmlSerializer.Deserialize(t_oReader) as List<object>;
        foreach (object t_oLoadedSerialiableObject in t_oLoadedSerializableObjects) {
            StorageHandler t_oStorageHandler;
            // Objects whose type has no registered handler are skipped. A handler with no object
            // in the file keeps its previous data, and that data still reaches its AfterLoad.
            if (m_oStorageHandlerByProjectDataTypes.TryGetValue(t_oLoadedSerialiableObject.GetType(), out t_oStorageHandler))
                t_oStorageHandler.SetSerializableData(t_oLoadedSerialiableObject);
        }

        // Notifications come only after all loaded data is set.
        foreach (StorageHandler t_oStorageHandler in storageHandlers)
            t_oStorageHandler.NotifyAfterLoad();

        if (onLoadProject != null)
            onLoadProject();
    }

    /// <summary>
    /// Reads a stored file, never a template, and returns the text of the first projectName
    /// element, or empty if there is none.
    /// </summary>
    public static string GetProjectName(string a_oProjectFilePath) {
        string t_oLoadedProject = ProjectFileSystem.Read(a_oProjectFilePath, false);
        XmlDocument t_oXmlDoc = new XmlDocument();
        // A null XmlResolver stops LoadXml from resolving external resources such as DTDs.
        t_oXmlDoc.XmlResolver = null;
        t_oXmlDoc.LoadXml(t_oLoadedProject);
        XmlNodeList t_oProjectNameNodes = t_oXmlDoc.GetElementsByTagName("projectName");
        if (t_oProjectNameNodes.Count > 0) {
            return t_oProjectNameNodes[0].InnerText;
        }
        else {
            return string.Empty;
        }
    }

    /// <summary>
    /// Returns one name per registered file, in sorted file-name order; a file without a
    /// projectName element contributes an empty string.
    /// </summary>
    public static List<string> GetAllProjectNames() {
        List<string> t_oProjectNames = new List<string>();
        string[] t_oProjectFileNames = ProjectFileSystem.GetAllProjectFilePaths();
        foreach (string t_oProjectFileName in t_oProjectFileNames) {
            t_oProjectNames.Add(GetProjectName(t_oProjectFileName));
        }

        return t_oProjectNames;
    }

    /// <summary>
    /// Clashes are checked against project names stored inside files, not against file names.
    /// </summary>
    public static string GenerateValidProjectName(string a_oWantedProjectName) {
        return ProjectFileSystem.GenerateValidName(a_oWantedProjectName, GetAllProjectNames());
    }

    public void DeleteProject(string a_oProjectName) {
        ProjectFileSystem.DestroyProjectFile(a_oProjectName);
    }

    /// <summary>
    /// A second instance destroys its own GameObject and returns before touching the map or
    /// serializer.
    /// </summary>
    private void Awake() {
        if (ms_oInstance == null) {
            ms_oInstance = this;
        }
        else {
            Debug.LogWarning("A singleton can only be instantiated once!");
            Destroy(gameObject);
            return;
        }

        FillDictionary();
        CreateXmlSerializer();
    }

    private void FillDictionary() {
        m_oStorageHandlerByProjectDataTypes.Clear();
        foreach (StorageHandler t_oStorageHandler in storageHandlers)
            m_oStorageHandlerByProjectDataTypes.Add(t_oStorageHandler.GetSerializableDataType(), t_oStorageHandler);
    }

    private void CreateXmlSerializer() {
        // XmlSerializer must know every concrete type reachable through object or base-class
        // references. So the three field description types fill slots 0 to 2, and handler data
        // types start at index 3.
        int t_iAdditionalTypeCount = 3;
        Type[] t_oSerializableDataTypes = new Type[storageHandlers.Count + t_iAdditionalTypeCount];
        int t_iCount = 0;
        foreach (StorageHandler t_oStorageHandler in storageHandlers) {
            t_oSerializableDataTypes[t_iAdditionalTypeCount + t_iCount] = t_oStorageHandler.GetSerializableDataType();
            ++t_iCount;
        }
        t_oSerializableDataTypes[0] = typeof(RecordableTextField_Description);
        t_oSerializableDataTypes[1] = typeof(RecordableCheckBox_Description);
        t_oSerializableDataTypes[2] = typeof(RecordableDropDownList_Description);

        m_oXmlSerializer = new XmlSerializer(typeof(List<object>), t_oSerializableDataTypes);
    }
}
