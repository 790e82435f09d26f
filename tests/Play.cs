using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the example (the program's start) in a fresh process on a data folder, with commands on its input.
public static class Play
{
	public static string NewData()
	{
		return Directory.CreateTempSubdirectory("nails-").FullName;
	}

	public static string Run(string data, params string[] commands)
	{
		var start = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "Example.dll")}\" --data \"{data}\"")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			WorkingDirectory = AppContext.BaseDirectory,
		};
		using var process = Process.Start(start);
		var error = process.StandardError.ReadToEndAsync();
		var output = process.StandardOutput.ReadToEndAsync();
		process.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
		process.StandardInput.Close();
		Assert.True(process.WaitForExit(120000), "the example did not end");
		return output.Result + error.Result;
	}

	// The text after the last "show NAME" line that names NAME.
	public static string Shown(string output, string name)
	{
		string found = null;
		foreach (var line in output.Split('\n'))
		{
			if (line.StartsWith(name + " ") || line.StartsWith(name + ":"))
			{
				found = line;
			}
		}
		return found;
	}
}
