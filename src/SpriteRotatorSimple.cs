/*
 * Moves one sprite in a circle of radius Offset around Center, advancing angle by 0.05 radians on
 * each Update call. Speed is therefore tied to how often Update runs, about 126 calls per
 * revolution, since 2π / 0.05 ≈ 125.7. Draw shows the sprite at its last computed position.
 */
using System;
using Commons.Entities.Sprites;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Commons.Components
{
	public class SpriteRotatorSimple
	{

		string pathToRotatingSprite;
		public Vector2 Center;
		public int Offset = 80;
		Sprite rotatingSprite;
		public float angle;

		public SpriteRotatorSimple(string pathToRotatingSprite, Vector2 center)
		{
			this.pathToRotatingSprite = pathToRotatingSprite;
			this.Center = center;
			rotatingSprite = new Sprite(pathToRotatingSprite);
			rotatingSprite.CurrentSpriteSheet.CurrentFrameIndex = 0;
			rotatingSprite.AnimationPaused = true;
		}

		public void Update()
		{
			rotatingSprite.X = Center.X + (float)(Offset * Math.Sin(angle));
			rotatingSprite.Y = Center.Y + (float)(Offset * Math.Cos(angle));
			angle += 0.05f;
		}

		public void Draw(SpriteBatch sb, GameTime gameTime)
		{
			rotatingSprite.Draw(sb, gameTime);
		}

	}
}
