/*
 * Latches the switch on the first time an object tagged "Charactor" enters its trigger, and after
 * that shows the switch_on sprite every frame. The switch sound from Resources plays only on that
 * first press, and only when seng is false. ShutterMove reads on_switch to open its shutter.
 */
using UnityEngine;

public class ButtonPush : MonoBehaviour {

	public bool on_switch;
	private Sprite switch_on;
	private GameObject player;
	public bool seng;
	private AudioClip switchse;

	//============================
	//
	//初期化
	//
	//============================
	void Start()
	{
		switch_on = Resources.Load<Sprite>("switch_on");
		player = GameObject.FindWithTag("Player");
		switchse = Resources.Load<AudioClip>("switchse");
	}
	//============================
	//
	//更新
	//
	//============================
	void Update()
	{
		if (on_switch)
		{
			gameObject.GetComponent<SpriteRenderer>().sprite = switch_on;
		}
	}
	//============================
	//
	//当たり判定（トリガーエンター）
	//
	//============================
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.transform.tag == "Charactor")
		{
			if (on_switch == false && seng == false)
			{
				player.GetComponent<SEManager>().SEShot(switchse);
			}
			on_switch = true;
		}
	}
}
