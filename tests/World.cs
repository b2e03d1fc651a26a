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
}
