/*
 * Loads Content/name.wav afresh on each call and plays it once, closing the file stream right
 * after loading.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace Commons
{
	public static class AudioService
	{
		/// <summary>
		/// Plays Content/name.wav.
		/// </summary>
		public static void PlaySound(string name)
		{
			using (Stream stream = TitleContainer.OpenStream(Path.Combine(GameBase.Instance.Content.RootDirectory, name + ".wav")))
			{
				SoundEffect.FromStream(stream).Play();
			}
		}
	}
}
