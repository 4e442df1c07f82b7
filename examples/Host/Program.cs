/*
 * Turns each input line into a tap that is handled at once; only wait advances the game, stepping
 * the engine in fixed 0.02-second frames and printing a status line whenever the clock passes the
 * next whole second. End of input ends the loop just as quit does.
 */
using System;
using System.Globalization;
using CnControls;
using UnityEngine;
using UnityEngine.EventSystems;

// Plays Unity's part: builds the scene, runs the frame loop, hands taps from standard input to
// the game's own buttons and prints once a second what a player would see.
public static class Program
{
	const float FrameTime = 0.02f;

	public static void Main()
	{
		var scene = IngameScene.Build();
		float nextPrint = 0;
		string line;
		Console.WriteLine("taps: up, down, release, stick <x> <y>, wait <seconds>, quit");
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			switch (words[0])
			{
			case "up":
				scene.up.OnPointerDown(new PointerEventData());
				break;
			case "down":
				scene.down.OnPointerDown(new PointerEventData());
				break;
			case "release":
				scene.up.OnPointerUp(new PointerEventData());
				scene.down.OnPointerUp(new PointerEventData());
				CnInputManager.SetAxis("Horizontal", 0);
				CnInputManager.SetAxis("Vertical", 0);
				break;
			case "stick":
				CnInputManager.SetAxis("Horizontal", Number(words, 1));
				CnInputManager.SetAxis("Vertical", Number(words, 2));
				break;
			case "wait":
				float end = Time.time + Number(words, 1);
				// Stops within half a frame of end: from t=0, wait 0.1 runs until Time.time
				// reaches 0.09.
				while (Time.time < end - FrameTime / 2)
				{
					EngineLoop.Step(FrameTime);
					if (Time.time >= nextPrint)
					{
						// Adding one keeps the prints on whole seconds across waits; since
						// nextPrint starts at 0, the first step prints.
						nextPrint += 1;
						Print(scene);
					}
				}
				break;
			case "quit":
				return;
			default:
				Console.WriteLine("unknown tap: " + words[0]);
				break;
			}
		}
	}

	static float Number(string[] words, int index)
	{
		// A missing number reads as 0, so stick 0.5 leaves Vertical at 0.
		return words.Length > index ? float.Parse(words[index], CultureInfo.InvariantCulture) : 0;
	}

	static void Print(IngameScene scene)
	{
		var heli = scene.helicopter;
		// Height counts from y 0.5, where the helicopter starts; forward is z, and the scene's pad
		// sits at 30.
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
			"t={0,5:0.0}s  {1,-4} height={2,5:0.0} forward={3,5:0.0} power={4:0.00} fuel={5,5:0.0}%  mission: {6}",
			Time.time, heli.state, heli.transform.position.y - 0.5f, heli.transform.position.z,
			heli.powerValue, OilAdder.GetSington().OilPesent(), scene.Missions()));
	}
}
