/*
 * Caps each count in num every frame at its value from Start, so returned blocks never exceed the
 * starting stock.
 */
using UnityEngine;

public class stagedata : MonoBehaviour 
{
	public int[] num;
	int[] maxnum;

	void Start()
	{
		maxnum = new int[num.Length];
		for (int i = 0; i < num.Length; i++)
		{
			maxnum[i] = num[i];
		}
	}

	void Update()
	{
		for (int i = 0; i < num.Length;i++)
		{
			if (num[i] > maxnum[i])
			{
				num[i] = maxnum[i];
			}
		}
	}
}
