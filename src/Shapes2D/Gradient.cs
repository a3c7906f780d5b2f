using UnityEngine;

namespace Shapes2D
{
	/// <summary>The possible gradient axes for a horizontal or vertical gradient</summary>
	public enum GradientAxis
	{
		Horizontal, Vertical
	}

	/// <summary>The type of gradient to render</summary>
	public enum GradientType
	{
		/// <summary>
		/// Explicit values pin each type's integer; Unity serializes enum fields as integers.
		/// </summary>
		Linear = 0, Cylindrical = 1, Radial = 2
	}
}
