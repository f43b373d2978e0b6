using UnityEngine;

public class DebugGame : MonoBehaviour
{
	/// <summary>
	/// Set in the Inspector; this component has no behaviour of its own.
	/// </summary>
	public bool is_debug;

	// Use this for initialization
	void Start()
	{

	}
	
	// Update is called once per frame
	void Update()
	{

	}
}
