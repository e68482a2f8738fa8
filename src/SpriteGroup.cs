/*
 * Keeps a list of sprites of one type as a game component and draws them all in one immediate
 * sprite batch from its screen. Update advances each sprite only when UpdateSprites is set, then
 * appends sprites queued by AddSpriteAtUpdateEnd with random floating motion, then removes every
 * sprite whose Alive is false. The queue lets code add sprites while the list is being iterated,
 * which would otherwise make the foreach throw.
 */
using System.Collections.Generic;
using Commons.Entities;
using Commons.Entities.Sprites;
using Commons.Screens;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Commons.Components
{
	public class SpriteGroup<T> : DrawableGameComponent, ISpriteGroup<T>, IEnumerable<T>
		where T : Sprite, new()
	{
		List<T> sprites = new List<T>();
		private BaseScreen screen;
		private bool visible;
		public bool DrawSelf { get; set; }
		public bool changeEverySecondDirection = false;
		public bool DeleteIfOutOfScreen;
		List<T> addAtEnd = new List<T>();
		// of float
		public float FloatSpeed = 1f;
		public int FloatRadius = 50;
		public SpriteGroup(BaseScreen screen)
			: base(GameBase.Instance)
		{
			DrawSelf = true;
			this.screen = screen;
			// This Visible hides the base component's one; Draw and Update test this field
			// themselves.
			Visible = true;
		}

		public new bool Visible
		{
			get
			{
				return visible;
			}
			set
			{
				visible = value;
			}
		}

		public List<T> GetList()
		{
			return sprites;
		}

		public new int DrawOrder
		{
			get
			{
				return base.DrawOrder;
			}
			set
			{
				base.DrawOrder = value;
			}
		}

		public T AddSprite(string assetName = null)
		{
			var a = new T();
			a.DefaultAssetTotalFrames = 1;
			if (assetName != null)
				a.DefaultAssetName = assetName;
			// New sprites get one frame and start at the origin; the asset name is replaced only
			// when one is given.
			a.Init(new Vector2(0, 0));
			sprites.Add(a);
			return a;
		}

		public void AddSprite(T sp)
		{
			sprites.Add(sp);
		}

		public void AddSpriteAtUpdateEnd(T sp)
		{
			addAtEnd.Add(sp);
		}

		public void CreateHorizontalGroup(int size, int startXBorder, int offsetX, int YMinBorder, List<T> items)
		{
			this.Clear();
			items.ForEach((i) =>
			{
				AddSprite(i);
			});
			// size must not exceed the number of items, since only the first size sprites are
			// indexed and positioned.
			for (int i = 0; i < size; i++)
			{
				// Each sprite sits offsetX further right than the last, plus random jitter: with
				// startXBorder 100 and offsetX 200, sprite 2 starts from x 500 before its random
				// 50-scaled offset.
				sprites[i].SetPosition(new Vector2(startXBorder + i * offsetX + 50 * (float)Sprite.GetNextRandom(), YMinBorder + 150 * (float)Sprite.GetNextRandom()));
			}
		}
		public void CreateHorizontalGroup(int size, int startXBorder, int offsetX, int YMinBorder, int YMaxTolerance = 150, bool shouldFloat = false)
		{
			this.Clear();
			for (int i = 0; i < size; i++)
			{
				var b = AddSprite();
				// Init runs a second time, moving the sprite from the origin to its jittered slot.
				b.Init(new Vector2(startXBorder + i * offsetX + 50 * (float)Sprite.GetNextRandom(), YMinBorder + YMaxTolerance * (float)Sprite.GetNextRandom()));
				if (shouldFloat)
				{
					StartFloat(b);
				}
			}
		}

		public void StartFloat()
		{
			for (int i = 0; i < Count; i++)
			{
				StartFloat(sprites[i], FloatRadius, FloatSpeed);
			}
		}

		private static void StartFloat(T sp, int floatRadius = 50, float floatSpeed = 0.3f)
		{
			// Each axis independently gets plus or minus the speed, so the sprite drifts along one
			// of four diagonals.
			var speedX = Sprite.GetNextRandom() > 0.5 ? -floatSpeed : floatSpeed;
			var speedY = Sprite.GetNextRandom() > 0.5 ? -floatSpeed : floatSpeed;
			sp.Velocity = new Vector2(speedX, speedY);
			sp.Float = true;
			sp.FloatRadius = floatRadius;
		}

		public void Clear()
		{
			sprites.Clear();
		}

		public int Count
		{
			get
			{
				return sprites.Count;
			}
		}

		public override void Draw(GameTime gameTime)
		{
			if(!Visible) return;
			if (!DrawSelf) return;
			SpriteBatch spriteBatch = screen.CallBeginSpriteBatch(null, SpriteSortMode.Immediate, null);
			foreach (T s in sprites)
			{
				s.Draw(spriteBatch, gameTime);
			}
			spriteBatch.End();
			base.Draw(gameTime);
		}

		public bool UpdateSprites{get;set;}

		public override void Update(GameTime gameTime)
		{
			if (!Visible) return;
			if (UpdateSprites)
			{
				foreach (T s in sprites)
				{
					s.Update(gameTime);
				}
			}
			base.Update(gameTime);
			foreach (T sp in addAtEnd)
			{
				AddSprite(sp);
				// Queued sprites float with the default radius 50 and speed 0.3, not FloatRadius
				// and FloatSpeed.
				StartFloat(sp);
			}
			addAtEnd.Clear();
			DeleteNotAlive();
		}

		public IEnumerator<T> GetEnumerator()
		{
			return sprites.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		public void DeleteNotAlive()
		{
			sprites.RemoveAll((i) =>
			{
				return !i.Alive;
			});
		}
	}
}
