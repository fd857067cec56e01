/*
 * Each test builds a fresh Level1 after resetting the static state a previous test could leave
 * behind. It then steps frames with Run, feeds input through the Input lists and hands in contacts
 * through Contact or SendMessage. It checks objects, Constants, PlayerPrefs and the captured
 * console text. The first frame runs every script's Start, so tests that overwrite values set on
 * that frame, such as the wave time, run one frame before overwriting.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Level1;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelTests
{
	readonly System.IO.StringWriter log = new();
	readonly Level1 level;
	GameController Game => level.Game;
	/// <summary>
	/// Counts logged interstitial requests: one line containing the word splits into two pieces,
	/// giving 1.
	/// </summary>
	int Interstitials => log.ToString().Split("interstitial").Length - 1;

	public LevelTests()
	{
		// Debug.Log writes to the console, so the log receives every logged line.
		System.Console.SetOut(log);
		PlayerPrefs.DeleteAll();
		// A completed level or a game over leaves timeScale at 0, which would make every later
		// frame's deltaTime zero.
		Time.timeScale = 1f;
		Input.acceleration = Vector3.zero;
		Constants.LevelCount = 1;
		level = new Level1();
	}

	[Fact]
	public void LevelStartSetsTargetWaveTimeAndEnemies()
	{
		Constants.LevelCount = 3;
		Constants.playerHealth = 0f;
		// A zero-length frame runs Start and Update without moving any clock; health starts at 0
		// to show that the level start restores it.
		Engine.RunFrame(0f);
		Assert.Equal(540f, Constants.TimeForWave);
		Assert.Equal(new[] { true, true, true, false }, level.Enemies.Select(e => e.activeSelf));
		Assert.Equal(100f, Constants.playerHealth);
	}

	[Fact]
	public void WaveClockRunsDownToGameOver()
	{
		Run(1);
		// This is set after the first frame, because that frame sets the wave time itself.
		Constants.TimeForWave = 0.65f;
		Run(1);
		Assert.False(Constants.isGameOver);
		Run(1);
		Assert.True(Constants.isGameOver);
	}

	[Fact]
	public void EscapePausesWithTheClockStillAndResumeUnfreezes()
	{
		// Keys are cleared after each frame, so Escape counts as pressed once.
		Input.keysDown.Add(KeyCode.Escape);
		Run(1);
		float left = Constants.TimeForWave;
		Run(10);
		Assert.Equal(left, Constants.TimeForWave);
		Assert.True(Game.GamePausedLayer.activeSelf);
		Assert.Equal(1, Interstitials);
		Game.GameResume();
		Assert.False(Game.GamePausedLayer.activeSelf);
		Assert.Equal(1f, Time.timeScale);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void NoPauseAfterLevelCompletionOrGameOver(bool completed)
	{
		Run(1);
		if (completed)
			EventBroadcaster.BroadcastObjectDestroyed();
		else
			Game.setBlast();
		Run(1);
		Game.GamePaused();
		Assert.False(Game.GamePausedLayer.activeSelf);
	}

	// A level unlocks the next only when it is the highest unlocked one; a hit in the wait changes nothing.
	[Theory]
	[InlineData(1, 1, 2)]
	[InlineData(2, 3, 3)]
	public void TargetReachedCompletesLevelFiveSecondsLater(int levelCount, int unlocked, int unlockedAfter)
	{
		Constants.LevelCount = levelCount;
		PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED, unlocked);
		for (int destroyed = 0; destroyed < levelCount; destroyed++)
			EventBroadcaster.BroadcastObjectDestroyed();
		Run(1);
		Constants.playerHealth = 0f;
		// 1 + 49 frames of 0.1 s bring the clock to about five seconds with the layer still
		// hidden; two more frames pass that point.
		Run(49);
		Assert.False(level.LevelCompleteLayer.activeSelf);
		Run(2);
		Assert.True(level.LevelCompleteLayer.activeSelf);
		Assert.Equal(unlockedAfter, PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED));
		Assert.Equal(1, Interstitials);
		Assert.Equal(0f, Time.timeScale);
	}

	[Theory]
	[InlineData(100f, true)]
	[InlineData(0f, false)]
	public void TargetReachedAsTimeRunsOut(float health, bool completed)
	{
		Run(1);
		Constants.TimeForWave = 0.5f;
		Constants.playerHealth = health;
		EventBroadcaster.BroadcastObjectDestroyed();
		Run(1);
		Assert.Equal(completed, Constants.IsLevelCompleted);
		Assert.Equal(!completed, Constants.isGameOver);
	}

	[Fact]
	public void CrashEndsTheGameOnceASecondLater()
	{
		Run(1);
		Game.setBlast();
		Run(10);
		Assert.False(Game.GameOverLayer.activeSelf);
		Run(1);
		Assert.True(Game.GameOverLayer.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		// Restored so the next twenty frames advance and show that the interstitial is not
		// requested again.
		Time.timeScale = 1f;
		Run(20);
		Assert.Equal(1, Interstitials);
	}

	[Theory]
	[InlineData("GameReload", "Level1")]
	[InlineData("GameOverReload", "SelectLevel")]
	[InlineData("GoToMainMenu", "MainMenuScene")]
	[InlineData("ContinueGame", "LevelSelection")]
	[InlineData("StopAnimationAndStartNewLevel", "Level2")]
	public void ButtonsLoadTheirScene(string message, string scene)
	{
		// SendMessage calls the method of that name on each script of the GameController's object.
		Game.gameObject.SendMessage(message);
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Theory]
	[InlineData(-5f, 0f, "LevelSelection")]
	[InlineData(-5f, -4f, "MainMenuScene")]
	[InlineData(50f, 50f, "Level1")]
	public void LevelCompleteClickSendsTheButtonHit(float x, float y, string scene)
	{
		// The click pixel is cast from the HUD camera: (-5, 0) and (-5, -4) hit the Continue and
		// Home buttons, while (50, 50) hits nothing and leaves the scene at Level1, loaded by the
		// constructor.
		level.LevelCompleteLayer.SetActive(true);
		Input.mousePosition = new Vector3(x, y, 0f);
		Input.mouseButtonsDown.Add(0);
		Run(1);
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Fact]
	public void LevelStartBannerSlidesUpThenResetsCounters()
	{
		Game.NoOfObjectsDestroyed = 3;
		Game.WaitForLevelStart();
		Run(25);
		Assert.Equal(1000f, Game.LevelStartanim.transform.position.y);
		Run(20);
		Assert.Equal(1006f, Game.LevelStartanim.transform.position.y, 3);
		Assert.Equal(0, Game.NoOfObjectsDestroyed);
	}

	[Fact]
	public void BlastCameraSwitchesOnForTheLevel()
	{
		Game.OnBlastCamera();
		Assert.True(Game.BlastCamera[0].activeSelf && Game.PlaneFire[0].activeSelf);
	}

	[Theory]
	[InlineData("water", true)]
	[InlineData("Plane", true)]
	[InlineData("EnemyFighter", true)]
	[InlineData("TriggerControls", false)]
	public void ContactCrashesOnWaterGroundAndFighters(string tag, bool crashes)
	{
		Run(1);
		// Made after the level, with a collider so that Contact hands the drone a non-null
		// collider.
		GameObject other = new GameObject("Other") { tag = tag };
		other.AddComponent<Collider>();
		Contact(level.Drone, other);
		// An object converts to false once destroyed, so !other and !level.PlaneObj check
		// destruction.
		Assert.Equal(crashes, Game.isPlaneCrash && GameObject.Find("Blast") && !other && !level.PlaneObj);
		Assert.Equal(crashes ? 0f : 100f, Constants.playerHealth);
		Assert.Equal(crashes ? 1 : 0, level.BlastAudio.played.Count);
		Assert.Equal(crashes, !level.Water.GetComponent<infiniteWater>().enabled && !level.Drone.GetComponent<BirdController>().enabled);
	}

	[Fact]
	public void GroundCollisionStopsFlightScriptAndLeavesTheGround()
	{
		GameObject ground = new GameObject("Ground") { tag = "Plane" };
		// Ground contact arrives through OnCollisionEnter, the collision path, not the trigger
		// path that Contact uses.
		level.Drone.SendMessage("OnCollisionEnter", new Collision { collider = ground.AddComponent<Collider>() });
		Assert.False(level.Drone.GetComponent<FlightScript>().enabled);
		Assert.Equal(0f, Constants.playerHealth);
		Assert.True(ground);
	}

	[Fact]
	public void ControlsUnlockAtTheTriggerThenTiltSteers()
	{
		// Full sideways tilt, which must have no effect before the trigger unlocks the controls.
		Input.acceleration = new Vector3(1f, 0f, 0f);
		Run(10);
		Assert.False(level.FireButton.activeSelf);
		Assert.Equal(0f, level.Drone.transform.position.x);
		Contact(level.Drone, level.Trigger);
		Run(10);
		Assert.True(level.FireButton.activeSelf);
		Assert.True(level.Drone.transform.position.x > 0.5f);
		Assert.Equal(level.Drone.transform.position.z, level.Water.transform.position.z);
	}

	[Fact]
	public void TouchOnTheFireButtonSpawnsTheMissileBelowAndAhead()
	{
		Run(1);
		Contact(level.Drone, level.Trigger);
		// Pixel (50, 50) casts from (50, 1050, 0) and misses every collider.
		Input.touches.Add(new Touch { position = new Vector2(50f, 50f) });
		Run(1);
		Assert.Null(GameObject.Find("PlayerMissile"));
		Input.touches.Add(new Touch { position = FireButtonPoint });
		Run(1);
		Vector3 expected = level.Drone.transform.position + new Vector3(0f, -4f, 10f);
		Assert.True(Vector3.Distance(expected, GameObject.Find("PlayerMissile").transform.position) < 0.001f);
		// A touch that is not in its first frame must not fire another missile.
		Input.touches.Add(new Touch { position = FireButtonPoint, phase = TouchPhase.Stationary });
		Run(1);
		Assert.Single(Engine.objects, o => o.activeSelf && o.name == "PlayerMissile");
	}

	[Fact]
	public void EnemyFiresOnlyAfterStartFiringThenEveryFiveSeconds()
	{
		Run(60);
		// Find and the filters below see only active objects, so the inactive EnemyMissile
		// template never counts.
		Assert.Null(GameObject.Find("EnemyMissile"));
		level.Enemies[0].GetComponent<EnemyFiringScript>().StartFiring = true;
		Run(50);
		Assert.Single(Engine.objects, o => o.activeSelf && o.name == "EnemyMissile");
		Run(2);
		Assert.Equal(2, Engine.objects.Count(o => o.activeSelf && o.name == "EnemyMissile"));
	}

	[Fact]
	public void EnemyMissileHomesWithinAHundredUnitsElseThrustsAndOnlyAPlayerHitCostsHealth()
	{
		Quaternion right = Quaternion.LookRotation(new Vector3(1f, 0f, 0f));
		// Both copies face +x; near starts about 50 units from the drone and far about 500.
		GameObject near = (GameObject)Object.Instantiate(level.EnemyMissile, new Vector3(10f, 20f, 50f), right);
		GameObject far = (GameObject)Object.Instantiate(level.EnemyMissile, new Vector3(0f, 20f, 500f), right);
		Run(1);
		Assert.Equal(0f, near.GetComponent<Rigidbody>().velocity.magnitude);
		Assert.True(Vector3.Distance(near.transform.position, level.Drone.transform.position) < 49.1f);
		Assert.Equal(1f, far.GetComponent<Rigidbody>().velocity.x, 3);
		Contact(far, level.Trigger);
		Assert.Equal(100f, Constants.playerHealth);
		Contact(far, level.Drone);
		Assert.Equal(95f, Constants.playerHealth);
		Assert.True(GameObject.Find("Explosion") && !far);
		Assert.Single(level.BlastAudio.played);
		// With the drone gone, the near missile has nothing to home on and must thrust instead.
		Object.Destroy(level.Drone);
		Run(1);
		Assert.Equal(1f, near.GetComponent<Rigidbody>().velocity.magnitude, 3);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void LightningPlaysOnlyWithMusicOn(bool musicOn)
	{
		// Without this key GetInt gives 0, which counts as music off.
		if (musicOn)
			PlayerPrefs.SetInt(Constants.GAME_MUSIC, 1);
		level.LightningAudio.Play();
		Run(1);
		level.LightningAudio.gameObject.SendMessage("Play_Lightning_Sound");
		Assert.Equal(musicOn, level.LightningAudio.isPlaying);
		Assert.Equal(musicOn ? 1 : 0, level.LightningAudio.played.Count);
	}
}
