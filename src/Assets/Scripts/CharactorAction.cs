/*
 * Instantiates prefab copies as children of this object and destroys direct children tagged
 * StoryObj.
 */
using UnityEngine;

public class CharactorAction : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	void CreatePrefab (GameObject prefab)
	{
		GameObject obj = Object.Instantiate (prefab);
		Vector3 pos = obj.transform.position;
		Vector3 scale = obj.transform.localScale;
		// Reparenting keeps the world position, so the prefab's saved position and scale are
		// reapplied as local values and become offsets from this object.
		obj.transform.parent = this.gameObject.transform;
		obj.transform.localPosition = pos;
		obj.transform.localScale = scale;
	}

	void DeletePrefab ()
	{
		foreach (Transform child in this.gameObject.transform) {
			if (child.tag == "StoryObj") {
				Destroy (child.gameObject);
			}
		}
	}
}
