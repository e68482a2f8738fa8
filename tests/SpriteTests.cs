/*
 * Checks the example game started by GameTests, and groups, single sprites and the two rotators on
 * their own. Most checks render a draw onto the 800x480 target and read one pixel's alpha at index
 * y * 800 + x. The star image is 32 pixels wide, and full alpha one pixel in from a star's corner
 * marks where a star is drawn. Time(total, elapsed) is used where lifetimes or spawning depend on
 * elapsed time; the other updates pass a zero GameTime. All tests share one started game and run
 * one at a time.
 */
using System;
using System.Collections.Generic;
using Commons.Components;
using Commons.Entities.Sprites;
using Commons.Example;
using Microsoft.Xna.Framework;
using Xunit;

namespace Commons.Tests
{
	public class SpriteTests : GameTests
	{
		[Fact]
		public void ExampleStartsAndRunsEveryPart()
		{
			// Read before RunOneFrame, so the frame can be seen to move the first star and turn
			// the circler.
			Vector2 star = Started.Stars.GetList()[0].Position;
			float angle = Started.Circler.angle;
			Started.RunOneFrame();
			Assert.Equal(new object[] { Started.Stars, Started.Outlines, Started.Pieces }, Started.Components);
			Assert.Equal(3, Started.Pieces.Count);
			Assert.NotEqual(star, Started.Stars.GetList()[0].Position);
			Assert.True(Started.Circler.angle > angle);
			Assert.NotNull(Started.Trail);
		}

		[Fact]
		public void GroupLaysOutFloatsAddsQueuedRemovesDeadAndDraws()
		{
			SpriteGroup<Star> group = new SpriteGroup<Star>(Started.Screen);
			Star queued = group.AddSprite("Images\\star");
			// FrameWidth needs a loaded texture, so AddSprite hands back an initialised sprite.
			Assert.Equal(32, queued.FrameWidth);
			group.CreateHorizontalGroup(4, 10, 100, 300, 100, true);
			Star last = group.GetList()[3];
			Assert.Equal(4, group.Count);
			Assert.InRange(last.X, 310, 360);
			Assert.InRange(last.Y, 300, 400);
			// Vector2.Max with its negation gives the absolute velocity, so each axis must be
			// moving at 0.3 one way or the other.
			Assert.Equal(new Vector2(0.3f), Vector2.Max(last.Velocity, -last.Velocity));
			List<Star> items = new List<Star> { new Star(), new Star(), new Star() };
			items.ForEach(s => s.Init(new Vector2(-100, -100)));
			// The list replaces the group's earlier four sprites; only its first two are placed,
			// so the third keeps x = -100 from Init.
			group.CreateHorizontalGroup(2, 10, 100, 300, items);
			Assert.Equal(items, group.GetList());
			Assert.InRange(items[1].X, 110, 160);
			Assert.Equal(-100, items[2].X);
			group.StartFloat();
			Assert.Equal(1f, Math.Abs(items[0].Velocity.X));
			// Marked dead before the update, so that one update both removes it and appends the
			// queued star at the end.
			items[2].Alive = false;
			group.AddSpriteAtUpdateEnd(queued);
			group.UpdateSprites = true;
			Vector2 position = items[0].Position;
			group.Update(new GameTime());
			Assert.Equal(new[] { items[0], items[1], queued }, group.GetList());
			Assert.True(queued.Float);
			// Even with zero elapsed time, a floating sprite moves by exactly one Velocity,
			// because Sprite.Update adds Velocity once per call and not per second.
			Assert.Equal(position + items[0].Velocity, items[0].Position);
			Color[] pixels = Render(() => group.Draw(new GameTime()));
			// One pixel in from the first item's corner, at (X + 1, Y + 1), must be drawn opaque.
			Assert.Equal(255, pixels[((int)items[0].Y + 1) * 800 + (int)items[0].X + 1].A);
		}

