/*
 * Starts an endless iTween ping-pong move of 2 along x after a 0.1 second delay.
 */
using UnityEngine;

public class MoveSample : MonoBehaviour
{
	void Start()
	{
		iTween.MoveBy (gameObject, iTween.Hash("x", 2, "easeType", "easeInOutExpo", "loopType", "pingPong", "delay", .1));
	}
}
