/*
 * On start, when storage permission is reported as granted, it locates the expansion (OBB) file
 * storage, asks the downloader to fetch the main OBB if its path is missing, then loads resources
 * through ResourceManager and enables the intro once loading reports completion. If permission is
 * not granted, Start goes no further.
 */
using UnityEngine;

public class GameStart : MonoBehaviour
{
    public UIStateManager stateManager;

    // Use this for initialization
    void Start()
    {
        if (HeroesRushAndroid.instance.IsStoragePermissionGranted() == true)
        {
            AndroidOBBSetupFailedCallBack("1");
        }
		
	}

	private void AndroidOBBSetupFailedCallBack(string usePossibleResult)
	{
        // Only "1" leads to setup; any other value asks for the permission state again and
        // discards the answer.
        if (usePossibleResult == "1")
        {
            AndroidOBBSetup();
        }
        else
        {
            HeroesRushAndroid.instance.IsStoragePermissionGranted();
        }
	}

    private void AndroidOBBSetup()
    {
        bool bSaved = false;
        string expPath = GooglePlayDownloader.GetExpansionFilePath();

        // A null expansion path ends setup here, so resources are never loaded and the intro is
        // never enabled.
        if (expPath == null)
        {
            Debug.Log("External storage is not available!");
            Debug.Log("expPath = " + expPath);
        }
        else
        {
            string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);

            if (!bSaved)
            {
                bSaved = true;
                {

                    Debug.Log("expPath = " + expPath);
                    Debug.Log("Main = " + mainPath);
                    if (mainPath != null)
                        Debug.Log("Main = " + mainPath.Substring(expPath.Length));
                }
            }

            if (mainPath == null)
            {
                GooglePlayDownloader.FetchOBB();
            }

            // Resource loading starts right after FetchOBB is requested, without waiting for the
            // fetch to finish.
            UnitySingleton<ResourceManager>.instance.LoadResources(LoadComplete);
        }
    }

    private void LoadComplete()
    {
        NextStep();
    }
    
    private void SceneLoadComplete()
    {
        NextStep();
    }

	private void NextStep()
	{
        stateManager.EnableIntro();
	}
}
