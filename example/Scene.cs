/*
 * Builds the whole scene in code and returns its GameController. Host.Reset runs first, so a
 * second Build starts from an empty scene. Templates are made next and marked by Host.Prefab so
 * they never run and only serve as copies for scripts to instantiate; the road piece nests
 * obstacle, decoration and pickup loaders whose lists point at those templates. Then the player
 * with its rig and ragdoll limbs, a trigger behind it, the UI and the "Game" object with its
 * controller, generator, bend and input scripts are made, each field wired to objects made before
 * it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code the scene that Unity would load: the objects the scripts look up ("Game",
/// "Player", "PlayerRig"), their fields joined, and the prefabs they instantiate.
/// </summary>
public static class Scene
{
	public static GameController Build(int? seed = null)
	{
		Host.Reset();
		if (seed != null) UnityEngine.Random.InitState(seed.Value);

		// Prefabs.
		GameObject hitFX = Host.Prefab(Make("HitFX"));
		hitFX.AddComponent<ParticleSystem>().duration = 0.3f;
		hitFX.AddComponent<CFX_AutoDestructShuriken>();
		// Trigger pieces reach scripts as OnTriggerEnter; the Wall is solid, so against the
		// player's solid box it gives OnCollisionEnter, while against the trigger rig it still
		// gives OnTriggerEnter.
		GameObject blue = Host.Prefab(Piece("BluePiece", "ObstacleBlue", true));
		GameObject red = Host.Prefab(Piece("RedPiece", "ObstacleRed", true));
		GameObject[] pickups = {
			Host.Prefab(Piece("Coin", "Coin", true)), Host.Prefab(Piece("GasCanister", "GasCanister", true)),
			Host.Prefab(Piece("Crate", "Destroyable", true)), Host.Prefab(Piece("Wall", "wall", false))
		};
		GameObject road = Make("RoadPiece");
		WorldObject piece = road.AddComponent<WorldObject>();
		piece.RoadObj01 = Make("RoadObj01", road);
		piece.RoadObj01.AddComponent<RoadObjects>().ObjectList = new[] { blue, red };
		// The second obstacle slot sits 8 units further along z than the first, both choosing from
		// the same blue and red templates.
		piece.RoadObj02 = Make("RoadObj02", road, 0, 0, 8);
		piece.RoadObj02.AddComponent<RoadObjects>().ObjectList = new[] { blue, red };
		// Decoration lies 6 units to the left of the road's centre.
		WorldPrefabLoader decoration = Make("Decoration", road, -6).AddComponent<WorldPrefabLoader>();
		decoration.ObjectList = new[] { Host.Prefab(Make("Tree")) };
		decoration.maxHeight = 1;
		// Pickups lie in the right lane, where a swipe takes the player.
		Make("Pickups", road, 2.5f, 0, 4).AddComponent<RoadObjLoader>().ObjectList = pickups;
		// The road is marked a prefab only after all its children exist, because Host.Prefab marks
		// just the objects in the hierarchy at the time of the call; a child added later would run
		// in the scene.
		Host.Prefab(road);

		// The player.
		GameObject player = Make("Player");
		PlayerController runner = player.AddComponent<PlayerController>();
		runner.PlayerAnimator = player.AddComponent<Animator>();
		runner.speedlines = Make("Speedlines", player);
		ParticleSystem speedlines = runner.speedlines.AddComponent<ParticleSystem>();
		speedlines.loop = true;
		speedlines.playOnAwake = false;
		runner.movementParticles = Make("MovementParticles", player);
		runner.movementParticles.AddComponent<ParticleSystem>().loop = true;
		player.AddComponent<AudioSource>().clip = Blank();
		player.AddComponent<PlayerCollisionCheck>().hitFX = hitFX;
		player.AddComponent<Collider>().size = new Vector3(1, 2, 1);
		player.AddComponent<CrashTestDummyController>().Collider = player;
		foreach (string part in new[] { "Head", "Body" }) {
			// Head sits 1.5 and Body 0.5 above the player's origin; Status reports the ragdoll on
			// while Head's collider is enabled.
			GameObject limb = Make(part, player, 0, part == "Head" ? 1.5f : 0.5f);
			limb.tag = "Ragdoll";
			limb.AddComponent<Collider>().size = new Vector3(0.5f, 0.5f, 0.5f);
			limb.AddComponent<Rigidbody>();
		}
		// The rig's collider is a 1-unit trigger box, so each piece it overlaps reaches scripts as
		// OnTriggerEnter.
		GameObject rig = Make("PlayerRig", player);
		CollisionCheck check = rig.AddComponent<CollisionCheck>();
		check.Collider = rig;
		check.CollectFX = Make("CollectFX", rig);
		// Both effects start inactive, so they stay hidden, and out of GameObject.Find, until
		// something activates them.
		check.CollectFX.SetActive(false);
		check.WrongFX = Make("WrongFX", rig);
		check.WrongFX.AddComponent<ParticleSystem>();
		check.WrongFX.SetActive(false);
		rig.AddComponent<AudioSource>().clip = Blank();
		rig.AddComponent<AudioSource>().clip = Blank();
		rig.AddComponent<Collider>().isTrigger = true;

		// Behind the player, in the middle lane only: what reaches it was let pass.
		GameObject miss = Make("MissCheck", null, 0, 0, -5);
		miss.AddComponent<CollisionMissCheck>();
		miss.AddComponent<AudioSource>().clip = Blank();
		Collider missBox = miss.AddComponent<Collider>();
		missBox.isTrigger = true;
		missBox.size = new Vector3(1.5f, 2, 1);

		// The UI.
		GameObject canvas = Make("Canvas");
		GameObject gameOverScreen = Make("GameOverScreen", canvas);
		// Hidden until a script shows it; Status reports the screen from this object's and
		// IngameUI's activeSelf.
		gameOverScreen.SetActive(false);
		GameObject ingame = Make("IngameUI", canvas);
		GameObject errorPanel = Make("ErrorPanel", canvas);
		errorPanel.AddComponent<Animator>();
		// The Text labels are made as siblings under IngameUI, not as children of the Score and
		// FPS objects that reference them.
		Make("Score", ingame).AddComponent<UI_scorelogic>().score = Label("ScoreText", ingame);
		Make("FPS", ingame).AddComponent<FPSDisplay>().fpscounter = Label("FPSText", ingame);
		GameObject help = Make("HelpText", ingame);
		help.AddComponent<Animator>();
		help.AddComponent<HelpText>();
		foreach (string bar in new[] { "ScoreBar1", "ScoreBar2" }) {
			ScoreBarAnim anim = Make(bar, canvas).AddComponent<ScoreBarAnim>();
			anim.minHeight = 0.2f;
			anim.maxHeight = 1;
		}
		Make("Store", canvas).AddComponent<AppstoreTestScene>();
		Make("LevelLoader", canvas).AddComponent<LoadLevel>().leveltoload = "Menu";

		// The game.
		GameObject game = Make("Game");
		GameController controller = game.AddComponent<GameController>();
		controller.MainMenu = true;
		controller.GameOverScreen = gameOverScreen;
		controller.IngameUI = ingame;
		controller.FinalScore = Label("FinalScore", gameOverScreen);
		controller.PlayerBestScore = Label("PlayerBestScore", gameOverScreen);
		controller.ErrorPanel = errorPanel;
		controller.errorText = Label("ErrorText", errorPanel);
		controller.soundsOnImage = Make("SoundsOffImage", canvas, 0, 0, 0, typeof(Image));
		controller.musicsOnImage = Make("MusicsOffImage", canvas, 0, 0, 0, typeof(Image));
		controller.soundsOnImage.SetActive(false);
		controller.musicsOnImage.SetActive(false);
		controller.MenuSounds = Make("MenuSounds", canvas).AddComponent<AudioSource>();
		controller.MenuSounds.clip = Blank();
		WorldGenerator generator = game.AddComponent<WorldGenerator>();
		generator.ObjectList = new[] { road };
		generator.worldPieces = 6;
		generator.GameOverScreen = gameOverScreen;
		BendControl bend = game.AddComponent<BendControl>();
		bend.BendAnimation = new[] {
			new BendControl.BendController { HorzBend = 0.002f, VertBend = 0.001f, zDistBend = 25 },
			new BendControl.BendController { HorzBend = -0.002f, VertBend = 0.0005f, zDistBend = 15 }
		};
		bend.GameGradientColor = new Gradient {
			colorKeys = new[] { new GradientColorKey(new Color(0, 0.5f, 1), 0), new GradientColorKey(new Color(1, 0.2f, 0.2f), 1) }
		};
		bend.player = player.transform;
		AudioSource music = game.AddComponent<AudioSource>();
		music.clip = Blank();
		music.loop = true;
		game.AddComponent<Admob>();
		game.AddComponent<KeyboardController>().playerController = player;
		game.AddComponent<SwipeScript>().playerController = player;
		game.AddComponent<TouchController>().playerController = player;
		GetVolume volume = game.AddComponent<GetVolume>();
		volume.leftAudio = Make("VolumeLeft", canvas, 0, 0, 0, typeof(RectTransform));
		volume.rightAudio = Make("VolumeRight", canvas, 0, 0, 0, typeof(RectTransform));
		// One chained assignment gives both bars a size of 100 by 10.
		volume.leftAudio.GetComponent<RectTransform>().sizeDelta = volume.rightAudio.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 10);

		Make("Sky").AddComponent<SkyRotator>().RotationSpeed = 100;
		// Off the track: the missile flies into the crate in its way.
		GameObject missile = Make("Missile", null, -5, 1, 0);
		missile.AddComponent<Missile>().hitFX = hitFX;
		missile.AddComponent<Collider>().isTrigger = true;
		// This crate is not a prefab, so it is live in the scene from the start.
		Piece("Crate", "Destroyable", true).transform.position = new Vector3(-5, 1, 3);
		return controller;
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		// With worldPositionStays false and localPosition set next, x, y and z are always relative
		// to the parent, or to the world origin when parent is null.
		go.transform.SetParent(parent?.transform, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject Piece(string name, string tag, bool trigger)
	{
		GameObject go = Make(name);
		go.tag = tag;
		go.AddComponent<Collider>().isTrigger = trigger;
		return go;
	}

	static Text Label(string name, GameObject parent) => Make(name, parent).AddComponent<Text>();

	/// <summary>A silent placeholder for the missing sounds: 0.2 s of nothing.</summary>
	static AudioClip Blank() => AudioClip.Create("blank", 8820, 1, 44100, false);
}
