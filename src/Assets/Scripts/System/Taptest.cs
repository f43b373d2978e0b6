using UnityEngine;

public class Taptest : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{

	}
	
	// Update is called once per frame
	void Update()
	{
	
	}
	public void teston(int a)
	{
		Debug.Log(a);
	}
	public void testout()
	{
		Debug.Log("out");
	}
}
