/*
 * Builds one demo screen and runs it. LoadContent lays out floating stars, three puzzle pieces
 * each tied to its own hidden, half-transparent outline, and a circling star. Update lets the base
 * game refresh input and update the components, then drives the puzzle, trail and circler by hand.
 * Draw clears the screen, lets the components draw, then draws the trail and circler in one sprite
 * batch that it ends itself. Draw relies on an earlier Update having created Trail.
 */
using System.Collections.Generic;
using Commons.Components;
using Commons.Entities;
using Commons.Entities.Sprites;
using Commons.Screens;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Commons.Example
{
	/// <summary>
	/// A sprite whose image defaults to the star; Init still has to be called to load it.
	/// </summary>
	public class Star : Sprite
	{
		public Star()
		{
			DefaultAssetName = "Images\\star";
		}
	}

	/// <summary>
	/// Floating stars, a puzzle of three pieces and their outlines, a star trail and a circling star on one screen.
	/// </summary>
	public class ExampleGame : GameBase
	{
		public BaseScreen Screen = new BaseScreen();
		public SpriteGroup<Star> Stars;
		public SpriteGroup<ShapePuzzle> Outlines;
		public SpriteGroup<ShapePuzzle> Pieces;
		/// <summary>
		/// Not a component, so Update must call it by hand each frame.
		/// </summary>
		public ShapeDragDropManager Puzzle = new ShapeDragDropManager();
		/// <summary>
		/// Replaced with a fresh one in Update whenever it stops.
		/// </summary>
		public SpriteRotator Trail;
		public SpriteRotatorSimple Circler;

		public static void Main()
		{
			using (ExampleGame game = new ExampleGame())
			{
				game.Run();
			}
		}

		protected override void LoadContent()
		{
			base.LoadContent();
			Stars = new SpriteGroup<Star>(Screen);
			Stars.UpdateSprites = true;
			Stars.CreateHorizontalGroup(8, 20, 95, 320, 100, true);
			Outlines = new SpriteGroup<ShapePuzzle>(Screen);
			Pieces = new SpriteGroup<ShapePuzzle>(Screen);
			List<ShapePuzzle> pieces = new List<ShapePuzzle>();
			for (int i = 0; i < 3; i++)
			{
				// Each outline starts hidden and half transparent, as a highlight its piece can
				// snap onto rather than a sprite to drag.
				ShapePuzzle outline = Outlines.AddSprite("Images\\piece");
				outline.IsHighlight = true;
				outline.Visible = false;
				outline.SetAlpha(0.5f);
				// Outlines sit 180 apart along the top, at x = 60, 240 and 420 with y = 40.
				outline.SetPosition(new Vector2(60 + 180 * i, 40));
				ShapePuzzle piece = new ShapePuzzle();
				piece.DefaultAssetName = "Images\\piece";
				piece.DefaultAssetTotalFrames = 1;
				piece.Scale = ShapeDragDropManager.PuzzleStartScale;
				// The piece lists only its own outline, so that outline is the only one it can
				// light or snap onto.
				piece.Highlights = new List<ShapePuzzle> { outline };
				// Init loads the texture and puts the piece at the origin; its place comes later
				// from Pieces.CreateHorizontalGroup.
				piece.Init(Vector2.Zero);
				pieces.Add(piece);
				Puzzle.Add(piece);
			}
			Pieces.CreateHorizontalGroup(3, 60, 180, 180, pieces);
			// Writes a console line each time Puzzle reports a drop onto an outline.
			Puzzle.OnDropped = piece => Log.AddInfo("dropped on its outline at " + piece.Position);
			// Only the three groups become components; Puzzle, Trail and Circler are updated and
			// drawn by hand below.
			Components.Add(Stars);
			Components.Add(Outlines);
			Components.Add(Pieces);
			Circler = new SpriteRotatorSimple("Images\\star", new Vector2(680, 130));
		}

		protected override void Update(GameTime gameTime)
		{
			base.Update(gameTime);
			// Puzzle reads InputHandler, which base.Update has just refreshed, so this call has to
			// come after it.
			Puzzle.Update(gameTime);
			// The trail goes round once; a new one starts when it stops.
			if (Trail == null || Trail.Stopped)
			{
				Trail = new SpriteRotator { X = 680, Y = 130 };
			}
			Trail.Update(gameTime);
			Circler.Update();
		}

		protected override void Draw(GameTime gameTime)
		{
			GraphicsDevice.Clear(Color.CornflowerBlue);
			base.Draw(gameTime);
			// Begins the shared sprite batch after the components have drawn; it has to be ended
			// here before the frame finishes.
			SpriteBatch spriteBatch = Screen.CallBeginSpriteBatch(null, SpriteSortMode.Deferred, null);
			Trail.Draw(spriteBatch, gameTime);
			Circler.Draw(spriteBatch, gameTime);
			spriteBatch.End();
		}
	}
}
