/*
 * Runs one level: Start reads the static level number to set a kill target and a countdown, then
 * turns on that many enemy planes. Each frame, Update counts down the timer and starts either a
 * level-complete or a game-over coroutine. Kills arrive through EventBroadcaster, and crashes
 * arrive through setBlast. The Constants flags are set to true here to block a second pause,
 * completion or game over, and every outcome freezes time through timeScale.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour 
{
	private int LevelCount = 0;
	public int TargetNoOfObjectsToDestroy=0;
	public int NoOfObjectsDestroyed=0;
	private int NoOfMissiles=0;
	public GameObject GameOverLayer;
	public GameObject GamePausedLayer;
	public GameObject LevelAccomplishedLayer;
	public GameObject LevelStartanim;
	public bool isPlaneCrash=false;
	public Camera HudCamera;
	public GameObject[] BlastCamera;
	public GameObject[] PlaneFire;
	public GameObject[] EnemyBases;
	public GameObject[] EnemyPlanes;
	public float Score = 0.0f;
	
	
	
	void Start ()
	{ 
		isPlaneCrash=false;
		Constants.isGamePaused = false;
		Constants.isGameOver = false;
		Constants.IsLevelCompleted=false;
		Constants.isGameSlow=false;
		Constants.playerHealth=Constants.playerTotalHealth;
		// LevelCount values outside 1 to 10 leave the target at 0, so Update's completion check
		// passes on the first frame.
		if(Constants.LevelCount == 1)
		{
			TargetNoOfObjectsToDestroy=1;
			Constants.TimeForWave=300;
		}
		if(Constants.LevelCount == 2)
		{
			TargetNoOfObjectsToDestroy=2;
			Constants.TimeForWave=420;
		}
		if(Constants.LevelCount == 3)
		{
			TargetNoOfObjectsToDestroy=3;
			Constants.TimeForWave=540;
		}
		if(Constants.LevelCount == 4)
		{
			TargetNoOfObjectsToDestroy=3;
			Constants.TimeForWave=540;
		}
		if(Constants.LevelCount == 5)
		{
			TargetNoOfObjectsToDestroy=4;
			Constants.TimeForWave=660;
		}
		if(Constants.LevelCount == 6)
		{
			TargetNoOfObjectsToDestroy=5;
			Constants.TimeForWave=780;
		}
		if(Constants.LevelCount == 7)
		{
			TargetNoOfObjectsToDestroy=4;
			Constants.TimeForWave=900;
		}
		if(Constants.LevelCount == 8)
		{
			TargetNoOfObjectsToDestroy=6;
			Constants.TimeForWave=900;
		}
		if(Constants.LevelCount == 9)
		{
			TargetNoOfObjectsToDestroy=7;
			Constants.TimeForWave=900;
		}
		if(Constants.LevelCount == 10)
		{
			TargetNoOfObjectsToDestroy=7;
			Constants.TimeForWave=900;
		}
		Debug.Log("Traget no of objects" + TargetNoOfObjectsToDestroy);
		// EnemyPlanes needs at least as many entries as the target, for example 7 at level 9.
		for(int j=0 ; j < TargetNoOfObjectsToDestroy ; j++)
		{
			EnemyPlanes[j].SetActive(true);
		}
		
		Time.timeScale = 1f;
		Debug.Log("Player pref " + PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED));
	}
	
	void Update() 
	{
		Debug.Log("Player Health " +Constants.playerHealth);
		// Counts down in scaled seconds, so the timer stops while paused. At level 1 the 300
		// seconds give a five-minute wave.
		Constants.TimeForWave -= Time.deltaTime;
		if (Input.GetKeyDown (KeyCode.Escape) && Constants.isGameOver!=true && Constants.IsLevelCompleted!=true) 
		{
			GamePaused();
		}
		// Completion is checked first and sets IsLevelCompleted, which then blocks the game-over
		// branch. The == test fires only on the frame the count equals the target.
		if((Constants.playerHealth>0.0f && Constants.IsLevelCompleted!=true &&  NoOfObjectsDestroyed==TargetNoOfObjectsToDestroy )) 
		{
			Debug.Log("Inside level completion checker");
			Constants.IsLevelCompleted=true;
			StartCoroutine(Levelcompletion());
		}
		else if(((Constants.TimeForWave<=0.5f || Constants.playerHealth<=0.0f) || (isPlaneCrash==true)) && Constants.isGameOver!=true && Constants.IsLevelCompleted!=true) 
		{
			// Setting the flag first keeps GameOver from starting again on later frames.
			Constants.isGameOver=true;
			StartCoroutine(GameOver());
		}

	}
	
	
	void OnEnable()
	{
		// Paired with the removal in OnDisable so the handler is attached once per enable.
		EventBroadcaster.ObjectDestroyedEventMsg += AddObjectDestroyed;

	}

	void OnDisable()
	{
		EventBroadcaster.ObjectDestroyedEventMsg -= AddObjectDestroyed;
	}

	public void AddObjectDestroyed()
	{
		NoOfObjectsDestroyed=NoOfObjectsDestroyed+1;
		Debug.Log("Objects Destroyed"+NoOfObjectsDestroyed);
	}
	
	public void InitializeGameValues()
	{
		
		Score = 0.0f;
		Constants.isGameOver = false;
		Constants.isGamePaused = false;
		LevelCount = Constants.Level1Count;
		NoOfMissiles = Constants.Level1Objects;
		// Called through iTween's oncomplete after the level-start animation.
		NoOfObjectsDestroyed=0;
	}
	
	public void GamePaused()
	{
		if (Constants.isGameOver == false && Constants.IsLevelCompleted!=true)
		{
			// A timeScale of 0 freezes the countdown, physics movement and scaled coroutines until
			// GameResume sets it back to 1.
			Time.timeScale = 0.0f;
			Constants.isGamePaused = true;
			Constants.isGameSlow = true;
			GamePausedLayer.SetActive(true);
			AdMob.showInterstitial ();
		}
	}
	
	public void GameResume()
	{
		Constants.isGamePaused = false;
		Constants.isGameSlow = false;
		GamePausedLayer.SetActive (false);
		Time.timeScale = 1f;
	}
	
	public void GameReload()
	{
		Constants.isGameOver = false;
		Time.timeScale = 1f;
		Application.LoadLevel("Level1");
	}
	
	public void GameOverReload()
	{
		Debug.Log ("In game over reload");
		Constants.isGameOver = false;
		GameOverLayer.SetActive(false);
		Application.LoadLevel("SelectLevel");
	}

	public void GoToMainMenu()
	{
		Debug.Log("Main Menu ");
		Constants.isGameOver = false;
		Application.LoadLevel("MainMenuScene");

	}
	
	
	
	IEnumerator Levelcompletion()
	{
		// Five scaled seconds pass before the success layer appears.
		yield return new WaitForSeconds(5.0f);
		StartNewLevel();
		
	}
	
	IEnumerator GameOver()
	{
		yield return new WaitForSeconds(1.0f);
		AdMob.showInterstitial();
		Time.timeScale = 0.0f;
		GameOverLayer.SetActive(true);
	}
	
	
	private void StartNewLevel()
	{
		// Unlocks the next level only when the highest unlocked level was just cleared. For
		// example, clearing level 3 with 3 unlocked raises it to 4, while replaying level 2 leaves
		// it at 3.
		if(Constants.LevelCount == PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED))
		{
			PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED , PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED) + 1);
		}
		LevelAccomplishedLayer.SetActive(true);
		AdMob.showInterstitial ();
		StopGame();
	}
	

	public void StopGame()
	{
		Constants.isGamePaused = true;
		Time.timeScale = 0f;
	}

	public void ContinueGame()
	{
		Constants.isGamePaused = false;
		Time.timeScale = 1f;
		
		Application.LoadLevel("LevelSelection");
	}


	public void StopAnimationAndStartNewLevel()
	{
		NewLevel();
	}
	
	
	private void NewLevel()
	{
		
		Application.LoadLevel("Level2");
	}
	
	public void WaitForLevelStart()
	{
		StartCoroutine(LevelStartRoutine());
	}
	
	
	public void StopNewLevelAnimationAndStartNewLevel()
	{
		// Moves the start banner up 6 units after a 2-second delay, then calls
		// InitializeGameValues on this object.
		iTween.MoveBy(LevelStartanim, iTween.Hash("y", 6f , "easeType", "easeInOutExpo", "loopType", "none" , "delay", 2.0f, "oncomplete", "InitializeGameValues", "oncompletetarget", gameObject));
	}
	
	IEnumerator LevelStartRoutine()
	{
		yield return new WaitForSeconds(0.5f);
		StopNewLevelAnimationAndStartNewLevel();
	}
	
	public void setBlast()
	{
		// Reached by SendMessage from the drone crash handler, and read by Update as a game-over
		// cause.
		isPlaneCrash = true;
	}

	public void OnBlastCamera()
	{
		// Both arrays are indexed by level minus one, so level 1 uses element 0.
		BlastCamera[Constants.LevelCount-1].SetActive(true);
		PlaneFire[Constants.LevelCount-1].SetActive(true);
	}
	
}
