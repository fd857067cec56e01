/*
 * Builds the Level1 scene in code: it loads the level, creates every object through Make, attaches
 * the game's scripts and wires their fields to one another. Objects made inactive serve as
 * templates that scripts copy or switch on. Afterwards Run steps whole frames and Contact hands in
 * touches.
 */
using UnityEngine;

// Lays out the Level1 scene as the editor's scene holds it, prefabs kept inactive; the HUD is at height 1000.
public class Level1
{
	// Two HUD buttons, in the HUD camera's pixels.
	public static readonly Vector2 FireButtonPoint = new Vector2(5f, 0f), ContinuePoint = new Vector2(-5f, 0f);

	public GameController Game;
	public GameObject Drone, PlaneObj, Water, Trigger, FireButton, LevelCompleteLayer, EnemyMissile;
	public AudioSource BlastAudio, LightningAudio;
	public GameObject[] Enemies = new GameObject[4];

	public Level1()
	{
		// This call must come first: it destroys every object still registered, such as a previous
		// Level1's, and drops pending coroutines, so anything made before it would be lost.
		Application.LoadLevel("Level1");
		// The default rotation makes this camera look along +z, so a HUD pixel (x, y) becomes a
		// ray from (x, 1000 + y, 0).
		Camera hud = Make("HudCamera", true, "Untagged", new Vector3(0f, 1000f, 0f)).AddComponent<Camera>();
		GameObject timer = Make("Timer", false);
		timer.AddComponent<Timer>();
		EnemyMissile = Make("EnemyMissile", false, "EnemyMissile");
		EnemyMissile.AddComponent<Rigidbody>();
		EnemyMissile.AddComponent<EnemyMissileTrajectory>().explosion = Make("Explosion", false);

		// infiniteWater finds the drone by the name PlayerPlane.
		Drone = Make("PlayerPlane", true, "Player", new Vector3(0f, 20f, 0f));
		DroneBlast droneBlast = Drone.AddComponent<DroneBlast>();
		droneBlast.DestroyBlast = Make("Blast", false);
		droneBlast.PlaneHead = Drone;
		droneBlast.PlaneObj = PlaneObj = Make("PlaneObj", true, "Untagged", Drone.transform.position);
		FireButton = Make("FireButton", true, "FireButton", new Vector3(5f, 1000f, 10f));
		FireButtonScript fire = FireButton.AddComponent<FireButtonScript>();
		fire.HUDCamera = hud;
		fire.missile = Make("PlayerMissile", false);
		fire.PlayerObject = Drone;
		Drone.AddComponent<EnableCONTROLS>().FireButton = FireButton;
		Drone.AddComponent<BirdController>();
		Water = Make("InfiteWater", true, "water");
		Water.AddComponent<infiniteWater>();
		Trigger = Make("TriggerControls", true, "TriggerControls", new Vector3(0f, 20f, 10f));
		for (int j = 0; j < Enemies.Length; j++)
		{
			Enemies[j] = Make("EnemyPlane", false, "EnemyFighter", new Vector3(0f, 20f, 60f + 40f * j));
			// Faces each enemy along -z, back toward the drone.
			Enemies[j].transform.rotation = Quaternion.LookRotation(new Vector3(0f, 0f, -1f));
			EnemyFiringScript firing = Enemies[j].AddComponent<EnemyFiringScript>();
			// All four share one inactive Timer object, which RunFrame never updates while it is
			// inactive.
			firing.prefab_timer = timer;
			firing.missile = EnemyMissile;
		}

		BlastAudio = Make("SoundManager", true).AddComponent<AudioSource>();
		BlastAudio.gameObject.AddComponent<SoundManager>().BlastSound = new AudioClip { name = "Blast" };
		LightningAudio = Make("Lightning", true).AddComponent<AudioSource>();
		LightningAudio.gameObject.AddComponent<LightningSound>().LightningSound1 = new AudioClip { name = "Lightning" };
		// Attach calls OnEnable at once, before the fields below are set; Start runs only on the
		// first frame, after them.
		Game = Make("GameController", true).AddComponent<GameController>();
		Game.GameOverLayer = Make("GameOverLayer", false);
		Game.GamePausedLayer = Make("GamePausedLayer", false);
		Game.LevelStartanim = Make("LevelStartanim", true, "Untagged", new Vector3(0f, 1000f, 20f));
		Game.HudCamera = hud;
		Game.BlastCamera = new[] { Make("BlastCamera", false) };
		Game.PlaneFire = new[] { Make("PlaneFire", false) };
		Game.EnemyPlanes = Enemies;
		LevelCompleteLayer = Game.LevelAccomplishedLayer = Make("LevelCompleteLayer", false);
		LevelCompleteLayer.AddComponent<LevelCompleteLayerScript>().HUDCamera = hud;
		// FireButtonPoint (5, 0) casts from (5, 1000, 0) into the FireButton at z 10;
		// ContinuePoint (-5, 0) hits this button, and pixel (-5, -4) reaches the HomeButton below
		// it.
		Make("ContinueButton", true, "ContinueGame", new Vector3(-5f, 1000f, 10f));
		Make("HomeButton", true, "HomeButton", new Vector3(-5f, 996f, 10f));
	}

	// Runs frames of a tenth of a second.
	public static void Run(int frames)
	{
		// Run(10) is one second at timeScale 1.
		for (int frame = 0; frame < frames; frame++)
			Engine.RunFrame(0.1f);
	}

	// Hands a contact in as the engine would: each object gets OnTriggerEnter with the other's collider.
	public static void Contact(GameObject a, GameObject b)
	{
		// An untagged object has no collider, so its partner receives null.
		a.SendMessage("OnTriggerEnter", b.collider);
		b.SendMessage("OnTriggerEnter", a.collider);
	}

	// Tagged objects are the ones that touch or are hit, so they get a collider.
	static GameObject Make(string name, bool active, string tag = "Untagged", Vector3 position = default)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = position;
		// Raycasts only find objects with a collider, so untagged objects cannot be clicked.
		if (tag != "Untagged")
			go.AddComponent<Collider>();
		go.SetActive(active);
		return go;
	}
}
