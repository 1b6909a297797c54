// The Unity player's start: takes the screen size from the command line, then runs typed commands (Player.cs).
using System;
using UnityEngine;

namespace GamePlayer
{
	public static class Program
	{
		// Reads one command a line from standard input until its end, `quit`, or Application.Quit.
		// The screen's size comes as a Unity player takes it: -screen-width W -screen-height H.
		public static int Main(string[] args)
		{
			for (int i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "-screen-width") Host.ScreenWidth = int.Parse(args[i + 1]);
				if (args[i] == "-screen-height") Host.ScreenHeight = int.Parse(args[i + 1]);
			}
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
