/*
 * Each frame while the mode is Surface, asks the wall frames renderer to draw the edited surface
 * through the filter set on this component. In other modes it draws nothing.
 */
using UnityEngine;

[AddComponentMenu("PrivozaSmallBuildings/Building/WallFrames/SurfaceWallFramesBaseDisplayer")]
public class SurfaceWallFramesBaseDisplayer : MonoBehaviour
{
	#region Callbacks
	private void Update()
	{
		if (ModeManager.Instance.Mode == EMode.Surface)
		{
			DisplayWallFrameBase();
		}
	}
	#endregion
	
	#region Private
	public WallFrameDisplayFilter baseDisplayFilter;

	private void DisplayWallFrameBase()
	{
		WallFramesRenderer.Instance.Display(ModeManager.Instance.EditedSurface, baseDisplayFilter);
	}
	#endregion
}
