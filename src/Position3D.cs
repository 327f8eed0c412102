using UnityEngine;

/// <summary>
/// A position on the grid of the level: column, line and depth.
/// </summary>
public struct Position3D
{
	/// <summary>
	/// The column, along X.
	/// </summary>
	public int Column;

	/// <summary>
	/// The line, along Y.
	/// </summary>
	public int Line;

	/// <summary>
	/// The depth, along Z.
	/// </summary>
	public int Depth;

	/// <summary>
	/// The nearest grid position to a point.
	/// </summary>
	public static implicit operator Position3D(Vector3 vector)
	{
		// Math.Round rounds halves to even, so 0.5 gives 0, 1.5 gives 2 and 2.5 gives 2.
		return new Position3D { Column = (int)System.Math.Round(vector.x), Line = (int)System.Math.Round(vector.y), Depth = (int)System.Math.Round(vector.z) };
	}

	/// <summary>
	/// The point at a grid position.
	/// </summary>
	public static implicit operator Vector3(Position3D position)
	{
		return new Vector3(position.Column, position.Line, position.Depth);
	}

	public static bool operator ==(Position3D left, Position3D right)
	{
		return left.Column == right.Column && left.Line == right.Line && left.Depth == right.Depth;
	}

	public static bool operator !=(Position3D left, Position3D right)
	{
		return !(left == right);
	}

	public override bool Equals(object obj)
	{
		// Null or a boxed value of any other type gives false.
		return obj is Position3D && this == (Position3D)obj;
	}

	public override int GetHashCode()
	{
		// Equal positions give equal hashes, which the Dictionary in Level needs to find a box
		// again.
		return (this.Column * 397 ^ this.Line) * 397 ^ this.Depth;
	}
}
