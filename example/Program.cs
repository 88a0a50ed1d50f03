// The start: runs the game from MainMenu (or the scene named by --scene), one typed command a line, until the end
// of the input or `quit`. Settings: --seed N, --prefs FILE, --controls phone|computer, --scene NAME.
using System;

namespace Start
{
	static class Program
	{
		static int Main(string[] args)
		{
			Settings settings;
			try { settings = Settings.Parse(args); }
			catch (Exception e)
			{
				Console.Error.WriteLine("error: " + e.Message);
				return 2;
			}
			var game = new Game(settings, Console.Out, Console.Error);
			string line;
			while ((line = Console.ReadLine()) != null && game.Command(line)) { }
			return 0;
		}
	}
}
