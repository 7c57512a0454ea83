using System;

/// <summary>
/// Starts the game to its main menu, then reads typed commands from standard input until quit.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		GamePlayer.Start(args.Length > 0 ? args[0] : "player.prefs");
		Console.WriteLine(GamePlayer.Help);
		string line;
		while (!UnityEngine.Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			GamePlayer.Execute(line, Console.Out);
		}
	}
}
