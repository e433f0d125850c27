// Each test plays the scene as example/ starts it, on the stand-ins, one test at a time with PlayerPrefs cleared.
using System;
using System.IO;
using System.Linq;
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
	// Gives what the start printed.
	protected string Start(Action<IntegrationManager> inspector = null)
	{
		Application.Quit();
		foreach (FieldInfo field in typeof(IntegrationManager).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
			field.SetValue(null, null);
		manager = Host.Build();
		inspector?.Invoke(manager);
		Host.Play(manager);
		return Printed();
	}

	// What was printed since the last call.
	protected string Printed()
	{
		string printed = output.ToString();
		output.GetStringBuilder().Clear();
		return printed;
	}

	// What the game's subscriptions to the callbacks printed since the last call.
	protected string[] Reported()
	{
		return Printed().Split('\n').Where(l => l.StartsWith("Rewarded video:") || l.StartsWith("Item purchased:")).ToArray();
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
