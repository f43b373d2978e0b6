/*
 * Waits 90 frames, then turns the object about Y by 9 degrees each frame until past 360, then
 * waits again.
 */
using UnityEngine;

public class Rotate_item : MonoBehaviour
{
	Quaternion rot;
	float ang;
	int countup;

	void Start()
	{

	}
	
	void Update()
	{
		countup++;
		if (countup >= 90)
		{
			ang += 9;
			gameObject.transform.rotation = Quaternion.Euler(0, ang, 0);
			if (ang > 360)
			{
				countup = 0;
				ang = 0;
			}
		}
	}
}
