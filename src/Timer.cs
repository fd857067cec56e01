using UnityEngine;

public class Timer : MonoBehaviour 
{
	float duration;
	float elapsed;
	bool running;

	public void SetTimeDuration(float duration_)
	{
		duration = duration_;
	}

	public void StartTimer()
	{
		elapsed = 0f;
		running = true;
	}

	void Update () 
	{
		if (running)
			elapsed += Time.deltaTime;
	}

	// True once each time the duration has passed since the start or since it last answered true.
	public bool Toggle()
	{
		if (!running || elapsed < duration)
			return false;
		elapsed = 0f;
		return true;
	}
}
