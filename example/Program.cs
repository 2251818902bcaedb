// Starts the game the way the engine would: dotnet run --project example -- LEVEL [--seconds N]
// [--input FILE] [--seed N] [--lang CODE] [--system-language NAME] [--rig control] [--watch NAME]...
// Runs the frame loop on the engine stand-in, applies the input file and prints the trace.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program {
	public static int Main(string[] args) {
		if (args.Length == 0) {
			Console.Error.WriteLine("usage: LEVEL [--seconds N] [--input FILE] [--seed N] [--lang CODE] [--system-language NAME] [--rig control] [--watch NAME]...");
			return 2;
		}
		Options options = new Options();
		float seconds = 30;
		string input = null;
		List<string> watch = new List<string>();
		for (int i = 1; i < args.Length; i++) {
			string value = i + 1 < args.Length ? args[i + 1] : string.Empty;
			switch (args[i]) {
				case "--seconds": seconds = float.Parse(value, CultureInfo.InvariantCulture); break;
				case "--input": input = value; break;
				case "--seed": options.seed = int.Parse(value); break;
				case "--lang": options.lang = value; break;
				case "--system-language": options.systemLanguage = Enum.Parse<SystemLanguage>(value, true); break;
				case "--rig": options.controlRig = value == "control"; break;
				case "--watch": watch.Add(value); break;
				default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
			}
			i++;
		}
		Script script = input == null ? new Script() : Script.Load(File.ReadAllLines(input));
		Host.trace = line => Console.WriteLine(Stamp() + " " + line);
		Example.Setup(options);
		Example.Start(args[0]);
		float next = 1;
		while (Host.time < seconds - 0.001f) {
			script.Apply(Host.time);
			Host.Frame();
			if (Host.time >= next - 0.001f) {
				Console.WriteLine(Stamp() + " state " + Example.State(watch));
				next += 1;
			}
		}
		return 0;
	}

	static string Stamp() => Host.time.ToString("0.00", CultureInfo.InvariantCulture);
}

/// <summary>Scripted input: one line per input, TIME VERB ARGS, # starts a comment.</summary>
public class Script {
	readonly List<(float time, string verb, string[] args)> lines = new List<(float, string, string[])>();
	int next;

	public static Script Load(IEnumerable<string> text) {
		Script script = new Script();
		foreach (string raw in text) {
			string line = raw.Split('#')[0].Trim();
			if (line.Length == 0) continue;
			string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			float time = float.Parse(words[0], CultureInfo.InvariantCulture);
			string[] args = words[2..];
			script.lines.Add((time, words[1], args));
			if (words[1] == "tap") script.lines.Add((time + Host.dt, "release", args));
		}
		script.lines.Sort((a, b) => a.time.CompareTo(b.time));
		return script;
	}

	/// <summary>Applies every line due by this time, before the next frame runs.</summary>
	public void Apply(float now) {
		for (; next < lines.Count && lines[next].time <= now + 0.001f; next++) {
			(float _, string verb, string[] a) = lines[next];
			switch (verb) {
				case "press": case "tap": Host.Press(a[0]); break;
				case "release": Host.Release(a[0]); break;
				case "axis": Host.Axis(a[0], Number(a[1])); break;
				case "mouse": Host.Mouse(Number(a[0]), Number(a[1])); break;
				case "click": Host.Click(Number(a[0]), Number(a[1])); break;
				default: throw new FormatException("unknown input verb " + verb);
			}
		}
	}

	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);
}
