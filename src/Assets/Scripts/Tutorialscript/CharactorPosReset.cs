/*
 * Each physics step, once MainCamera's x is 26 or more past BackGround's x, puts this object back
 * at (-3, -1.6, 0).
 */
using UnityEngine;

public class CharaPosreset : MonoBehaviour
{
	Vector3 pos;
	public GameObject BackGround;
	public GameObject MainCamera;
	// Use this for initialization
	void Start ()
	{
		pos = new Vector3 (-3, -1.6f, 0f);	
	}
	
	void FixedUpdate ()
	{
		if(this.MainCamera.transform.position.x >= BackGround.transform.position.x+26){
			this.gameObject.transform.position = pos;
		}
	}
}
