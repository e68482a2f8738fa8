using System;
using Microsoft.Xna.Framework;

namespace Commons
{
	public static class Vector2Ext
	{
		public static Vector2 MoveBy(Vector2 vector, float x, float y)
		{
			return new Vector2(vector.X + x, vector.Y + y);
		}

		/// <summary>
		/// The absolute difference on each axis.
		/// </summary>
		public static Vector2 DistanceAbs(Vector2 a, Vector2 b)
		{
			return new Vector2(Math.Abs(a.X - b.X), Math.Abs(a.Y - b.Y));
		}
	}
}
