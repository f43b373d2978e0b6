using UnityEngine;

public class CanvasActive : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	}

	public void Activechange()
	{
		gameObject.SetActive(false);
	}
}
