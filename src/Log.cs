/*
 * Writes each info message to the console as one line.
 */
using System;

namespace Commons
{
	public static class Log
	{
		public static void AddInfo(string message)
		{
			Console.WriteLine(message);
		}
	}
}
