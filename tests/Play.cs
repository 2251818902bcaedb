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
		Host.trace = line => trace.Add(Host.time.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " " + line);
		Example.Setup(options);
		if (level != null) Example.Start(level);
	}

	Script script = new Script();

	/// <summary>Input lines as in the example's input files, times counted from the start.</summary>
	public Play Input(params string[] lines) {
		script = Script.Load(lines);
		return this;
	}

	/// <summary>Frames, with the input applied before each, as the example runs them.</summary>
	public Play Run(float seconds) {
		for (int i = (int)System.Math.Round(seconds / Host.dt); i > 0; i--) {
			script.Apply(Host.time);
			Host.Frame();
		}
		return this;
	}

	/// <summary>Runs until that game time.</summary>
	public Play Until(float time) => Run(time - Host.time);

	public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

	public static T Field<T>(object target, string name) =>
		(T)target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(target);

	/// <summary>Calls a script's private method, as its own code would.</summary>
	public static object Call(object target, string method, params object[] args) =>
		target.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).Invoke(target, args);

	public static void Set(object target, string name, object value) =>
		target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(target, value);

	/// <summary>Trace lines of that kind (and text), time stamps left out.</summary>
	public List<string> Lines(string start) =>
		trace.Select(l => l.Substring(l.IndexOf(' ') + 1)).Where(l => l.StartsWith(start)).ToList();
}
