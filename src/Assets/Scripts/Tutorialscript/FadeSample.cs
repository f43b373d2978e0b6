/*
 * FadeScene fades to Scene1 over 2 seconds in and 2 out.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FadeSample : MonoBehaviour
{
	public void FadeScene ()
	{
		FadeManager.Instance.LoadLevel ("Scene1", 2f);
	}
}
