// The host's part: sets the screen, registers the two scene builders, loads "Lobby" and reads
// commands from standard input, one a line, until quit, the end of input or Application.Quit.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program
{
	static void Main()
	{
		Screen.width = 1024;
		Screen.height = 576;
		Host.Register("Lobby", Loadgame.LobbyScene);
		Host.Register("Loadgame", Loadgame.LoadgameScene);
		Host.Load("Lobby");
		string line;
		while (!Host.Quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			float[] n = w.Skip(1).Select(a => float.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0).ToArray();
			Console.WriteLine("> " + line.Trim());
			switch (w[0])
			{
				case "wait": Host.Wait(n[0]); break;
				case "tap": Host.Tap(n[0], n[1]); break;
				case "hold": Host.Hold(n[0], n[1], n[2]); break;
				case "drag": Host.Drag(n[0], n[1], n[2], n[3]); break;
				case "pinch": Host.Pinch(n[0], n[1], n[2], n[3]); break;
				case "key": Host.Key(Enum.Parse<KeyCode>(w[1], true)); break;
				case "screen": foreach (string s in Host.Shown()) Console.WriteLine(s); break;
				default: Console.WriteLine("unknown command: " + w[0]); break;
			}
		}
	}
}
