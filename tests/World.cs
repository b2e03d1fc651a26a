using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty world with its prefs in memory, and reads what the stand-ins print.</summary>
public abstract class World
{
	protected readonly StringWriter output = new StringWriter();

	protected World()
	{
		Host.Reset();
		Host.Out = output;
	}

	/// <summary>Starts the player on a scene; what it printed.</summary>
	protected string Start(string scene)
	{
		Player.Start(scene);
		return Take();
	}

	/// <summary>Types the player's commands; what it printed.</summary>
	protected string Do(params string[] commands)
	{
		foreach (string command in commands)
			Player.Do(command);
		return Take();
	}

	string Take()
	{
		string text = output.ToString().Replace("\r", "");
		output.GetStringBuilder().Clear();
		return text;
	}
}
