// The start: does Unity's part for a short session of level 1, handing in input and contacts.
using UnityEngine;
using static Level1;

PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED, 1);
Level1 level = new Level1();
Run(10);
Contact(level.Drone, level.Trigger);
Debug.Log("Fire button shown: " + level.FireButton.activeSelf);
Input.touches.Add(new Touch { position = FireButtonPoint });
Run(1);
Debug.Log("Player missile ahead at z " + GameObject.Find("PlayerMissile").transform.position.z);
// Not in this code: StartFiring in range, and the player's missile destroying a target.
level.Enemies[0].GetComponent<EnemyFiringScript>().StartFiring = true;
GameObject missile;
while ((missile = GameObject.Find("EnemyMissile")) == null || Vector3.Distance(missile.transform.position, level.Drone.transform.position) > 1f)
	Run(1);
Contact(missile, level.Drone);
Object.Destroy(level.Enemies[0]);
EventBroadcaster.BroadcastObjectDestroyed();
Run(60);
Input.mousePosition = ContinuePoint;
Input.mouseButtonsDown.Add(0);
Run(1);
Debug.Log("Health: " + Constants.playerHealth);
Debug.Log("Objects destroyed: " + level.Game.NoOfObjectsDestroyed);
Debug.Log("Levels unlocked: " + PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED));
Debug.Log("Level loaded: " + Application.loadedLevelName);