		[Fact]
		public void HiddenOrSelfLessGroupDrawsNothingAndHiddenOneDoesNotUpdate()
		{
			SpriteGroup<Star> group = new SpriteGroup<Star>(Started.Screen);
			group.CreateHorizontalGroup(3, 10, 100, 100, 50, true);
			group.UpdateSprites = true;
			group.AddSpriteAtUpdateEnd(new Star());
			Vector2 position = group.GetList()[0].Position;
			group.Visible = false;
			// While hidden, Update neither moves the sprites nor takes in the queued star, so the
			// count stays 3.
			group.Update(new GameTime());
			Assert.Equal(3, group.Count);
			Assert.Equal(position, group.GetList()[0].Position);
			Assert.All(Render(() => group.Draw(new GameTime())), p => Assert.Equal(0, p.A));
			group.Visible = true;
			// Visible again but with DrawSelf off, Draw still leaves every pixel clear.
			group.DrawSelf = false;
			Assert.All(Render(() => group.Draw(new GameTime())), p => Assert.Equal(0, p.A));
		}

		[Fact]
		public void SpriteDiesOnlyOnceItsSetLifeExpectancyPasses()
		{
			Sprite sprite = new Sprite("Images\\star");
			// With no LifeExpectancy set it is 0, so 10 seconds of LifeTime leave the sprite
			// alive.
			sprite.Update(Time(10000, 10000));
			Assert.True(sprite.Alive);
			sprite.LifeExpectancy = 10.5;
			// LifeTime reaches 10.4, under 10.5; the next 0.2 s takes it to 10.6, past the limit.
			sprite.Update(Time(10400, 400));
			Assert.True(sprite.Alive);
			sprite.Update(Time(10600, 200));
			Assert.False(sprite.Alive);
		}

		[Fact]
		public void FloatingSpriteTurnsBackOnEachAxisAtFloatRadius()
		{
			Sprite sprite = new Sprite("Images\\star");
			sprite.Float = true;
			sprite.FloatRadius = 2;
			sprite.Velocity = new Vector2(1, 0.5f);
			// Trace with radius 2: (1, 0.5), then (2, 1), where |2| >= 2 turns X to -1, then (1,
			// 1.5), with Y still under 2.
			for (int i = 0; i < 3; i++)
			{
				sprite.Update(new GameTime());
			}
			Assert.Equal(new Vector2(1, 1.5f), sprite.Position);
			Assert.Equal(new Vector2(-1, 0.5f), sprite.Velocity);
		}

		[Fact]
		public void TrailSpawnsFadesRemovesAndStopsAfterOneTurn()
		{
			SpriteRotator trail = new SpriteRotator { X = 100, Y = 100 };
			double ms = 0;
			int updates = 0;
			// Runs until the trail stops on its own, which takes 14 updates.
			while (!trail.Stopped)
			{
				// The second update comes too soon for a star.
				double elapsed = updates == 1 ? 20 : 70;
				ms += elapsed;
				trail.Update(Time(ms, elapsed));
				updates++;
				// The first star stands Offset below the centre; by update 11 it has lived 0.65 s.
				byte alpha = Render(trail.Draw)[141 * 800 + 101].A;
				// At update 10 the clock is 70 + 20 + 8 × 70 = 650 ms, so the first star has lived
				// 0.58 s and is partly faded.
				if (updates == 10)
				{
					Assert.InRange(alpha, 160, 180);
				}
				if (updates == 11)
				{
					Assert.Equal(0, alpha);
				}
			}
			Assert.Equal(14, updates);
			// Once stopped, the trail draws nothing at all.
			Assert.All(Render(trail.Draw), p => Assert.Equal(0, p.A));
		}

		[Fact]
		public void SimpleRotatorCirclesTheCentre()
		{
			SpriteRotatorSimple rotator = new SpriteRotatorSimple("Images\\star", new Vector2(200, 200));
			rotator.Update();
			// After one update there is full alpha at (201, 281), just inside a star whose corner
			// is 80 straight below the centre (200, 200).
			Assert.Equal(255, Render(rotator.Draw)[281 * 800 + 201].A);
			for (int i = 0; i < 31; i++)
			{
				rotator.Update();
			}
			Color[] pixels = Render(rotator.Draw);
			// After 32 updates in all, the star sits to the right of the centre near (280, 202),
			// and the spot below is clear.
			Assert.Equal(255, pixels[203 * 800 + 281].A);
			Assert.Equal(0, pixels[281 * 800 + 201].A);
		}
	}
}
