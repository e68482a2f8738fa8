using System;
using Commons.Example;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true, MaxParallelThreads = 1)]

namespace Commons.Tests
{
	/// <summary>
	/// The example game, started once before the first test makes a sprite, and what a test
	/// draws rendered off-screen.
	/// </summary>
	public abstract class GameTests
	{
		protected static readonly ExampleGame Started = Start();

		// Explicit, so that making the first test starts the game.
		static GameTests()
		{
		}

		static ExampleGame Start()
		{
			ExampleGame game = new ExampleGame();
			game.RunOneFrame();
			return game;
		}

		protected static GameTime Time(double totalMilliseconds, double elapsedMilliseconds)
		{
			return new GameTime(TimeSpan.FromMilliseconds(totalMilliseconds), TimeSpan.FromMilliseconds(elapsedMilliseconds));
		}

		/// <summary>
		/// The 800x480 pixels that draw leaves on a transparent target.
		/// </summary>
		protected static Color[] Render(Action draw)
		{
			GraphicsDevice device = Started.GraphicsDevice;
			using (RenderTarget2D target = new RenderTarget2D(device, 800, 480))
			{
				device.SetRenderTarget(target);
				device.Clear(Color.Transparent);
				draw();
				device.SetRenderTarget(null);
				Color[] pixels = new Color[800 * 480];
				target.GetData(pixels);
				return pixels;
			}
		}

		protected static Color[] Render(Action<SpriteBatch, GameTime> draw)
		{
			return Render(() =>
			{
				SpriteBatch spriteBatch = Started.Screen.CallBeginSpriteBatch(null, SpriteSortMode.Deferred, null);
				draw(spriteBatch, new GameTime());
				spriteBatch.End();
			});
		}
	}
}
