/*
 * Handles dragging and dropping puzzle pieces onto their outlines, acting as its own owner so the
 * base drag logic calls back into it. When a new piece becomes dragged it is enlarged to Scale and
 * shifted up-left by a quarter of its frame; when no piece is dragged, the previous unsnapped
 * piece returns to PuzzleStartScale. HandleDrop snaps a released piece onto the first of its
 * Highlights within 50 units on both axes, or reverses the shift. After a drop, arrow keys nudge
 * the last dropped piece by one unit.
 */
using System;
using System.Collections.Generic;
using Commons.Entities;
using Commons.Entities.Sprites;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Commons.Components
{
	public class ShapeDragDropManager : DragDropManager<ShapePuzzle>, IDragDropManagerOwner<ShapePuzzle>
	{
		/// <summary>
		/// Static, so every manager shares it; this is the size a piece takes while dragged and
		/// once snapped.
		/// </summary>
		public static float Scale = 1f;
		public static float PuzzleStartScale = 0.4f;
		/// <summary>
		/// A snapped piece can be picked up again only when this and the piece's own
		/// CanBeDraggedWhenSnapped are both true.
		/// </summary>
		public bool CanDragSnapped;
		public Action<ShapePuzzle> OnDropped;
		public Action<ShapePuzzle> OnDragFeedback;
		public List<ShapePuzzle> Highlights { get; set; }

		public ShapeDragDropManager()
			: base(null)
		{
			// The constructor initializer cannot pass this, so the owner is assigned here after
			// the base constructor runs.
			owner = this;
		}

		public new void Clear()
		{
			base.Clear();
		}

		public new void Add(ShapePuzzle sp)
		{
			base.Add(sp);
		}

		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);
			if (LastDropped != null){
				if (InputHandler.KeyboardPressed(Keys.Left))
				{
					LastDropped.Position.X--;
				}
				if (InputHandler.KeyboardPressed(Keys.Right))
				{
					LastDropped.Position.X++;
				}
				if (InputHandler.KeyboardPressed(Keys.Up))
				{
					LastDropped.Position.Y--;
				}
				if (InputHandler.KeyboardPressed(Keys.Down))
				{
					LastDropped.Position.Y++;
				}
			}
		}

		/// <summary>
		/// Refuses snapped pieces unless both flags allow dragging them; every other case is left
		/// to the base check.
		/// </summary>
		protected override bool CanReturnSpriteAsDragged(ShapePuzzle sprite, Point point, Point tp, Func<Sprite, bool> isDragable)
		{
			if (sprite.Snapped)
			{
				if (!CanDragSnapped || !sprite.CanBeDraggedWhenSnapped)
				{
					return false;
				}
			}
			return base.CanReturnSpriteAsDragged(sprite, point, tp, isDragable);
		}

		protected override Sprite UpdateSprites(bool returnDragged, Func<Sprite, bool> isDragable)
		{
			Sprite result = base.UpdateSprites(returnDragged, isDragable);
			// Acts only on the update where the dragged piece changes. A newly dragged piece
			// returns early, so the previous piece is shrunk back only when nothing, or an
			// outline, is now dragged.
			if (LastDragged != Dragged)
			{
				if (Dragged != null && !Dragged.IsHighlight)
				{
					SetPuzzleFinalScale(Dragged);
					return result;
				}
				else
				{
					if (LastDragged != null)
					{
						if (!LastDragged.Snapped && !LastDragged.IsHighlight)
						{
							LastDragged.Scale = PuzzleStartScale;
						}
					}
				}
			}
			return result;
		}

		void SetPuzzleFinalScale(Sprite dragged)
		{
			// The equality guard keeps repeated calls from applying the position shift more than
			// once.
			if (dragged.Scale != Scale)
			{
				dragged.Scale = Scale;
				if (dragged is ShapePuzzle && !(dragged as ShapePuzzle).Snapped)
				{
					SetDraggedPositionWhenScaling(dragged, true);
					Log.AddInfo("snaped");
				}
			}
		}

		static void SetDraggedPositionWhenScaling(Sprite dragged, bool scalingUP)
		{
			int sign = scalingUP ? -1 : 1;
			// For example, a 200 by 120 frame moves by (-50, -30) when scaling up and by (+50,
			// +30) when scaling back.
			dragged.SetPosition(Vector2Ext.MoveBy(dragged.Position, sign * dragged.FrameWidth / 4, sign * dragged.FrameHeight / 4));
		}

		/// <summary>
		/// The sprite must be a ShapePuzzle, since the cast result is dereferenced without a null
		/// check; OnDragFeedback fires on every call.
		/// </summary>
		public void ShowDraggingFeedback(Sprite dragged)
		{
			ShapePuzzle highlight;
			ShapePuzzle draggedPiece = dragged as ShapePuzzle;
			// The highlight shown last is hidden, and shown again only while the piece is still
			// near it; it is not cleared.
			if (draggedPiece.HighlightPossible)
			{
				if (draggedPiece.Highlight != null)
				{
					draggedPiece.Highlight.Visible = false;
				}
				if (IsDraggedInSnapablePosition(draggedPiece, out highlight))
				{
					draggedPiece.Highlight = highlight;
					highlight.Visible = true;
				}
			}
			if (OnDragFeedback != null)
			{
				OnDragFeedback.Invoke(draggedPiece);
			}
		}

		bool IsDraggedInSnapablePosition(ShapePuzzle dragged, out ShapePuzzle highlight)
		{
			highlight = null;
			if (dragged != null && dragged.HighlightPossible)
			{
				foreach (var h in dragged.Highlights)
				{
					var d = Vector2Ext.DistanceAbs(dragged.Position, h.Position);
					// Both differences must be strictly under 50: a piece at (100,100) matches an
					// outline at (140,60) but not one at (150,100). The first match in list order
					// wins.
					if (d.X < 50 && d.Y < 50)
					{
						highlight = h;
						return true;
					}
				}
			}
			return false;
		}

		public void HandleDrop()
		{
			// Kept so Update can nudge this piece with the arrow keys; LastDragged must be set
			// here, as the else branch dereferences it.
			LastDropped = LastDragged;
			ShapePuzzle highlight;
			if (IsDraggedInSnapablePosition(LastDragged, out highlight))
			{
				// Snaps onto the outline just matched, which becomes the piece's Highlight.
				LastDragged.Highlight = highlight;
				LastDragged.SetPosition(LastDragged.Highlight.Position);
				// Snapped is set before scaling so SetPuzzleFinalScale skips the shift and the
				// piece stays exactly on the outline.
				LastDragged.Snapped = true;
				SetPuzzleFinalScale(LastDragged);
				AudioService.PlaySound("fairy");
				// The snapped piece now covers its outline, so the outline is hidden.
				LastDragged.Highlight.Visible = false;
				if (OnDropped != null)
				{
					OnDropped.Invoke(LastDragged);
				}
			}
			else
			{
				if (!LastDragged.IsHighlight && !LastDragged.Snapped)
				{
					// Undoes the offset added when scaling up, which a snapped piece never got.
					SetDraggedPositionWhenScaling(LastDragged, false);
				}
			}
		}


	}

}
