// Plays typed commands into the example host, a fresh process each time, and returns what it prints.
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Host
{
	public static string Play(string level, params string[] commands)
	{
		var start = new ProcessStartInfo("dotnet", "example.dll " + level) { RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = AppContext.BaseDirectory };
		using var host = Process.Start(start);
		host.StandardInput.Write(string.Join("\n", commands) + "\n");
		host.StandardInput.Close();
		string output = host.StandardOutput.ReadToEnd();
		host.WaitForExit();
		return output;
	}

	// The game level with its cutscene skipped and a fixed seed, so no idle event fires in a test.
	public static string Game(params string[] commands) => Play("game", ["set Cutscene skipCutscene true", "set Random seed 3", .. commands]);

	// Asserts that the lines appear in this order.
	public static void InOrder(string output, params string[] lines)
	{
		int at = 0;
		foreach (var line in lines) Assert.True((at = output.IndexOf(line, at)) >= 0, "missing in order: " + line + "\n" + output);
	}
}
