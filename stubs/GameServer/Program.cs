// Console of the game server stand-in: `dotnet run --project stubs/GameServer [port]` (8090 by default).
// Typed lines: `mail <account> <text>` delivers a new mail to that account's role; `quit` stops; with no console
// input it runs until it is ended.
using System;
using System.IO;

public static class Program
{
	public static void Main(string[] args)
	{
		GameServer server = new GameServer(Path.Combine(AppContext.BaseDirectory, "data.json"));
		server.Start(args.Length > 0 ? int.Parse(args[0]) : 8090);
		Console.WriteLine("game server stand-in on " + server.Url);
		string line;
		while ((line = Console.ReadLine()) != "quit")
		{
			if (line == null) { System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite); }
			string[] words = line.Split(' ', 3);
			if (words[0] == "mail" && words.Length == 3)
			{
				Console.WriteLine(server.DeliverMail(words[1], words[2]) ? "mail delivered to " + words[1] : "no such account");
			}
			else if (line.Length > 0)
			{
				Console.WriteLine("commands: mail <account> <text> | quit");
			}
		}
		server.Stop();
	}
}
