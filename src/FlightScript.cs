using UnityEngine;

// The drone's flight controller as DroneBlast's collision form names it; BirdController holds the behaviour.
public class FlightScript : MonoBehaviour 
{
}
