/*
 * xUnit tests that each start one of the example's scenes, drive it with Program.Play commands
 * such as "wait", "click", "rclick", "down", "up" and "scroll", and then check script fields, the
 * strings in Engine.gui, TextMesh texts and the loaded scene name. Start registers the scenes and
 * gives the new scene two engine steps before a test acts. Level and Shoot build on Start: Level
 * returns the player's gunScript, and Shoot aims the Player object at a point and then clicks.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job, played on the example's scenes with its commands.
/// </summary>
public class GameTests
{
	/// <summary>
	/// The tests aim here when a shot must spend a bullet without hitting a person; ten such shots
	/// empty the gun in the results test.
	/// </summary>
	static readonly Vector3 wall = new Vector3(0, 10, 120);

	/// <summary>
	/// The seconds are written with the invariant culture, so 0.5 stays "0.5" and is not written as
	/// "0,5" under other locales.
	/// </summary>
	static void Wait (float seconds) => Program.Play("wait", seconds.ToString(CultureInfo.InvariantCulture));

	static void Start (string scene)
	{
		Scenes.Register();
		Engine.Start(scene);
		Wait(2 * Program.step);
	}

	static gunScript Level ()
	{
		Start("level01");
		return GameObject.FindWithTag("Player").GetComponent<gunScript>();
	}

	/// <summary>
	/// The Player object is turned toward the point before the click, so the shot leaves in that
	/// direction.
	/// </summary>
	static void Shoot (Vector3 at)
	{
		GameObject.FindWithTag("Player").transform.LookAt(at);
		Program.Play("click");
	}

	/// <summary>
	/// First throws if no object among Engine.objects has a T component.
	/// </summary>
	static T Find<T> () where T : Component => Engine.objects.Select(o => o.GetComponent<T>()).First(c => c != null);

	static string[] Texts () => Engine.objects.Select(o => o.GetComponent<TextMesh>()).Where(t => t != null).Select(t => t.text).ToArray();

	/// <summary>
	/// Uses the first gui entry that begins with the texture name and a space, and parses the text
	/// after "a=" as a float; for example, "introScreen ... a=0.25" gives 0.25. Throws if no such
	/// entry exists.
	/// </summary>
	static float Alpha (string texture) => float.Parse(Engine.gui.First(g => g.StartsWith(texture + " ")).Split("a=")[1], CultureInfo.InvariantCulture);

	[Fact]
	public void TitleStartsTheGameAndShowsTheCredits ()
	{
		Start("startScreen");
		Program.Play("down", "c");
		Assert.Equal("credits", Application.loadedLevelName);
		Program.Play("click");
		Assert.Equal("startScreen", Application.loadedLevelName);
		// Times are counted from the second click: at 1.9 seconds the scene is still startScreen,
		// and at 2.0 it is level01. The intro alpha must rise between seconds 0 and 1.
		Wait(1);
		Program.Play("click");
		float alpha = Alpha("introScreen");
		Wait(1);
		Assert.True(Alpha("introScreen") > alpha);
		Wait(0.9f);
		Assert.Equal("startScreen", Application.loadedLevelName);
		Wait(0.1f);
		Assert.Equal("level01", Application.loadedLevelName);
	}

	[Fact]
	public void ShotAtATargetScoresAndDetonatesIt ()
	{
		gunScript gun = Level();
		Transform view = Camera.main.transform;
		GameObject target = GameObject.FindWithTag("targetnpc");
		GameObject.FindWithTag("Player").transform.LookAt(target.transform.position);
		Vector3 still = view.position;
		Program.Play("click");
		// One kill leaves 9 of the 10 bullets and 2 of the 3 targets, with the score at 700.
		Assert.Equal((9, 2, 1, 700), (gun.remainingBullets, gun.remainingTargets, gun.killedTargets, gun.scoreDisplay));
		Assert.Contains(Texts(), t => t is "Bingo!" or "Gotcha!" or "Spot On!");
		Assert.Contains("Jump", target.GetComponent<Animator>().triggers);
		// The shot moves the camera. After 1.5 seconds it is back within 0.001 of its old
		// position, and the target has been removed.
		Assert.NotEqual(still, view.position);
		Wait(1.5f);
		Assert.DoesNotContain(target, GameObject.FindGameObjectsWithTag("targetnpc"));
		Assert.True(Vector3.Distance(still, view.position) < 0.001f);

		// The second kill is made through the scope and raises the score from 700 to 900.
		Program.Play("rclick");
		Wait(0.5f);
		Shoot(GameObject.FindWithTag("targetnpc").transform.position);
		Assert.Equal(900, gun.scoreDisplay);
	}

	[Fact]
	public void ShotsAtAnInnocentTheSurfaceAndTheItem ()
	{
		gunScript gun = Level();
		GameObject innocent = GameObject.FindWithTag("npc");
		Shoot(innocent.transform.position);
		// The extra click straight after the shot spends no bullet: 9 remain. Killing an innocent
		// leaves the score at 0.
		Program.Play("click");
		Assert.Equal((9, 1, 0), (gun.remainingBullets, gun.killedInnocent, gun.scoreDisplay));
		Assert.Contains(Texts(), t => t is "Why!?!" or "Nooo!!!" or "I'll haunt you forthis.");
		Animator anim = innocent.GetComponent<Animator>();
		Assert.Equal("Jump", anim.state);
		Assert.Contains("Jump", anim.triggers);
		Assert.DoesNotContain("Attack", anim.triggers);
		Wait(1);
		Assert.DoesNotContain(innocent, GameObject.FindGameObjectsWithTag("npc"));

		Shoot(GameObject.FindWithTag("targetnpc").transform.position);
		Wait(1);
		Shoot(wall);
		// A target kill followed by the shot at the wall brings the score to 650.
		Assert.Equal(650, gun.scoreDisplay);
		Wait(1);

		GameObject item = GameObject.FindWithTag("itemColor");
		Shoot(item.transform.position);
		Color hit = item.renderer.material.color;
		Assert.NotEqual(Color.white, hit);
		// The hit colour holds for 1.9 seconds and has turned black by 2.1.
		Wait(1.9f);
		Assert.Equal(hit, item.renderer.material.color);
		Wait(0.2f);
		Assert.Equal(new Color(0, 0, 0), item.renderer.material.color);
	}

	[Fact]
	public void HudShowsABulletIconEachAndTheCountsAfterAMiss ()
	{
		gunScript gun = Level();
		Assert.Equal(10, Engine.gui.Count(g => g.StartsWith("bullet ")));
		// Console output is captured only while the shot into the empty sky runs, so any printed
		// exception can be searched for.
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		Shoot(new Vector3(0, 500, 0));
		Console.SetOut(console);
		Assert.DoesNotContain("Exception", printed.ToString());
		Assert.Equal(9, gun.remainingBullets);
		Assert.Equal(9, Engine.gui.Count(g => g.StartsWith("bullet ")));
		Assert.Contains("Targets Remaining :3", Engine.gui);
		Assert.Contains("Killed Innocents :0", Engine.gui);
	}

	[Fact]
	public void RunningOutOfBulletsOrTargetsEndsOnTheResults ()
	{
		Level();
		// Ten misses half a second apart use all 10 bullets. The results screen follows 2.6
		// seconds later.
		for (int i = 0; i < 10; i++) {
			Shoot(wall);
			Wait(0.5f);
		}
		Assert.Contains(Engine.gui, g => g.StartsWith("missionFailed "));
		Wait(2.6f);
		Assert.Equal("ResultScreen", Application.loadedLevelName);
		Assert.Contains("Bullets Remaining :0", Texts());

		Program.Play("click");
		Assert.Equal("level01", Application.loadedLevelName);
		// The reload from the results screen gets the same two steps that Start gives.
		Wait(2 * Program.step);
		for (int i = 0; i < Scenes.targets; i++) {
			Shoot(GameObject.FindWithTag("targetnpc").transform.position);
			Wait(1);
		}
		Assert.Contains(Engine.gui, g => g.StartsWith("missionCleared "));
		Wait(2.1f);
		Assert.Equal("ResultScreen", Application.loadedLevelName);
		string[] results = Texts();
		Assert.Contains("Targets Found :3", results);
		Assert.Contains("Innocents Killed :0", results);
		// Three kills spend 3 of the 10 bullets, which leaves 7.
		Assert.Contains("Bullets Remaining :7", results);
		Assert.Contains("Score :4900", results);
		Assert.Contains("Elapsed Time : 0 : " + (int)globalVariablesScript.Timer, results);
	}

	[Fact]
	public void ScopeZoomsAndScrolls ()
	{
		Level();
		Camera cam = Camera.main;
		Animation gun = Find<Animation>();
		Program.Play("rclick");
		Assert.Contains(Engine.gui, g => g.StartsWith("scope "));
		Assert.Equal("gunCentered", gun.clip);
		Wait(2);
		// Each field-of-view check allows a band of 0.1 on one side of the expected value.
		Assert.InRange(cam.fieldOfView, 30, 30.1f);
		Program.Play("scroll", "up", "40");
		Wait(2);
		Assert.InRange(cam.fieldOfView, 4, 4.1f);
		Program.Play("scroll", "down", "50");
		Wait(2);
		Assert.InRange(cam.fieldOfView, 39.9f, 40);
		Program.Play("rclick");
		Wait(2);
		Assert.InRange(cam.fieldOfView, 59.9f, 60);
		Assert.DoesNotContain(Engine.gui, g => g.StartsWith("scope "));
		Assert.Equal("gunUnzoom", gun.clip);
	}

	[Fact]
	public void HeatVisionFollowsTheKeyAndEscapeQuits ()
	{
		Level();
		Camera cam = Camera.main;
		Program.Play("down", "r");
		Assert.Equal("heatVision", cam.replacementShader.name);
		Assert.True(cam.audio.isPlaying);
		Program.Play("up", "r");
		Assert.Null(cam.replacementShader);
		Program.Play("down", "escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void VantagePointsCycle ()
	{
		Level();
		vantageScripts vantage = Find<vantageScripts>();
		Transform player = GameObject.FindWithTag("Player").transform;
		// Pressing e moves the platform to vantage points 2, 3 and then 1, and puts the player at
		// setPlayer each time; after the full cycle, current is 1.
		foreach (Transform point in new[] { vantage.vantage2, vantage.vantage3, vantage.vantage1 }) {
			Program.Play("down", "e");
			Wait(Program.step);
			Assert.True(Vector3.Distance(point.position, vantage.platform.position) < 0.001f);
			Assert.True(Vector3.Distance(vantage.setPlayer.position, player.position) < 0.001f);
		}
		Assert.Equal(1, vantage.current);
	}

	[Fact]
	public void CrowdActsWalksAndPanics ()
	{
		Level();
		GameObject[] crowd = GameObject.FindGameObjectsWithTag("npc").Concat(GameObject.FindGameObjectsWithTag("targetnpc")).ToArray();
		Assert.All(crowd, c => Assert.False(c.GetComponent<AIPath>().canMove));
		// Only people whose triggers include neither Drink nor Bend count here; their number must
		// equal the number of texts shown.
		int slogans = crowd.Count(c => !c.GetComponent<Animator>().triggers.Overlaps(new[] { "Drink", "Bend" }));
		Assert.Equal(slogans, Texts().Length);

		Transform wayPointer = GameObject.FindWithTag("wayPointer").transform;
		float[] before = crowd.Select(c => Vector3.Distance(c.transform.position, wayPointer.position)).ToArray();
		Wait(3);
		Assert.All(crowd, c => Assert.True(Vector3.Distance(c.transform.position, wayPointer.position) < before[System.Array.IndexOf(crowd, c)]));

		AIPath panicking = null;
		// Checks for up to 300 steps for a person whose speed is 10. That speed must last until 2
		// seconds after the step where it was seen, and then drop to 5.
		for (int i = 0; i < 300 && panicking == null; i++) {
			Wait(Program.step);
			panicking = crowd.Select(c => c.GetComponent<AIPath>()).FirstOrDefault(p => p.speed == 10);
		}
		Assert.NotNull(panicking);
		Wait(2 - Program.step);
		Assert.Equal(10, panicking.speed);
		Wait(Program.step);
		Assert.Equal(5, panicking.speed);

		// Waits up to 60 seconds for the way pointer to leave the origin. It must then sit on one
		// of the registered way points.
		for (int i = 0; i < 60 && wayPointer.position.Equals(Vector3.zero); i++)
			Wait(1);
		Assert.Contains(wayPointer.position, Scenes.wayPoints);
	}

	[Fact]
	public void SpawnerPoolsTheTargets ()
	{
		Level();
		SpawnScript spawner = Find<SpawnScript>();
		Assert.Equal(spawner.bulletCache, spawner.bullets.Distinct().Count());
		Assert.All(spawner.bullets, b => Assert.Equal(spawner.transform.position, b.transform.position));
		Assert.All(spawner.bullets, b => Assert.Equal("targetnpc", b.tag));
		// The next-bullet index wraps round after three: 0, 1, 2 and then 0 again.
		Assert.Equal(new[] { 0, 1, 2, 0 }, Enumerable.Range(0, 4).Select(i => spawner.GetNextBullet()));
	}
}
