// Stand-in for the bike physics package, which no registry serves: the hub holds the controls
// and the bike's state that the game reads and writes; nothing here moves the bike.
using UnityEngine;

public class controlHub : MonoBehaviour
{
	public float Vertical, Horizontal, bikeSpeed;
	public bool rearBrakeOn, reverse, crashed, inStunt;
}

public class keyboardControls : MonoBehaviour { }
