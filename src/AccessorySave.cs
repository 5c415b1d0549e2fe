using System.Collections.Generic;

/// <summary>
/// What a saved project holds of one placed accessory (serialized with XmlSerializer).
/// </summary>
public class AccessorySave
{
	public string accessoryName;
	public ESurface surface;
	// Centre of the accessory in its surface's origin frame.
	public float x;
	public float y;
	public float width;
	public float height;
	public List<int> colorValueIndices = new List<int>();
}
