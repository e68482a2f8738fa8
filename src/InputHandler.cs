using Microsoft.Xna.Framework.Input;

namespace Commons
{
	/// <summary>
	/// This frame's and the last frame's keyboard and mouse state.
	/// </summary>
	public static class InputHandler
	{
		public static KeyboardState CurrentKeyboard;
		public static KeyboardState LastKeyboard;
		public static MouseState CurrentMouse;
		public static MouseState LastMouse;

		public static void Update()
		{
			Update(Keyboard.GetState(), Mouse.GetState());
		}

		public static void Update(KeyboardState keyboard, MouseState mouse)
		{
			LastKeyboard = CurrentKeyboard;
			CurrentKeyboard = keyboard;
			LastMouse = CurrentMouse;
			CurrentMouse = mouse;
		}

		/// <summary>
		/// True on the frame the key goes down.
		/// </summary>
		public static bool KeyboardPressed(Keys key)
		{
			return CurrentKeyboard.IsKeyDown(key) && LastKeyboard.IsKeyUp(key);
		}
	}
}
