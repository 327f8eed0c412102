/*
 * Tests that drive the game's scripts through Example.Load and Example.Step, checking the names
 * that Step returns (active objects, with " x" and the scale when it isn't 1 and "(music)" after a
 * playing source) and the console output. Scene.Objects, Input.Axes, Time.deltaTime and the save
 * file are static or shared, so the constructor resets them and each test loads its own scene
 * first. Indexes such as Scene.Objects[3] follow the build order in Example.Load.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's scripts, through the scenes of the example; in one class, as their state is shared.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Step's output while the popup is open: only the menu, its music and PopupControls are
	/// active.
	/// </summary>
	private const string Popup = "StartMenu (music) PopupControls";

	/// <summary>
	/// Collects every console line, including Debug.Log, Debug.LogError and LoadLevel, for asserts
	/// on the log.
	/// </summary>
	private readonly StringWriter log = new StringWriter();

	/// <summary>
	/// xUnit builds a new instance for each test, so this setup runs before every test.
	/// </summary>
	public GameTests()
	{
		Console.SetOut(this.log);
		// With the file gone, PlayerPrefs.HasKey is false until a test writes the file.
		PlayerPrefs.DeleteAll();
		// A test may lower it (as at 0.1), so it is set back each time.
		Time.deltaTime = 0.25f;
	}

	[Fact]
	public void StartMenuLoopsTheMusicAndShowsTheSaveNoteOnlyWithASave()
	{
		Example.Load("StartMenu");
		Assert.Equal("StartMenu (music) ButtonControl ButtonCredit ButtonStart ButtonControlText ButtonCreditText ButtonStartText PressButton", Example.Step(""));
		Assert.True(Scene.Objects[0].GetComponent<AudioSource>().loop);
		File.WriteAllText(PlayerPrefs.Path, "Saved=1");
		Example.Load("StartMenu");
		Assert.Contains("ButtonStartText BackSaveText PressButton", Example.Step(""));
	}

	[Fact]
	public void VerticalAxesMoveTheSelectionOncePerWait()
	{
		Example.Load("StartMenu");
		// At 0.25 per frame each step moves the selection; after the drop to 0.1, the first step
		// is still held back and only the second moves it.
		Assert.Contains("Control x1.1 ButtonCredit ", Example.Step("Vertical1=-1"));
		Assert.Contains("Control ButtonCredit x1.1 ", Example.Step("Vertical2=-0.5"));
		Time.deltaTime = 0.1f;
		Assert.Contains("Control ButtonCredit x1.1 ", Example.Step("Vertical1=1"));
		Assert.Contains("Control x1.1 ButtonCredit ButtonStart ", Example.Step("Vertical1=1"));
	}

	[Fact]
	public void ActionOpensThePopupOncePerPressAndTheNextPressClosesIt()
	{
		Example.Load("StartMenu");
		Example.Step("Vertical1=-1");
		Assert.Equal(Popup, Example.Step("ChangeAxe1=1"));
		// Holding the same press keeps the popup open without a second log line.
		Assert.Equal(Popup, Example.Step("ChangeAxe1=1"));
		Assert.Contains("Control x1.1 ButtonCredit ButtonStart ButtonControlText", Example.Step("ChangeAxe2=1"));
		Assert.Equal(Popup, Example.Step("ChangeAxe1=1"));
		Assert.Equal("poup!\npoup!\n", this.log.ToString());
	}

	[Fact]
	public void ActionOnStartShowsLoadingStopsTheMusicAndLoadsTheLevel()
	{
		Example.Load("StartMenu");
		// Step lists objects before building the requested level, so the menu still shows, with
		// Loading and no music.
		Assert.Equal("StartMenu Loading", Example.Step("ChangeAxe2=1"));
		Assert.Equal("LoadLevel LudumDare26\n", this.log.ToString());
	}

	[Fact]
	public void BackMenuDeletesTheSaveOnlyWhenThereIsOne()
	{
		File.WriteAllText(PlayerPrefs.Path, "Other=1");
		Example.Load("StartMenu");
		Example.Step("BackMenu=1");
		Assert.True(File.Exists(PlayerPrefs.Path));
		File.WriteAllText(PlayerPrefs.Path, "Saved=1");
		Example.Load("StartMenu");
		Assert.Contains("BackSaveText", Example.Step(""));
		Assert.DoesNotContain("BackSaveText", Example.Step("BackMenu=1"));
		Assert.False(File.Exists(PlayerPrefs.Path));
	}

	[Fact]
	public void VictoryMenuGoesBackToTheStartMenuOnAButton()
	{
		Example.Load("VictoryMenu");
		// 0.005 leaves the menu where it is, but 0.02 asks for StartMenu, which the next step
		// shows.
		Assert.Equal("VictoryMenu", Example.Step("BackMenu=0.005"));
		Example.Step("ChangeAxe1=0.02");
		Assert.StartsWith("StartMenu", Example.Step(""));
	}

	[Fact]
	public void TriggerPutsAMeshUnderEachBoxInsteadOfItsOwnOrLogsThatItHasNone()
	{
		Example.Load("LudumDare26");
		Example.Step("");
		Trigger trigger = Scene.Objects[0].GetComponent<Trigger>();
		foreach (TriggerBox box in trigger.GetComponentsInChildren<TriggerBox>())
		{
			Assert.Same(trigger, box.Parent);
			Assert.False(box.GetComponent<MeshRenderer>().enabled);
			Assert.Contains(Scene.Objects, item => item.name == "Cube(Clone)" && item.transform.parent == box.transform);
		}

		new GameObject("Empty").AddComponent<Trigger>();
		Example.Step("");
		Assert.Equal("Error: There is no cube in the piece.\n", this.log.ToString());
	}

	[Fact]
	public void TriggerBoxSnapsToTheGridAtGameDepthAndTakesItsPlace()
	{
		Example.Load("LudumDare26");
		// Index 3 is TriggerBox2, placed at (2, 0.4, 2.6) and snapped to (2, 0, GameDepth).
		TriggerBox box = Scene.Objects[3].GetComponent<TriggerBox>();
		Example.Step("");
		Assert.Equal(new Vector3(2, 0, Level.GameDepth), box.transform.position);
		Assert.Same(box, Level.GetCube(box.transform.position));
		box.Position3D = new Vector3(3, 0, Level.GameDepth);
		Assert.Null(Level.GetCube(new Vector3(2, 0, Level.GameDepth)));
		Assert.Same(box, Level.GetCube(new Vector3(3, 0, Level.GameDepth)));
	}

	[Fact]
	public void PlayerOnABoxUsesItUpOnlyOnceBothPlayersAreThere()
	{
		Example.Load("LudumDare26");
		// Index 4 is RotatingPlayer. While it is inactive, its Start doesn't run and the box under
		// MovingPlayer at (1, 0) stays.
		GameObject rotating = Scene.Objects[4];
		rotating.SetActive(false);
		Assert.Contains("TriggerBox1", Example.Step(""));
		rotating.SetActive(true);
		Assert.Equal("Trigger TriggerBox0 TriggerBox2 RotatingPlayer MovingPlayer Cube(Clone) Cube(Clone)", Example.Step(""));
		Assert.Null(Level.GetCube(new Vector3(1, 0, Level.GameDepth)));
	}
}
