using System;
using System.Collections.Generic;
using Commons.Entities.Sprites;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Commons.Components
{
	/// <summary>
	/// The left mouse button picks up the topmost sprite under it, drags it and drops it; the owner
	/// hears every dragging frame and each drop.
	/// </summary>
	public class DragDropManager<T>
		where T : Sprite
	{
		protected IDragDropManagerOwner<T> owner;
		List<T> sprites = new List<T>();
		public T Dragged;
		// What Dragged was the frame before.
		public T LastDragged;
		public T LastDropped;

		public DragDropManager(IDragDropManagerOwner<T> owner)
		{
			this.owner = owner;
		}

		public void Clear()
		{
			sprites.Clear();
		}

		public void Add(T sprite)
		{
			sprites.Add(sprite);
		}

		public virtual void Update(GameTime gameTime)
		{
			UpdateSprites(true, sprite => sprite.Visible);
		}

		/// <summary>
		/// True when tp, the pointer in the sprite's unscaled frame, lies inside that frame and
		/// isDragable allows the sprite.
		/// </summary>
		protected virtual bool CanReturnSpriteAsDragged(T sprite, Point point, Point tp, Func<Sprite, bool> isDragable)
		{
			return new Rectangle(0, 0, sprite.FrameWidth, sprite.FrameHeight).Contains(tp) && isDragable(sprite);
		}

		protected virtual Sprite UpdateSprites(bool returnDragged, Func<Sprite, bool> isDragable)
		{
			LastDragged = Dragged;
			MouseState mouse = InputHandler.CurrentMouse;
			if (mouse.LeftButton == ButtonState.Pressed && InputHandler.LastMouse.LeftButton == ButtonState.Released)
			{
				// The sprite added last is drawn on top, so it is tried first.
				for (int i = sprites.Count - 1; i >= 0 && Dragged == null; i--)
				{
					Vector2 tp = (mouse.Position.ToVector2() - sprites[i].Position) / sprites[i].Scale;
					if (CanReturnSpriteAsDragged(sprites[i], mouse.Position, Vector2.Floor(tp).ToPoint(), isDragable))
					{
						Dragged = sprites[i];
					}
				}
			}
			else if (Dragged != null)
			{
				if (mouse.LeftButton == ButtonState.Pressed)
				{
					Dragged.SetPosition(Dragged.Position + (mouse.Position - InputHandler.LastMouse.Position).ToVector2());
					owner.ShowDraggingFeedback(Dragged);
				}
				else
				{
					Dragged = null;
					owner.HandleDrop();
				}
			}
			return returnDragged ? Dragged : null;
		}
	}
}
