/*
 * Drives ShapeDragDropManager frame by frame with made-up mouse and key states and checks where a
 * puzzle piece ends up. The piece is 100x100 at start scale 0.4, so it covers 40x40 from its
 * corner until it is grabbed. Frame feeds one input state to InputHandler and then runs one
 * manager update, so each call is one frame. The constructor ends with a released frame over the
 * piece, so a test's first pressed Frame is a fresh click rather than a held button.
 */
using System.Collections.Generic;
using Commons.Components;
using Commons.Entities;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Commons.Tests
{
	/// <summary>
	/// A 100x100 piece at (100, 200), shown at the start scale of 0.4, and its outline at (300, 40).
	/// </summary>
	public class DragDropTests : GameTests
	{
		ShapeDragDropManager manager = new ShapeDragDropManager();
		ShapePuzzle piece;
		ShapePuzzle outline;
		List<ShapePuzzle> dropped = new List<ShapePuzzle>();
		int feedbacks;

		// Made here, not in field initializers, which run before the base class starts the game.
		public DragDropTests()
		{
			piece = Piece(100, 200);
			outline = Piece(300, 40);
			outline.IsHighlight = true;
			outline.Visible = false;
			piece.Scale = ShapeDragDropManager.PuzzleStartScale;
			piece.Highlights = new List<ShapePuzzle> { outline };
			manager.Add(piece);
			// Drops reported through OnDropped collect here, so a test can see whether a drop
			// counted and how often.
			manager.OnDropped = dropped.Add;
			manager.OnDragFeedback = p => feedbacks++;
			Frame(110, 210, false);
		}

		static ShapePuzzle Piece(float x, float y)
		{
			ShapePuzzle piece = new ShapePuzzle();
			piece.DefaultAssetName = "Images\\piece";
			piece.DefaultAssetTotalFrames = 1;
			piece.Init(new Vector2(x, y));
			return piece;
		}

		/// <summary>
		/// InputHandler.Update shifts the previous state into Last, so each call is one frame with
		/// this pointer, this left button and these held keys.
		/// </summary>
		void Frame(int x, int y, bool pressed, params Keys[] keys)
		{
			ButtonState left = pressed ? ButtonState.Pressed : ButtonState.Released;
			InputHandler.Update(new KeyboardState(keys), new MouseState(x, y, 0, left, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released));
			manager.Update(new GameTime());
		}

		[Fact]
		public void PieceGrowsFollowsLightsItsOutlineAndSnapsOntoIt()
		{
			Frame(110, 210, true);
			Assert.Same(piece, manager.Dragged);
			Assert.Equal(1f, piece.Scale);
			// Grown from 0.4 to 1 about the click at (110, 210): the 10-pixel offset becomes 10 /
			// 0.4 = 25, so the corner moves to (110 - 25, 210 - 25) = (75, 175).
			Assert.Equal(new Vector2(75, 175), piece.Position);
			Frame(340, 80, true);
			// Moving by (230, -130) puts the corner at (305, 45), 5 pixels off the outline at
			// (300, 40) and close enough to light it.
			Assert.Equal(new Vector2(305, 45), piece.Position);
			Assert.True(outline.Visible);
			Assert.Same(outline, piece.Highlight);
			Assert.Equal(1, feedbacks);
			Frame(340, 80, false);
			Assert.Null(manager.Dragged);
			// On release the piece jumps onto the outline's corner (300, 40) and keeps scale 1.
			Assert.Equal(outline.Position, piece.Position);
			Assert.True(piece.Snapped);
			Assert.Equal(1f, piece.Scale);
			Assert.False(outline.Visible);
			Assert.Equal(new[] { piece }, dropped);
			Assert.Same(piece, manager.LastDropped);
		}

		[Fact]
		public void OutlineHidesWhenPieceMovesAwayAndDropElsewhereUndoesTheGrowth()
		{
			Frame(110, 210, true);
			Frame(340, 80, true);
			// Here the corner is at (365, 45), 65 right of the outline and out of its reach, so
			// the outline hides again.
			Frame(400, 80, true);
			Assert.False(outline.Visible);
			Frame(150, 210, true);
			Frame(150, 210, false);
			Assert.False(piece.Snapped);
			// The drop misses every outline and undoes the growth shift: (115, 175) + (25, 25) =
			// (140, 200), the start corner moved by the pointer's net (40, 0).
			Assert.Equal(new Vector2(140, 200), piece.Position);
			Assert.Equal(ShapeDragDropManager.PuzzleStartScale, piece.Scale);
			Assert.Empty(dropped);
			// LastDropped is set even though the drop missed and OnDropped did not fire.
			Assert.Same(piece, manager.LastDropped);
			// (0, 0) lies outside the 40x40 piece now at (140, 200), so nothing is picked up.
			Frame(0, 0, true);
			Assert.Null(manager.Dragged);
			// Clicked within reach of another outline, it snaps onto that one, not the one it remembers.
			ShapePuzzle near = Piece(120, 180);
			piece.Highlights.Add(near);
			// A released frame first, so the next pressed frame counts as a new click.
			Frame(150, 210, false);
			Frame(150, 210, true);
			Frame(150, 210, false);
			Assert.Equal(near.Position, piece.Position);
		}

		[Fact]
		public void MovingStraightIntoAnotherOutlinesReachHidesTheFirst()
		{
			// A second outline 80 below the first, so an 80-pixel move straight down takes the
			// corner from (305, 45) to (305, 125), into this outline's reach.
			ShapePuzzle next = Piece(300, 120);
			piece.Highlights.Add(next);
			Frame(110, 210, true);
			Frame(340, 80, true);
			Frame(340, 160, true);
			Assert.False(outline.Visible);
			Assert.Same(next, piece.Highlight);
		}

		/// <summary>
		/// A snapped piece is picked up only when both the manager's CanDragSnapped and the piece's
		/// CanBeDraggedWhenSnapped are true; whether or not it is picked up, releasing it at the
		/// same spot leaves it at (100, 200).
		/// </summary>
		[Theory]
		[InlineData(false, true, false)]
		[InlineData(true, false, false)]
		[InlineData(true, true, true)]
		public void SnappedPieceIsPickedUpOnlyWhenManagerAndPieceAllowItAndStaysWhereItIsDropped(bool canDragSnapped, bool canBeDraggedWhenSnapped, bool picked)
		{
			piece.Snapped = true;
			manager.CanDragSnapped = canDragSnapped;
			piece.CanBeDraggedWhenSnapped = canBeDraggedWhenSnapped;
			Frame(110, 210, true);
			Assert.Equal(picked, manager.Dragged == piece);
			Frame(110, 210, false);
			Assert.Equal(new Vector2(100, 200), piece.Position);
		}

		[Fact]
		public void EachArrowPressNudgesTheLastDroppedPieceOneUnit()
		{
			Frame(110, 210, true);
			// The press and release without moving make the piece LastDropped and leave it at
			// (100, 200).
			Frame(110, 210, false);
			Frame(110, 210, false, Keys.Left);
			// Left is still held from the last frame, so this frame is not a new press and takes
			// no step; after Up the piece is at (99, 199).
			Frame(110, 210, false, Keys.Left);
			Frame(110, 210, false, Keys.Up);
			Assert.Equal(new Vector2(99, 199), piece.Position);
			// Right and Down pressed on the same frame each count once, bringing it back to (100,
			// 200).
			Frame(110, 210, false, Keys.Right, Keys.Down);
			Assert.Equal(new Vector2(100, 200), piece.Position);
		}
	}
}
