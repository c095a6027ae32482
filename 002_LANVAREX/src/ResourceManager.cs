/*
 * Loads assets from Resources, instantiates them and attaches them under a parent, and on request
 * waits for the expansion file path and loads it from cache or file before calling back. The
 * loading methods catch any exception and return null, so callers must handle a null result.
 * HidePoolItem deactivates an object and clears the pooled flag first when one is present.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// 리소스 관련 매니저
/// Type : ResourceManager
/// </summary>
/// 
public class ResourceManager : UnitySingleton<ResourceManager>
{
	protected override void AwakeInit()
	{
        // The flag is cleared before base.AwakeInit runs, so the base initialisation sees false.
        isUseDontDestroyOption = false;
        base.AwakeInit();
	}
	
	/// <summary>
	/// The zero vector marks pos or scale as not given, so these parameters cannot place an object
	/// exactly at the origin or set a zero scale; parenting happens only when both Group and go are
	/// non-null.
	/// </summary>
	private GameObject BasicLoasProcess( GameObject go , GameObject Group , Vector3 pos = new Vector3() , Vector3 scale = new Vector3() )
	{
		if( Group != null && go != null )
			NGUITools.NotInstantiateAddChild(Group , go, Vector3.zero, 1f);

		if( pos != new Vector3() )
			go.transform.position = pos;
		
		if( scale != new Vector3() )
			go.transform.localScale = scale;

		UtilManager.ObjectCloneDestroy(go);

        return go;
	}

	public GameObject LoadPrefap( UnityEngine.Object original, GameObject Group = null, Vector3 pos = new Vector3(), Vector3 scale = new Vector3())
	{
		try
		{
			// The caller's scale is passed through; a zero scale leaves the object's scale as is.
			return BasicLoasProcess(UnityEngine.Object.Instantiate(original) as GameObject, Group, pos, scale);
		}
		catch 
		{
			return null; 
		}
	}

	public GameObject LoadPrefap(string path, GameObject Group = null, Vector3 pos = new Vector3(), Vector3 scale = new Vector3())
	{
        GameObject go = null;

		try
		{
            // Resources.Load returns null for a missing path, Instantiate then throws, and the
            // inner overload's catch returns null, so this usually returns null without the log
            // below; activation runs only on a real object.
            go = LoadPrefap(Resources.Load(path, typeof(GameObject)), Group, pos, scale);

            if (go)
            {
                go.SetActive(true);
            }

			return go;
		}
		catch
		{
			Debug.LogError("Prefab file not found :  " + path);
			return null;
		}
	}

    public GameObject LoadPrefabFromEditor(string path, GameObject Group = null, Vector3 pos = new Vector3(), Vector3 scale = new Vector3())
    {
        try
        {
            // Loads as any Object rather than GameObject and, unlike the string overload, does not
            // activate the result.
            GameObject loadObject = LoadPrefap(Resources.Load(path, typeof(UnityEngine.Object)), Group, pos, scale);

            return loadObject;
        }
        catch
        {
            Debug.LogError("Prefab file not found :  " + path);
            return null;
        }
    }

    public UnityEngine.Object LoadPrefabSpecial<T>(string path, GameObject Group = null, Vector3 pos = new Vector3(), Vector3 scale = new Vector3())
	{
		try
		{	
			// Returns the asset itself, without instantiating it or using the parent and transform
			// arguments.
			return Resources.Load(path, typeof(T));		   
		}
		catch
		{
			Debug.LogError("Prefab file not found :  " + path);
			return null;
		}
	}
	
	public UnityEngine.Object[] MultiLoadPrefab(string path, GameObject group = null, Vector3 pos = new Vector3(), Vector3 scale = new Vector3())
	{
		try
		{
			// Returns every asset under the path unfiltered and uninstantiated.
			return Resources.LoadAll(path);		   
		}
		catch
		{
			Debug.LogError("Prefab file not found :  " + path);
			return null;
		}
	}
	
	public UnityEngine.Object[] MultiPrefabSpecialLoad<T>(string path)
	{
		try
		{
			List<UnityEngine.Object> tempList = new List<UnityEngine.Object>();
            tempList.Clear();
			        
			UnityEngine.Object[] tempObject = Resources.LoadAll(path);
	
			// Assets of other types, except GameObjects and components, are unloaded right away so
			// only the matching ones stay in memory.
			for (int i = 0; i < tempObject.Length; i++)
			{
				// For T as Sprite with a sprite and a texture under the path, the sprite is kept
				// and the texture is unloaded.
				if (tempObject[i] is T)
				{
					tempList.Add(tempObject[i]);
				}
                else if (!(tempObject[i] is GameObject) && !(tempObject[i] is Component))
                {
                    Resources.UnloadAsset(tempObject[i]);
                }
			}
			
			return tempList.ToArray();
		}
		catch
		{
			Debug.LogError("Prefab file not found :  " + path);
			return null;
		}
	}

    public void LoadResources(Action callBack = null)
    {
        // Started by method name, with the callback as its single argument.
        StartCoroutine("ObbFileLoad", callBack);
    }

    IEnumerator ObbFileLoad(Action callBack = null)
    {
        Debug.Log("ObbFileLoad In");
        yield return null;
        string mainPath = string.Empty;

        string expPath = GooglePlayDownloader.GetExpansionFilePath();
        Debug.Log("expPath is = " + expPath);
        // Polls every half second until a main path appears; there is no time limit.
        do
        {
            yield return new WaitForSeconds(0.5f);
            mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
            Debug.Log("mainPath is = " + mainPath);
        } while (mainPath == null);

        string uri = "file://" + mainPath;
        Debug.Log("uri is = " + uri);

        Debug.Log("GETObbVersion is = " + GooglePlayDownloader.GETObbVersion);

        WWW www = WWW.LoadFromCacheOrDownload(uri, GooglePlayDownloader.GETObbVersion);
        
        yield return www;
        // An error is only logged, and the callback below still runs.
        if (www.error != null)
        {
           Debug.Log("wwww error " + www.error);
        }

        if(callBack != null)
        {
            callBack();
            callBack = null;
        }

        yield break;
    }
    
    public static void HidePoolItem(GameObject go)
    {
        if(go == null)
        {
            return;
        }

        // The pool marker, when present, is cleared before the object is deactivated; objects
        // without PoolItem are just deactivated.
        PoolItem item = go.GetComponent<PoolItem>();

        if (item)
        {
            item.ActiveObject = false;
        }

        go.SetActive(false);
    }
}   // ResourceManager class
