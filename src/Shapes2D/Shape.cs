using UnityEngine;

namespace Shapes2D
{
	/// <summary>The different types of shapes that can be rendered</summary>
	public enum ShapeType
	{
		Ellipse, Polygon, Rectangle, Triangle, Path
	}

	/// <summary>different fill types</summary>
	public enum FillType
	{
		/// <summary>
		/// Members are numbered from 0 by position. Unity stores enum fields as integers, so add
		/// new members at the end.
		/// </summary>
		None, MatchOutlineColor, SolidColor, Gradient, Grid, CheckerBoard, Stripes, Texture
	}

	public enum PolygonPreset
	{
		Custom, Triangle, Diamond, Pentagon, Hexagon, Heptagon, Octagon, Nonagon, Decagon, Hendecagon, Dodecagon, Star, Arrow
	}
}
