/*
 * Holds line points; vertexCount is their number and needs m_Points to be set.
 */
using UnityEngine;

public class CustomLineRenderer : MonoBehaviour
{
	public class Point
	{
		public Vector3 position;
	}

	public Point[] m_Points;

	public int vertexCount
	{
		get
		{
			return this.m_Points.Length;
		}
	}
}
