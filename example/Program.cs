// Starts the scene as the Unity host does, then each argument is a button press; after each, the canvas is printed.
using System;
using UnityEngine;

IntegrationManager manager = Host.Build();
Host.Play(manager);
foreach (string press in args)
{
	Console.WriteLine("> " + press);
	Host.Press(manager, press);
	Console.Write("Canvas:\n" + Host.Shows(manager.GetCanvas()));
}
Application.Quit();
