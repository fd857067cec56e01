using UnityEngine;

public class EventBroadcaster 
{
	public delegate void ObjectDestroyedEvent();
	public static event ObjectDestroyedEvent ObjectDestroyedEventMsg;

	// Called by whatever destroys a target; GameController counts each.
	public static void BroadcastObjectDestroyed()
	{
		if (ObjectDestroyedEventMsg != null)
			ObjectDestroyedEventMsg();
	}
}
