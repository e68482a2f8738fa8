using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Commons
{
	/// <summary>
	/// The game that the components belong to; it refreshes InputHandler before they update.
	/// </summary>
	public class GameBase : Game
	{
		public static GameBase Instance;
		public GraphicsDeviceManager Graphics;
		public SpriteBatch SpriteBatch;

		public GameBase()
		{
			Instance = this;
			Graphics = new GraphicsDeviceManager(this);
			Content.RootDirectory = "Content";
		}

		protected override void LoadContent()
		{
			SpriteBatch = new SpriteBatch(GraphicsDevice);
		}

		protected override void Update(GameTime gameTime)
		{
			InputHandler.Update();
			base.Update(gameTime);
		}
	}
}
