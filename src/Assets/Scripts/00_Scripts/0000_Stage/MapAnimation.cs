/*
 * Shared flag raised during map animations; PushStage ignores stage taps while it is set.
 */
using UnityEngine;

public class MapAnimation : MonoBehaviour {
	public bool mapanimation;
}
