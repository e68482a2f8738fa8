using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Commons.Entities.Sprites
{
	/// <summary>
	/// An image drawn one frame at a time with its top-left corner at Position; it may float around
	/// where it was put and stops being Alive once its LifeTime passes a LifeExpectancy that was set.
	/// </summary>
	public class Sprite
	{
		static readonly Random random = new Random();
		static readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
		public string DefaultAssetName;
		// 0 takes as many square frames as the image holds side by side.
		public int DefaultAssetTotalFrames;
		public SpriteSheet CurrentSpriteSheet;
		public Vector2 Position;
		public Vector2 Velocity;
		public float Scale = 1f;
		public bool Float;
		public int FloatRadius;
		public bool Alive = true;
		public bool Visible = true;
		public bool AnimationPaused;
		public double LifeTime;
		public double LifeExpectancy;
		public float Alpha { get; private set; } = 1f;
		Vector2 start;

		public Sprite()
		{
		}

		public Sprite(string assetName)
		{
			DefaultAssetName = assetName;
			Init(Vector2.Zero);
		}

		public float X
		{
			get
			{
				return Position.X;
			}
			set
			{
				Position.X = value;
			}
		}

		public float Y
		{
			get
			{
				return Position.Y;
			}
			set
			{
				Position.Y = value;
			}
		}

		public int FrameWidth
		{
			get
			{
				return CurrentSpriteSheet.Texture.Width / CurrentSpriteSheet.FrameCount;
			}
		}

		public int FrameHeight
		{
			get
			{
				return CurrentSpriteSheet.Texture.Height;
			}
		}

		public static double GetNextRandom()
		{
			return random.NextDouble();
		}

		public void Init(Vector2 position)
		{
			Texture2D texture;
			if (!textures.TryGetValue(DefaultAssetName, out texture))
			{
				// Content/Images/star.png for "Images\\star".
				string path = Path.Combine(GameBase.Instance.Content.RootDirectory, DefaultAssetName.Replace('\\', '/') + ".png");
				using (Stream stream = TitleContainer.OpenStream(path))
				{
					texture = Texture2D.FromStream(GameBase.Instance.GraphicsDevice, stream);
				}
				textures[DefaultAssetName] = texture;
			}
			CurrentSpriteSheet = new SpriteSheet(texture, DefaultAssetTotalFrames > 0 ? DefaultAssetTotalFrames : texture.Width / texture.Height);
			SetPosition(position);
		}

		public void SetPosition(Vector2 position)
		{
			Position = position;
			start = position;
		}

		public void SetAlpha(float alpha)
		{
			Alpha = alpha;
		}

		public virtual void Update(GameTime gameTime)
		{
			LifeTime += gameTime.ElapsedGameTime.TotalSeconds;
			if (LifeExpectancy > 0 && LifeTime > LifeExpectancy)
			{
				Alive = false;
			}
			if (Float)
			{
				// Each axis turns back on its own once it is FloatRadius away from where the sprite was put.
				Position += Velocity;
				if (Math.Abs(Position.X - start.X) >= FloatRadius)
				{
					Velocity.X = -Velocity.X;
				}
				if (Math.Abs(Position.Y - start.Y) >= FloatRadius)
				{
					Velocity.Y = -Velocity.Y;
				}
			}
			if (!AnimationPaused)
			{
				CurrentSpriteSheet.CurrentFrameIndex = (CurrentSpriteSheet.CurrentFrameIndex + 1) % CurrentSpriteSheet.FrameCount;
			}
		}

		public virtual void Draw(SpriteBatch spriteBatch, GameTime gameTime)
		{
			if (!Visible)
			{
				return;
			}
			Rectangle frame = new Rectangle(CurrentSpriteSheet.CurrentFrameIndex * FrameWidth, 0, FrameWidth, FrameHeight);
			spriteBatch.Draw(CurrentSpriteSheet.Texture, Position, frame, Color.White * Alpha, 0f, Vector2.Zero, Scale, SpriteEffects.None, 0f);
		}
	}
}
