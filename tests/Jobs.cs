using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays a scene of the example through the stand-in's frames, as the player would.
public class Jobs
{
	readonly StringWriter output = new StringWriter();

	public Jobs()
	{
		Console.SetOut(output);
		Scenes.Register();
		PlayerPrefs.ints.Clear();
		Input.axes.Clear();
		DriftMode.DRIFT_MODE = 0;
		TEXTS.WELCOME = 0;
	}

	static void Play(string scene, params string[] commands)
	{
		if (scene != null) PlayerLoop.Load(scene);
		foreach (string command in commands) Host.Do(command);
	}

	static bool Shown(string name) => GameObject.Find(name);

	[Fact]
	public void MenuShowsModesGoesBackAndLoadsDrift()
	{
		Play("MENU", "tap Start_Game");
		Assert.True(Shown("DAY") && Shown("NIGHT") && Shown("DRIFT"));
		Play(null, "back");
		Assert.False(Shown("DAY") || Shown("DRIFT"));
		Play(null, "tap Start_Game", "tap DRIFT");
		Assert.Contains("[ad]", output.ToString());
		Assert.Equal("DRIFT_MODE", PlayerLoop.scene);
	}
}
