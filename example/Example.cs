using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The engine's part, played outside Unity: builds each scene in code, runs a frame per line of input
/// and prints what a player would see and hear.
/// </summary>
public static class Example
{
	/// <summary>
	/// Builds the scene named on the command line, then runs a frame a line.
	/// </summary>
	public static void Main(string[] args)
	{
		// Every frame lasts 0.25 s. Menu waits count in these steps, so the tests set the same
		// value.
		Time.deltaTime = 0.25f;
		Load(args.Length > 0 ? args[0] : "StartMenu");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine(Step(line));
		}
	}

	/// <summary>
	/// Builds a scene as the Unity scene of that name holds it.
	/// </summary>
	public static void Load(string level)
	{
		// Step calls Load after a frame, so the old scene's objects are dropped here and never run
		// in the new one.
		Scene.Objects.Clear();

		// Unity's destroyed objects are equal to null: so are the players of the scene left.
		Application.RotatingPlayer = null;
		Application.MovingPlayer = null;
		if (level == "StartMenu")
		{
			StartMenu menu = new GameObject("StartMenu").AddComponent<StartMenu>();
			menu.gameObject.AddComponent<AudioSource>();
			menu.music = new AudioClip();
			// The printed order of these objects is the order GetFields returns them, since Step
			// prints Scene.Objects in creation order.
			foreach (FieldInfo field in typeof(StartMenu).GetFields())
			{
				if (field.FieldType == typeof(GameObject))
				{
					field.SetValue(menu, new GameObject(field.Name));
				}
				else if (field.FieldType == typeof(GUIText))
				{
					field.SetValue(menu, new GameObject(field.Name).AddComponent<GUIText>());
				}
			}

			// Step prints only active objects, so Loading stays unseen until a script turns it on.
			menu.Loading.SetActive(false);
		}
		else if (level == "VictoryMenu")
		{
			new GameObject("VictoryMenu").AddComponent<VictoryMenu>();
		}
		else if (level == "LudumDare26")
		{
			Trigger trigger = new GameObject("Trigger").AddComponent<Trigger>();
			trigger.CubePrefab = new GameObject("Cube");
			// Taken out of the scene, the prefab neither prints nor runs. Only its clones appear.
			Scene.Objects.Remove(trigger.CubePrefab);
			for (int i = 0; i < 3; i++)
			{
				GameObject box = new GameObject("TriggerBox" + i);
				box.AddComponent<TriggerBox>();
				box.AddComponent<MeshRenderer>();
				box.transform.parent = trigger.transform;
				// The parent is set first, so this is a world position. Rounded, these give
				// (0,0,3), (1,0,3) and (2,0,3).
				box.transform.position = new Vector3(i, 0.2f * i, 2.6f);
			}

			Player rotating = new GameObject("RotatingPlayer").AddComponent<Player>();
			// This must be set before the first frame, as Start reads it to pick the player's
			// slot.
			rotating.Rotating = true;
			rotating.transform.position = new Vector3(4, 4, Level.GameDepth);
			new GameObject("MovingPlayer").AddComponent<Player>().transform.position = new Vector3(1, 0, Level.GameDepth);
		}
	}

	/// <summary>
	/// Runs a frame with the axes of a line, builds the level it asked for, and tells what was seen.
	/// </summary>
	public static string Step(string line)
	{
		Input.Axes.Clear();
		// Each pair is "Axis=value". A pair without '=' throws. An empty line sets no axes, and
		// GetAxis then gives 0.
		foreach (string pair in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			string[] axis = pair.Split('=');
			// The invariant culture reads "0.5" the same in every locale.
			Input.Axes[axis[0]] = float.Parse(axis[1], CultureInfo.InvariantCulture);
		}

		Scene.Frame();
		List<string> seen = new List<string>();
		foreach (GameObject item in Scene.Objects.Where(item => item.activeSelf))
		{
			float scale = item.transform.localScale.x;
			// A scale other than 1 is printed after the name, as "ButtonCredit x1.1".
			seen.Add(scale == 1 ? item.name : item.name + " x" + scale.ToString(CultureInfo.InvariantCulture));
			AudioSource audio = item.GetComponent<AudioSource>();
			if (audio != null && audio.isPlaying)
			{
				seen.Add("(music)");
			}
		}

		// The level loads after the frame is printed, so this line shows the scene that asked. The
		// new scene runs from the next line.
		if (UnityEngine.Application.LevelToLoad != null)
		{
			Load(UnityEngine.Application.LevelToLoad);
			// Cleared so the level is not built again on every frame.
			UnityEngine.Application.LevelToLoad = null;
		}

		return string.Join(" ", seen);
	}
}
