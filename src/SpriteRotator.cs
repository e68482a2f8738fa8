/*
 * Draws a fading trail of sprites around the point (X, Y). Once more than 50 ms have passed since
 * the last spawn, Update places a new sprite on a circle of radius Offset at alphaAngle and
 * advances the angle by angleChange. Each sprite loses fade alpha per update and is removed once
 * its LifeTime exceeds its LifeExpectancy. With stopAfterOneTrip, reaching 2π clears all sprites:
 * at 0.5 per step that is 13 spawns, as the angle goes 0, 0.5 … 6.0 and then reaches 6.5.
 */
using System;
using System.Collections.Generic;
using Commons.Entities.Sprites;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Commons.Components
{
	public class SpriteRotator
	{
		public float alphaAngle;
		public float X;
		public float Y;
		public List<Sprite> Stars;
		public Sprite StarPrototype;
		public bool Stopped;

		string pathToRotatingSprite;
		public int Offset = 40;
		float fade = 0.03333333f;
		TimeSpan lastCreatedTime;
		bool rotateSingleSprite;
		public float angleChange = 0.5f;
		bool stopAfterOneTrip = true;
		private List<Sprite> sprites=new List<Sprite>();

		public SpriteRotator(string pathToRotatingSprite= "Images\\star")
		{
			this.pathToRotatingSprite = pathToRotatingSprite;
		}

		public void Update(GameTime gameTime)
		{
			if ((gameTime.TotalGameTime - lastCreatedTime).TotalMilliseconds > 50)
			{
				Sprite s = new Sprite(pathToRotatingSprite);
				s.CurrentSpriteSheet.CurrentFrameIndex = 1;
				s.AnimationPaused = true;
				s.LifeExpectancy = 0.6;
				sprites.Add(s);
				// Sine on X and cosine on Y put angle 0 directly below the centre in screen
				// coordinates, at (X, Y + Offset).
				s.X = X + (float)(Offset * Math.Sin(alphaAngle));
				s.Y = Y + (float)(Offset * Math.Cos(alphaAngle));
				alphaAngle += angleChange;
				lastCreatedTime = gameTime.TotalGameTime;
			}
			// Iterates backwards so removing a sprite does not shift the ones still to be visited.
			for (int i = sprites.Count - 1; i >= 0; i--)
			{
				Sprite s = sprites[i];
				if (s.LifeExpectancy < s.LifeTime)
				{
					sprites.Remove(s);
				}
				else if (rotateSingleSprite)
				{
					s.X = X + (float)(Offset * Math.Sin(alphaAngle));
					s.Y = Y + (float)(Offset * Math.Cos(alphaAngle));
					alphaAngle += angleChange;
				}
				s.Update(gameTime);
				s.SetAlpha(s.Alpha - fade);
			}
			if (stopAfterOneTrip)
			{
				if (alphaAngle >= MathHelper.TwoPi)
				{
					Stop();
				}
			}
		}

		public void Draw(SpriteBatch sb, GameTime gameTime)
		{
			for (int i = sprites.Count - 1; i >= 0; i--)
			{
				sprites[i].Draw(sb, gameTime);
			}
		}

		public void Stop()
		{
			for (int i = sprites.Count - 1; i >= 0; i--)
			{
				sprites.Remove(sprites[i]);
			}
			Stopped = true;
		}
	}
}
