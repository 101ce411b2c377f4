/*
 * Flags that the camera has rendered a frame after StartRender is called. didFinishRender is set
 * in OnPostRender and never cleared here, so callers poll it and reset it themselves.
 */
using UnityEngine;
public class RenderTextureCamera : MonoBehaviour
{
	public bool shouldRender;
	public bool didFinishRender;
	public void StartRender()
	{
		this.shouldRender = true;
	}
	private void OnPostRender()
	{
		if (this.shouldRender)
		{
			this.didFinishRender = true;
		}
	}
}
