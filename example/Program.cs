using System;
using System.IO;

/// <summary>
/// Starts the game: dotnet run --project example [DATA_FOLDER], then one command a line.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		string data = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "logo-quiz");
		Host host = new Host(data, Console.WriteLine);
		Console.WriteLine(host.Screen());
		string line;
		while (!host.Quit && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Console.WriteLine(host.Run(line));
		}
		Console.WriteLine(host.Quit ? "Application quit" : "End of input");
	}
}
