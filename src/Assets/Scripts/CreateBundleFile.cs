/*
 * Downloads a stage asset bundle through the cache once caching is ready, keeps it in bundle and,
 * if instance is set, spawns the prefab named by the "ChooseStageNumber" player preference.
 * DeleteAndCreateInstance later swaps that stage for a fresh copy from the same bundle, so the
 * download must have finished first.
 */
using UnityEngine;
using System.Collections;

public class CreateBundleFile : MonoBehaviour
{
	public bool instance;
	public AssetBundle bundle;
	GameObject stageobj;
	// Use this for initialization
	void Start()
	{
		StartCoroutine("Dl", "1-1");
	}
	public IEnumerator Dl(string assetName)
	{
		// キャッシュ初期化待ち
		while (!Caching.ready)
		{
			yield return null;
		}
		// キャッシュチェック＆ダウンロード
		string url = "http://bundles.example/s/StageBundle.unity3d";
		// Version 2 is the cache version, so a bundle cached under another version number is
		// fetched again.
		using (WWW www = WWW.LoadFromCacheOrDownload(url, 2))
		{
			// ダウンロード終了まで待つ
			yield return www;
			// ダウンロードエラー有無
			if (www.error != null)
			{
				throw new System.Exception("WWWダウンロードにエラーがありました:" + www.error);
			}
			// ロード完了
			bundle = www.assetBundle;

			Debug.Log("LoadComplete");
			//キャッシュしたゲームオブジェクトのインスタンス化
			if (instance)
			{
				stageobj = (GameObject)Instantiate(bundle.LoadAsset<GameObject>(PlayerPrefs.GetString("ChooseStageNumber")));
			}
		}
	}

	//バンドルからステージ作り直し
	public void DeleteAndCreateInstance()
	{
		if (instance)
		{
			Destroy(stageobj);
			// The old stage is destroyed before the new copy is made, so only one stage instance
			// from this script exists at a time.
			stageobj = (GameObject)Instantiate(bundle.LoadAsset<GameObject>(PlayerPrefs.GetString("ChooseStageNumber")));
		}
	}
}
