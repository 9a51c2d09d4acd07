using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh run of the game through the host, on an empty persistent folder of its own.</summary>
public class Run : IDisposable
{
	public readonly string persistent = Path.Combine(Path.GetTempPath(), "tchamp-test-" + Guid.NewGuid().ToString("N"));

	public Run()
	{
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", persistent);
		start();
	}

	/// <summary>Starts the program again, as a new launch: statics as at load, the first scene loaded.</summary>
	public void start()
	{
		typeof(GlobalVariables).TypeInitializer.Invoke(null, null);
		typeof(SaverLoader).TypeInitializer.Invoke(null, null);
		Host.start();
	}

	public void does(params string[] commands)
	{
		foreach (string c in commands) Host.command(c);
	}

	public string file(string name) { return Path.Combine(persistent, name); }

	public void Dispose()
	{
		Assert.Equal(0, Engine.exceptionCount);
		Engine.reset();
		Directory.Delete(persistent, true);
	}
}
