using Microsoft.Xna.Framework.Graphics;

namespace Commons.Screens
{
	public class BaseScreen
	{
		/// <summary>
		/// Begins the game's sprite batch and returns it; the caller ends it.
		/// </summary>
		public SpriteBatch CallBeginSpriteBatch(BlendState blendState, SpriteSortMode sortMode, Effect effect)
		{
			SpriteBatch spriteBatch = GameBase.Instance.SpriteBatch;
			spriteBatch.Begin(sortMode, blendState, effect: effect);
			return spriteBatch;
		}
	}
}
