using System;
using System.IO;

/// <summary>
/// Starts a scene through the host with a fresh PlayerPrefs file and plays commands, returning what
/// the game printed.
/// </summary>
static class Play
{
	public static void start(string scene)
	{
		Host.start(scene, Path.GetTempFileName());
	}

	public static string run(params string[] commands)
	{
		var output = new StringWriter();
		var was = Console.Out;
		Console.SetOut(output);
		try { foreach (var c in commands) Host.command(c); }
		finally { Console.SetOut(was); }
		return output.ToString();
	}
}
