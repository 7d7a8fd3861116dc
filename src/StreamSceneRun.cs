/*
 * Downloads a comma-separated version list and fetches each listed asset bundle through Unity's
 * cache, keyed by its version. It then loads a scene asynchronously. Start launches the Patch
 * coroutine, and OnGUI reads the fields Patch updates to show the bundle count and percent
 * progress.
 */
using UnityEngine;
using System.Collections;

public class StreamSceneRun : MonoBehaviour
{
	int _cur_download_count = 0;
	int _total_download_count = 0;
	
	WWW _download = null;
	AssetBundle _assetbundle = null;
	AsyncOperation _async_load = null;
	
	const string _http_url = @"http://assets.example/bundles/";
	const string _version_file_name = "version.txt";
	const string _flatform = @"android/";

	IEnumerator Patch()
	{
		string _result_version_url = _http_url + _flatform + _version_file_name;
		Debug.Log("DownLoad : " + _result_version_url);
		WWW _version_www = new WWW(_result_version_url);
		yield return _version_www;
		if(!string.IsNullOrEmpty(_version_www.error))
		{
			Debug.LogError(_version_www.error);
			yield break;
		}
		Debug.Log(_version_www.text);

		// The text is read as name,version pairs: "a,3,b,5" splits into four entries, giving a
		// total of 2 downloads, bundle a at version 3 and bundle b at version 5.
		string[] _array = _version_www.text.Split(',');
		string _file_name = string.Empty;
		int _version = 0;
		string _result_file_url = string.Empty;

		_total_download_count = _array.Length / 2;

		for(int _i = 0; _i < _array.Length; _i += 2)
		{
			_file_name = _array[_i];
			_version = int.Parse(_array[_i + 1]);

			_result_file_url = _http_url + _flatform + _file_name;
			// A bundle already cached under the same version number is loaded from the cache
			// instead of downloaded again.
			_download = WWW.LoadFromCacheOrDownload(_result_file_url, _version);
			Debug.Log("DownLoad : " + _result_file_url);
			yield return _download;
			_assetbundle = _download.assetBundle;
			
			++_cur_download_count;
		}
		
		// The scene load starts only after every bundle has been awaited, and setting _async_load
		// switches OnGUI to the loading display.
		_async_load = Application.LoadLevelAsync("lanveza_diablo");
		yield return _async_load;
	}
	
	// Use this for initialization
	void Start ()
	{
		StartCoroutine(Patch());
	}
	
	void OnGUI ()
	{
		GUILayout.Space(20);
		GUILayout.BeginHorizontal();
		if(null != _download)
		{
			if( null == _download.error && _download.isDone == false)
			{
				GUILayout.Label("Patching...");
				GUILayout.Label(_cur_download_count + "/" + _total_download_count);
				GUILayout.Label(((int)(_download.progress * 100)) + "%");
			}
			else
			{
				GUILayout.Label(_download.error);
			}
		}
		
		if(null != _async_load)
		{
			GUILayout.Label("Loading...");
			GUILayout.Label(((int)(_async_load.progress * 100)) + "%");
		}
		
		GUILayout.EndHorizontal();
	}
}
