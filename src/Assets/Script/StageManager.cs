/*
 * Spawns the Resources prefab whose path is saved as ChooseStageNumber, at that prefab's own
 * position and rotation.
 */
using UnityEngine;

public class StageManager : MonoBehaviour
{
		private GameObject Prefab;
		
		// Use this for initialization
		void Start ()
		{
				Prefab = Resources.Load<GameObject> (PlayerPrefs.GetString ("ChooseStageNumber"));
				Instantiate (Prefab, Prefab.transform.position, Prefab.transform.rotation);
		}
}
