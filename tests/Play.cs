// Test helper: starts the example's levels as the example does and keeps the trace they print.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play {
	public readonly List<string> trace = new List<string>();

	/// <summary>The persistent objects, then the level, loaded at the end of the first frame.</summary>
	public Play(string level = null, Options options = null) {
		Host.trace = null;
		Example.Setup(options);
		Host.trace = line => trace.Add(Host.time.ToString("0.00") + " " + line);
		if (level != null) Example.Start(level);
	}

	public Play Run(float seconds) {
		Host.Run(seconds);
		return this;
	}

	public Play Tap(string name) {
		Host.Press(name);
		Host.Frame();
		Host.Release(name);
		Host.Frame();
		return this;
	}

	/// <summary>Trace lines of that kind (and text), time stamps left out.</summary>
	public List<string> Lines(string start) =>
		trace.Select(l => l.Substring(l.IndexOf(' ') + 1)).Where(l => l.StartsWith(start)).ToList();
}
