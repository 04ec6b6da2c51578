using UnityEngine;

public class MeshData
{
	/// <summary>
	/// Two triangles over four points, 0-1-2 and 0-2-3, wound the same way. The points must go in order round the quad.
	/// </summary>
	public static int[] QUAD_TRIS = new[] {0, 1, 2, 0, 2, 3};
	public static int[] TRIANGLE_TRIS = new[] {0, 1, 2};
	
	private Vector2[] _points;
	private MDType _type;
	
	public enum MDType
	{
		TRIANGLE,
		QUAD
	}
	
	public MeshData(MDType type)
	{
		_type = type;
		_points = new Vector2[isQuad ? 4 : 3];
	}
	
	public bool isQuad
	{
		get { return _type == MDType.QUAD; }
	}
	
	public void setPoint(int index, Vector2 pt)
	{
		// An out-of-range index is ignored here, while pointAt throws.
		if (index < _points.Length && index >= 0)
		{
			_points[index] = pt;
		}
	}

	public Vector2[] points
	{
		// Returns the internal array, so edits to it change this MeshData.
		get { return _points; }
	}
	
	public Vector2 pointAt(int index)
	{
		return _points[index];
	}
	
	public int[] triangles
	{
		get { return isQuad ? QUAD_TRIS : TRIANGLE_TRIS; }
		
	}
}
