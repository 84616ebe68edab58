// The start: `dotnet run --project host [SCENE]` begins at Title (or SCENE) and reads one command a
// line from standard input; after each it prints what the player sees.
using System;
using System.Text;

namespace GameHost
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			Console.OutputEncoding = Encoding.UTF8;
			Console.InputEncoding = Encoding.UTF8;
			var game = new Game(args.Length > 0 ? args[0] : "Title");
			Console.WriteLine(game.View());
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (line.Trim() == "quit") break;
				string said = game.Command(line);
				if (said != null) Console.WriteLine(said);
				Console.WriteLine(game.View());
			}
			return 0;
		}
	}
}
