/*
 * call_reload makes the LoadBundle_Stage on BundleManager load again and resumes time; destroy
 * removes this object.
 */
using UnityEngine;

public class Call_Reload : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	public void call_reload ()
	{
		GameObject.Find ("BundleManager").GetComponent<LoadBundle_Stage> ().load_again ();
		Time.timeScale = 1f;
	}

	public void destroy()
	{
		Destroy (this.gameObject);
	}

}
