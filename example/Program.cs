// The start: runs the game from MainMenu (or the scene named by --scene), one typed command a line, until the end
// of the input or `quit`. Settings: --seed N, --prefs FILE, --controls phone|computer, --scene NAME.
using System;

namespace Start
{
	static class Program
	{
		/// <summary>
		/// Exit code 2 when the settings are bad or the first scene fails to start; 0 after end of
		/// input or quit.
		/// </summary>
		static int Main(string[] args)
		{
			Game game;
			try { game = new Game(Settings.Parse(args), Console.Out, Console.Error); }
			catch (Exception e)
			{
				Console.Error.WriteLine("error: " + e.Message);
				return 2;
			}
			string line;
			while ((line = Console.ReadLine()) != null && game.Command(line)) { }
			return 0;
		}
	}
}
