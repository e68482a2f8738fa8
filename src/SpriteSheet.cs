using Microsoft.Xna.Framework.Graphics;

namespace Commons.Entities.Sprites
{
	/// <summary>
	/// An image whose frames lie side by side, and the frame shown now.
	/// </summary>
	public class SpriteSheet
	{
		public Texture2D Texture;
		public int FrameCount;
		public int CurrentFrameIndex;

		public SpriteSheet(Texture2D texture, int frameCount)
		{
			Texture = texture;
			FrameCount = frameCount;
		}
	}
}
