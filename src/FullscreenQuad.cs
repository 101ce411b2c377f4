/*
 * Draws one quad over the whole screen, in GL's 0-to-1 orthographic space, in the given colour at
 * the given alpha; the material is made once, on first use.
 */
using UnityEngine;

public class FullscreenQuad
{
	private static Material material;

	public static void DrawFullScreenQuad(Color color, float alpha)
	{
		if (material == null)
		{
			material = new Material(Shader.Find("GUI/Text Shader"));
		}
		color.a = alpha;
		material.SetPass(0);
		GL.PushMatrix();
		GL.LoadOrtho();
		GL.Begin(GL.QUADS);
		GL.Color(color);
		GL.Vertex3(0f, 0f, 0f);
		GL.Vertex3(0f, 1f, 0f);
		GL.Vertex3(1f, 1f, 0f);
		GL.Vertex3(1f, 0f, 0f);
		GL.End();
		GL.PopMatrix();
	}
}
