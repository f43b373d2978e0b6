/*
 * Start clears the whole cache. DlCache waits for caching to be ready and fetches a bundle through
 * the cache at version 1, then starts Load if the fetch succeeds. Load reads a bundle file from
 * the temporary cache path, logs its main asset name, instantiates an asset from it and unloads
 * the bundle while keeping the spawned objects.
 */
using UnityEngine;
using System.Collections;

public class CachingLoadStage : MonoBehaviour
{
	int version = 1;
	// Use this for initialization
	void Start()
	{
		Caching.CleanCache();
	}
	public IEnumerator DlCache(string assetName)
	{
		// キャッシュ初期化待ち
		while (!Caching.ready)
		{
			yield return null;
		}
		// キャッシュチェック＆ダウンロード
		string url = "http://bundles.example/s/test.unity3d";
		using (WWW www = WWW.LoadFromCacheOrDownload(url, 1))
		{
			// ダウンロード終了まで待つ
			yield return www;
			// ダウンロードエラー有無
			if (www.error != null)
			{
				throw new System.Exception("WWWダウンロードにエラーがありました:" + www.error);
			}
			// Load runs as its own coroutine and does not use the bundle fetched here.
			StartCoroutine("Load");
		}
	}
	public IEnumerator Load()
	{
		// アセットバンドルの読み込み
		string url = "file://" + Application.temporaryCachePath + "/1-1.unity3d";
		WWW www = new WWW(url);
		yield return www;
		if (www.error != null)
		{
			throw new System.Exception("WWWダウンロードにエラーがありました:" + www.error);
		}
		AssetBundle bundle = www.assetBundle;
		Debug.Log(bundle.mainAsset.name);
		Instantiate(bundle.LoadAsset<GameObject>("1-1.unity3d"));
		// アセットバンドルの解放
		bundle.Unload(false);
	}
}
