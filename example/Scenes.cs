/*
 * Register makes the shared crowd material and the prefabs kept out of the scene, stores the
 * target NPC under a Resources path and maps four scene names to builders that Engine runs
 * whenever it loads that scene. Each builder makes objects with Make, gives bodies a sphere
 * collider with Body and wires the scripts' fields by hand. The prefabs and the material sit in
 * static fields, so Register must run before any scene loads. Every innocent and the item share
 * one material instance, so a color set on it shows on all of them.
 */
using UnityEngine;

/// <summary>
/// Builds the game's four scenes from its own components, as the engine loads them from the scene
/// files. The art is blank: named textures with a size, a font, a material and a shader.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Where the innocents start; the first one's way to the waypoint at the origin crosses the
	/// panic zone.
	/// </summary>
	static readonly Vector3[] innocents = { new Vector3(30, 0, 10), new Vector3(-30, 0, 20), new Vector3(10, 0, 30) };

	static readonly Vector3 panicZone = new Vector3(15, 0, 5);

	public static readonly Vector3[] wayPoints = { new Vector3(40, 0, 40), new Vector3(-40, 0, 40), new Vector3(-40, 0, -40), new Vector3(40, 0, -40) };

	static readonly Vector3[] vantagePoints = { new Vector3(0, 20, -80), new Vector3(80, 20, 0), new Vector3(-80, 20, 0) };

	/// <summary>
	/// Used twice in Level01: as the gun's remaining targets and as the spawner's bulletCache.
	/// </summary>
	public const int targets = 3;

	static Material crowdColors;

	static GameObject textEntity, effect, bulletEntity;

	public static void Register ()
	{
		crowdColors = new Material { name = "crowdColors" };
		textEntity = Engine.Prefab("textEntity");
		textEntity.AddComponent<TextMesh>();
		effect = Engine.Prefab("hitEffect");
		bulletEntity = Engine.Prefab("bulletHole");
		// Must come after textEntity is set, because TargetNPC copies that reference into the
		// prefab's script.
		Engine.Resource("Prefabs/TargetNPC", TargetNPC());
		Engine.Scene("startScreen", StartScreen);
		Engine.Scene("level01", Level01);
		Engine.Scene("ResultScreen", ResultScreen);
		Engine.Scene("credits", () => Make("credits").AddComponent<returnToTitle>());
	}

	static GameObject Make (string name, Vector3 position = default(Vector3), string tag = "Untagged")
	{
		GameObject made = new GameObject(name) { tag = tag };
		made.transform.position = position;
		return made;
	}

	static Texture2D Texture (string name, int width = 1024, int height = 768) => new Texture2D { name = name, width = width, height = height };

	/// <summary>
	/// Triggers take part in Engine's overlap test, which fires OnTriggerEnter and OnTriggerExit;
	/// only non-triggers can be hit by Physics.Raycast.
	/// </summary>
	static void Body (GameObject body, float radius = 2, bool isTrigger = false)
	{
		Collider collider = body.AddComponent<Collider>();
		collider.radius = radius;
		collider.isTrigger = isTrigger;
	}

	static void StartScreen ()
	{
		GameObject title = Make("title");
		title.AddComponent<fadeInOutIntroScreen>().fadeOutTexture = Texture("introScreen");
		title.AddComponent<NewGameScript>().self = title;
		Make("titleModel").AddComponent<rotateScreen>();
	}

	static GameObject TargetNPC ()
	{
		GameObject npc = Engine.Prefab("TargetNPC");
		npc.tag = "targetnpc";
		TargetEnemyScript script = npc.AddComponent<TargetEnemyScript>();
		// hero points at the prefab itself; Engine.Copy remaps a field that points to the
		// original, so each spawned copy's hero is that copy.
		script.hero = npc;
		script.textEntity = textEntity;
		npc.AddComponent<AIPath>();
		npc.AddComponent<Animator>();
		npc.AddComponent<AudioSource>();
		Body(npc);
		return npc;
	}

	static void Level01 ()
	{
		fadeInOut fade = Make("fade").AddComponent<fadeInOut>();
		fade.fadeOutTexture = Texture("missionFailed");
		fade.gameStartTexture = Texture("gameStart");
		fade.clearedTexture = Texture("missionCleared");
		Make("scripts", tag: "scripts").AddComponent<globalVariablesScript>();

		GameObject player = Make("player", tag: "Player");
		player.AddComponent<AudioSource>();
		// The MainCamera tag is what Camera.main looks up. Setting the parent keeps the world
		// position, so with the player at the origin the local offset is (0, 1, 0).
		GameObject view = Make("camera", new Vector3(0, 1, 0), "MainCamera");
		view.transform.parent = player.transform;
		Camera cam = view.AddComponent<Camera>();
		zoomInBehaviour zoom = view.AddComponent<zoomInBehaviour>();
		zoom.scope = Texture("scope", 512, 512);
		zoom.replacementShader = new Shader { name = "heatVision" };
		view.AddComponent<cameraShake>();
		view.AddComponent<heatScript>();
		view.AddComponent<AudioSource>();
		// World (0.5, 0.5, 1) under the camera at (0, 1, 0) with no turn becomes local (0.5, -0.5,
		// 1).
		GameObject gunModel = Make("gun", new Vector3(0.5f, 0.5f, 1));
		gunModel.transform.parent = view.transform;
		gunModel.AddComponent<gunMove>();
		gunModel.AddComponent<Animation>();
		GameObject textDisplay = Make("textDisplay", new Vector3(0, 1, 5));
		textDisplay.transform.parent = view.transform;

		gunScript gun = player.AddComponent<gunScript>();
		gun.hero = fade.gameObject;
		gun.cam = cam;
		gun.effect = effect;
		gun.bulletEntity = bulletEntity;
		gun.textEntity = textEntity;
		gun.textDisplay = textDisplay.transform;
		gun.bulletTexture = Texture("bullet", 25, 50);
		gun.myFont = new Font { name = "hud" };
		gun.remainingTargets = targets;

		GameObject platform = Make("platform");
		GameObject setPlayer = Make("setPlayer", new Vector3(0, 2, 0));
		setPlayer.transform.parent = platform.transform;
		vantageScripts vantage = Make("vantagePoints").AddComponent<vantageScripts>();
		vantage.platform = platform.transform;
		vantage.self = player.transform;
		vantage.setPlayer = setPlayer.transform;
		Transform[] points = new Transform[3];
		for (int i = 0; i < 3; i++) {
			points[i] = Make("vantage" + (i + 1), vantagePoints[i]).transform;
			// For example, vantage1 at (0, 20, -80) faces along (0, -20, 80): yaw 0 and a pitch of
			// asin(20/82.5), about 14 degrees downward.
			points[i].LookAt(Vector3.zero);
		}
		vantage.vantage1 = points[0];
		vantage.vantage2 = points[1];
		vantage.vantage3 = points[2];

		GameObject wayPointer = Make("waypoint", Vector3.zero, "wayPointer");
		respawnWaypoint respawn = wayPointer.AddComponent<respawnWaypoint>();
		respawn.waypoint1 = Make("waypoint1", wayPoints[0]).transform;
		respawn.waypoint2 = Make("waypoint2", wayPoints[1]).transform;
		respawn.waypoint3 = Make("waypoint3", wayPoints[2]).transform;
		respawn.waypoint4 = Make("waypoint4", wayPoints[3]).transform;
		Body(wayPointer, 3, true);

		GameObject panic = Make("panicZone", panicZone);
		panic.AddComponent<panicScript>();
		Body(panic, 3, true);

		foreach (Vector3 place in innocents) {
			GameObject innocent = Make("innocent", place, "npc");
			enemyScript script = innocent.AddComponent<enemyScript>();
			script.hero = innocent;
			script.colorer = innocent;
			script.colorScheme = crowdColors;
			script.textEntity = textEntity;
			innocent.AddComponent<AIPath>();
			innocent.AddComponent<Animator>();
			innocent.AddComponent<AudioSource>();
			innocent.AddComponent<Renderer>().material = crowdColors;
			Body(innocent);
		}

		Make("spawner", new Vector3(-20, 0, -20)).AddComponent<SpawnScript>().bulletCache = targets;

		GameObject item = Make("item", new Vector3(0, 3, -55), "itemColor");
		itemBehaviour spin = item.AddComponent<itemBehaviour>();
		spin.colorScheme = crowdColors;
		spin.hero = item;
		item.AddComponent<Renderer>().material = crowdColors;
		Body(item);

		// A ray from the origin straight along +z meets this sphere 120 - √300, about 102.7 units
		// out.
		Body(Make("wall", new Vector3(0, 10, 120)), 20);
	}

	static void ResultScreen ()
	{
		// Loading a scene clears every object, so the result screen needs its own scripts object
		// and globalVariablesScript.
		GameObject scripter = Make("scripts", tag: "scripts");
		scripter.AddComponent<globalVariablesScript>();
		textRenderer results = Make("results").AddComponent<textRenderer>();
		results.scripter = scripter;
		results.textKillTarget = Make("targetsFound").AddComponent<TextMesh>();
		results.textKillInnocent = Make("innocentsKilled").AddComponent<TextMesh>();
		results.textBulletRemain = Make("bulletsRemaining").AddComponent<TextMesh>();
		results.textTime = Make("elapsedTime").AddComponent<TextMesh>();
		results.textScore = Make("score").AddComponent<TextMesh>();
		Make("restart").AddComponent<restartLevel>();
	}
}
