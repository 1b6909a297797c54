using System;

namespace GamePlayer
{
	public static class Program
	{
		// Reads one command a line from standard input until its end, `quit`, or Application.Quit.
		public static int Main(string[] args)
		{
			Player player = new Player(Console.Out);
			player.Boot();
			string szLine;
			while (!player.Ended && (szLine = Console.ReadLine()) != null)
				player.Execute(szLine);
			player.Shutdown();
			return 0;
		}
	}
}
