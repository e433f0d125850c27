// Each test plays the scene as example/ starts it, on the stand-ins, one test at a time with PlayerPrefs cleared.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Session : IDisposable
{
	StringWriter output = new StringWriter();
	protected IntegrationManager manager;

	protected Session()
	{
		PlayerPrefs.DeleteAll();
		Console.SetOut(output);
	}

	// A new play of the game: the last one quits, and Unity reloads the scripts, so their statics start anew.
	protected void Start(Action<IntegrationManager> inspector = null)
	{
		Application.Quit();
		foreach (FieldInfo field in typeof(IntegrationManager).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
			field.SetValue(null, null);
		manager = Host.Build();
		inspector?.Invoke(manager);
		Host.Play(manager);
	}

	// What was printed since the last call.
	protected string Printed()
	{
		string printed = output.ToString();
		output.GetStringBuilder().Clear();
		return printed;
	}

	protected string Canvas()
	{
		return Host.Shows(manager.GetCanvas());
	}

	public void Dispose()
	{
		Application.Quit();
	}
}
