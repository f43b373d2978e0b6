using UnityEngine;

/// <summary>
/// Holds no state and does nothing at start.
/// </summary>
public class ItemManager : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
}
