/*
 * Downloads two fixed asset bundles (img and ui), either through Unity's versioned cache or as
 * files written under persistentDataPath, and then serves textures and prefabs out of them. Each
 * download coroutine starts the next one, so the bundles are fetched one at a time in key order,
 * and the login screen's progress bar is updated before each request. After the cache-based chain
 * finishes, the resource version is stored and login continues. The getters open a bundle from
 * disk the first time its slot is still null. Every loaded asset is cached by lower-case name in
 * one dictionary shared by textures and prefabs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class NetworkResources : MonoBehaviour
{
    private string localAssetPath;
    private List<string> resDataKeyList;
    /// <summary>
    /// Keyed by bundle file name; a null value means that bundle has not been opened yet, which the
    /// getters check before loading from disk.
    /// </summary>
    private Dictionary<string, AssetBundle> resDataDic;
    /// <summary>
    /// Cache of loaded assets keyed by lower-case name. It is created only once and kept across
    /// _init calls, so a texture and a prefab with the same name share one entry and the wrong type
    /// comes back as null.
    /// </summary>
    private Dictionary<string, object> loadObj;
    //当前下载数
    private int curDownLoadCount;
    private int unPackCount = 0;
    /// <summary>
    /// Collects the local paths of bundles written by the file-based download.
    /// </summary>
    private List<string> decompressList;

    /// <summary>
    /// Builds the fixed set of bundle names this class handles; adding a bundle here also adds it
    /// to the download chain and to the progress total.
    /// </summary>
    private Dictionary<string, AssetBundle> _initDataList()
    {
        //为加载的对象分类
        Dictionary<string, AssetBundle> objList = new Dictionary<string, AssetBundle>();
        objList.Add ("img.assetbundle", null);
        objList.Add("ui.assetbundle", null);
        return objList;
    }

    private void _init()
    {
        localAssetPath = Application.persistentDataPath + "/AssetBundle";
        //清空数量和加载的ab包列表
        curDownLoadCount = 0;
        unPackCount = 0;
        if (loadObj == null)
        {
            loadObj = new Dictionary<string, object>();
        }
        // Rebuilding the dictionary drops references to bundles opened earlier, so the getters
        // will open them again from disk.
        resDataDic = _initDataList ();
        // The key list fixes the download order; curDownLoadCount is used as an index into it.
        resDataKeyList = new List<string> (resDataDic.Keys);
    }

    //加载本地资源
    public void LoadLocalResource()
    {
        _init ();
        _loadSuccess ();
    }

    /// <summary>
    /// 重新从web资源服务器下载资源文件
    /// </summary>
    public void LoadNetResource()
    {
        // A count above zero means an earlier download already made progress, so the chain is not
        // restarted and login goes straight on.
        if (curDownLoadCount > 0)
        {
            _loadSuccess();
            return;
        }
        else
        {
            decompressList = new List<string>();
            _init();
            if (resDataKeyList.Count != 0)
            {
                string url = _getDownUrl(resDataKeyList[curDownLoadCount]);
                StartCoroutine(_downLoadRes(url, DefLoading.WEB_RES_VERSION));
            }
        }
    }

    private void _loadSuccess()
    {
        // 成功加载资源列表之后，以新的资源版本为标准，进行动态物体和控件的创建
        PlayerPrefs.SetInt("WEB_RES_VERSION", DefLoading.WEB_RES_VERSION);
        Main.scene.login.HideSliderLoadProgress();
        Main.monoTool.SetFontStyle();
        Main.scene.login.ConnectServer();
    }

    /// <summary>
    /// 把资源从web服务器下载到内存中
    /// </summary>
    /// <param name="url"></param>
    /// <param name="version"></param>
    /// <returns></returns>
    private IEnumerator _downLoadRes(string url, int version)
    {
        // A bundle already cached under the same version is loaded from the cache instead of
        // downloaded.
        WWW www = WWW.LoadFromCacheOrDownload(url, version);
        _setLoadProgress(www, curDownLoadCount, true);
        yield return www;

        // The count is increased only when a download succeeds, so it also serves as the index of
        // the next key to fetch.
        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            string[] fileNameArray = url.Split('/');
            // The last URL segment equals the dictionary key, because _getDownUrl appends the key
            // to a base path.
            string fileName = fileNameArray[fileNameArray.Length - 1];
            curDownLoadCount++;
            resDataDic[fileName] = www.assetBundle;
            Debug.Log(fileName);
            // With two keys, the first success raises the count to 1 and starts the second
            // download; the second raises it to 2 and ends in _loadSuccess. A failed request
            // starts nothing further.
            if (curDownLoadCount < resDataKeyList.Count)
            {
                string downUrl = _getDownUrl(resDataKeyList[curDownLoadCount]);
                StartCoroutine(_downLoadRes(downUrl, version));
            }
            else
            {
                _loadSuccess();
            }

        }
    }

    /// <summary>
    /// 从网络上把资源下载到本地
    /// </summary>
    /// <param name="url"></param>
    /// <param name="isLoadNet"></param>
    /// <returns></returns>
    private IEnumerator _downLoadRes(string url,bool isLoadNet)
    {
        string[] strTemp = url.Split('/');
        string fileName = strTemp[strTemp.Length - 1];
        WWW www = new WWW(url);
        _setLoadProgress(www, curDownLoadCount, isLoadNet);

        yield return www;

        // When isDone is false, the count is not raised, so the next coroutine asks for the same
        // key again.
        if (www.isDone)
        {
            //文件夹不存在则创建
            if (!Directory.Exists(localAssetPath) )
            {
                Directory.CreateDirectory(localAssetPath);
            }
            // Any existing file is deleted first, so the new bytes fully replace it.
            string filePath = localAssetPath + "/" + fileName;
            if(File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            curDownLoadCount++;
            //加载完成的字节写入本地
            File.WriteAllBytes(filePath, www.bytes);
            decompressList.Add(filePath);
        }
        // This chain does not call _loadSuccess when it ends.
        if (curDownLoadCount < resDataKeyList.Count)
        {
            string downUrl = _getDownUrl(resDataKeyList[curDownLoadCount],isLoadNet);
            StartCoroutine(_downLoadRes(downUrl, isLoadNet));
        }
    }

    private string _getDownUrl(string fileName, bool isLoadNet=true)
    {
        string url;
        if (isLoadNet)
        {
            // Path.Combine adds a separator between the base and the file name only if the base
            // lacks one.
            url = Path.Combine(DefLoading.WEB_RES_ADDRESS + "Android/", fileName);
        }
        else
        {
            // Points into the assets folder inside the Android package, read through a jar:file
            // URL.
            url = Path.Combine("jar:file://" + Application.dataPath + "!/assets/", fileName) ;
        }
        Debug.Log("资源包地址：" + url);
        return url ;
    }

    /// <summary>
    /// 进度条设置进度
    /// </summary>
    /// <param name="www"></param>
    /// <param name="curLoadCount"></param>
    /// <param name="isLoadNet"></param>
    private void _setLoadProgress(WWW www, int curLoadCount,bool isLoadNet)
    {
        float percent = 0;
        if (resDataDic.Count != 0)
        {
            // The fraction of bundles finished before this request, e.g. 1 of 2 done gives 0.5.
            percent = curLoadCount * 1.0f / resDataDic.Count;
        }
        Main.scene.login.SetLoadProgress(percent, www, resDataDic.Count, isLoadNet);
    }

    /// <summary>
    /// 获取本地图片资源
    /// </summary>
    /// <param name="texName"></param>
    /// <returns></returns>
    public Texture GetImageFromAB(object texName)
    {
        if (texName == null) return null;

        // Lower-casing makes lookups case-insensitive and matches the lower-case names used as
        // cache keys.
        string key = texName.ToString().ToLower();
        if (loadObj.ContainsKey(key) == false)
        {
            if (resDataDic["img.assetbundle"] == null)
            {
                string path = localAssetPath + "/img.assetbundle" ;
                resDataDic["img.assetbundle"] = AssetBundle.CreateFromFile(path) ;
            }
            // If the bundle has no such texture, null is cached and later calls return null
            // without trying again.
            Texture tex = resDataDic["img.assetbundle"].LoadAsset<Texture>(key);
        
            loadObj.Add(key, tex);
        }
        return loadObj[key] as Texture;
    }

    public List<Texture> GetImageList(string texParent)
    {
        texParent = texParent.ToLower();
        List<Texture> texList = new List<Texture>();
        // Like GetImageFromAB, this opens the bundle from disk if the slot is still empty.
        if (resDataDic["img.assetbundle"] == null)
        {
            resDataDic["img.assetbundle"] = AssetBundle.CreateFromFile(localAssetPath + "/img.assetbundle");
        }
        string[] texNames = resDataDic["img.assetbundle"].GetAllAssetNames();

        for (int i = 0, length = texNames.Length; i < length; i++)
        {
            // A plain substring test on each asset's full path, so any path containing the text
            // matches, not only a folder of that name.
            if (texNames[i].Contains(texParent))
            {
                // Passing the full asset path makes it the cache key, separate from any entry
                // stored under the short name.
                texList.Add(GetImageFromAB(texNames[i]));
            }
        }
        return texList;
    }

	public GameObject GetPrefab (string modelId)
	{
        modelId = modelId.ToLower() ;
        if (loadObj.ContainsKey(modelId) == false)
        {
            if (resDataDic["ui.assetbundle"] == null)
            {
                string path = localAssetPath + "/ui.assetbundle" ;
                resDataDic["ui.assetbundle"] = AssetBundle.CreateFromFile(path) ;
            }
            // Loaded once and then reused from loadObj; callers receive the shared prefab asset.
            GameObject objCk = resDataDic["ui.assetbundle"].LoadAsset<GameObject>(modelId);
            loadObj.Add(modelId , objCk);
        }
        return loadObj[modelId] as GameObject;
	}

	public List<GameObject> GetPrefabList(string objParent)
	{
        objParent = objParent.ToLower();
        List<GameObject> goList = new List<GameObject>();
		// Like GetImageList, this opens the ui bundle from disk if the slot is still empty.
		if (resDataDic["ui.assetbundle"] == null)
		{
			resDataDic["ui.assetbundle"] = AssetBundle.CreateFromFile(localAssetPath + "/ui.assetbundle");
		}
		string [] goNames = resDataDic["ui.assetbundle"].GetAllAssetNames ();

		for ( int i = 0 , length = goNames.Length ; i < length ; i++) {
			if(goNames[i].Contains(objParent))
			{
				goList.Add(GetPrefab(goNames[i]));
			}
		}
		return goList;
	}

    private float m_Percent;
    /// <summary>
    /// Stores the share of the current file that has been processed, e.g. 512 of 1024 bytes gives
    /// 0.5.
    /// </summary>
    private void SetProgressPercent(long fileSize,long processSize)
    {
        m_Percent = (processSize *1.0f) / (fileSize * 1.0f);
    }

    /// <summary>
    /// 获取assetbundle缓存到本地的进度 
    /// </summary>
    /// <returns></returns>
    public float GetUnpackProgress()
    {
        // While both conditions hold, each call runs _loadSuccess and PackOver again.
        if (m_Percent == 1f && unPackCount == resDataDic.Count)
        {
            _loadSuccess();
            Main.scene.login.PackOver();
            return m_Percent;
        }
        // Finished bundles plus the current bundle's fraction, over the total: one done and half
        // of the second gives (0.5 + 1) / 2 = 0.75.
        return (m_Percent + unPackCount) * 1f / (resDataDic.Count);
    }
}
