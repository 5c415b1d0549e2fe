using System;

/// <summary>
/// What WallFramesRenderer.Display draws of a surface's wall frames.
/// </summary>
[Serializable]
public class WallFrameDisplayFilter
{
	public bool girts = true;
	public bool studs = true;
	public bool interGirtsAreas = true;
}
