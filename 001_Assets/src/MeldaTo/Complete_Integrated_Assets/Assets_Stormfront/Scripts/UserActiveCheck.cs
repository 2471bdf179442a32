using System;
using UnityEngine;

// Keeps the time of the player's last touch or click, which NetClient's sync tells the server
// (the server kicks out players that are away too long).
public class UserActiveCheck : MonoBehaviour
{
	public static DateTime lastActivityTime = DateTime.MinValue;
	
	void Update()
	{
		if (Input.touchCount > 0 || Input.GetMouseButtonDown(0))
		{
			lastActivityTime = GVar.Instance.timestamp;
		}
	}
}
