using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the example (the program's start) in a fresh process on a data folder, with commands on its input.
public static class Play
{
	public static string NewData()
	{
		// A new temporary folder per call, so runs share prefs and saves only when a test passes
		// the same path again.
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
		// Both streams are read before input is written, so a full output pipe cannot block the
		// child.
		var error = process.StandardError.ReadToEndAsync();
		var output = process.StandardOutput.ReadToEndAsync();
		// The closing quit ends the example; closing input also gives it end of file.
		process.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
		process.StandardInput.Close();
		Assert.True(process.WaitForExit(120000), "the example did not end");
		// Errors come after output, so "Exception" checks see both.
		return output.Result + error.Result;
	}

	// Menu → New → the painting step, then the commands (separated by '|'), in a fresh process and data folder.
	public static string InPainting(string commands)
	{
		return Run(NewData(), new[] { "click LogInNO", "click Dugme New", "wait 4", "click Next", "wait 2", "click Next", "wait 2" }.Concat(commands.Split('|')).ToArray());
	}

	// What each line naming NAME printed, after "NAME: ".
	public static List<string> Seen(string output, string name)
	{
		// Skips "NAME: "; the line must start with NAME and a colon.
		return output.Split('\n').Where(l => l.StartsWith(name + ":")).Select(l => l.Substring(name.Length + 2)).ToList();
	}

	// The text after the last "show NAME" line that names NAME.
	public static string Shown(string output, string name)
	{
		string found = null;
		foreach (var line in output.Split('\n'))
		{
			// Also matches "NAME ", so a longer name starting with NAME and a space matches too;
			// the whole last matching line is returned, or null if none.
			if (line.StartsWith(name + " ") || line.StartsWith(name + ":"))
			{
				found = line;
			}
		}
		return found;
	}
}
