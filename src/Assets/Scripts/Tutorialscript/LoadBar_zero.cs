/*
 * Shows LoadBundle_Stage.loadprogress on BundleManager as this image's fill; when full and is_load
 * is false, shows button and destroys this image's grandparent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadLength : MonoBehaviour
{
	GameObject bundlemanager;
	public GameObject button;
	// Use this for initialization
	void Start ()
	{
		bundlemanager = GameObject.Find ("BundleManager");
	}
	
	// Update is called once per frame
	void Update ()
	{
		this.gameObject.GetComponent<Image> ().fillAmount = bundlemanager.GetComponent<LoadBundle_Stage> ().loadprogress;
		if (this.gameObject.GetComponent<Image> ().fillAmount == 1f && bundlemanager.GetComponent<LoadBundle_Stage>().is_load == false) {
			button.SetActive(true);
			// Destroying the grandparent also removes this bar and its script.
			Destroy (this.gameObject.transform.parent.parent.gameObject);
		}
	}
}
