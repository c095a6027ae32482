/*
 * Fetches a remote version table over WWW, reads its Android and iOS version strings, then loads
 * the bundled local version table from Resources and compares the Android values. On a match the
 * callback given to StartGameVersionCheck runs once and is cleared. On a mismatch a single-button
 * popup sends the player to the store, and when the app regains focus after that tap the
 * comparison runs again against the already downloaded values. A network error shows a two-button
 * popup: confirming restarts the download coroutine, cancelling quits the application.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NetworkPacketProtocol;
using JsonClasses;
using LANVAREX;

public class GameVersionController : UnitySingleton<GameVersionController>
{
    #region GameVersionController Variable
    /// <summary>
    /// Callback from StartGameVersionCheck; it is invoked and then set to null only when the
    /// Android versions match, so it fires at most once per start.
    /// </summary>
    private System.Action callBack = null;
    /// <summary>
    /// Set only by the store popup button, so OnApplicationFocus re-runs the comparison only when
    /// the player left for the store from that popup.
    /// </summary>
    private bool isClickedMoveStoreState = false;

    public string LocalGameVersionAndroid
    {
        get;
        set;
    }

    public string LocalGameVersionIOS
    {
        get;
        set;
    }

    public string StoreGameVersionAndroid
    {
        get;
        set;
    }

    public string StoreGameVersionIOS
    {
        get;
        set;
    }

    #endregion

    #region GameVersionController Function
    public void StartGameVersionCheck( System.Action response = null)
    {
        callBack = response;
        // Started by name, so the retry in NetworkErrorOk launches the same coroutine again from
        // the top.
        StartCoroutine("GameVersionLoad");
    }

    private IEnumerator GameVersionLoad()
    {
        // Waits until Unity's cache system is ready before issuing the request.
        while (!Caching.ready)
            yield return null;

        WWW www = new WWW(NetworkUrl.IpAddress + "Table_GameVersion.txt");

        yield return www;

        if( www.error != null )
        {
            // Two-button popup: the first handler retries the whole load, the second quits.
            UnitySingleton<PopupController>.instance.ShowPopup( POPUP_BUTTON_TYPE.DOUBLE, NetworkErrorOk, NetworkErrorCancel, 10, 11 );
            UnitySingleton<UIManager>.instance.LoadingPanelHide();
        }
        else if( www.isDone )
        {
            if( www.error != null )
            {
                Debug.LogError("www.error is = " + www.error );
            }
            else
            {
                // The text is trimmed before deserialising and must follow the rows.row layout of
                // GameVersionOriginal.
                GameVersionOriginal storeVersionOriginal = XJsonHelper.Deserialize<GameVersionOriginal>( www.text.Trim() );
                StoreGameVersionAndroid = storeVersionOriginal.rows.row.androidGameVersion;
                StoreGameVersionIOS = storeVersionOriginal.rows.row.iosGameVersion;
            }

            StoreGameVersionComplete();
            UnitySingleton<UIManager>.instance.LoadingPanelHide();
        }
    }

    private void NetworkErrorOk( GameObject go )
    {
        StartCoroutine("GameVersionLoad");
    }

    private void NetworkErrorCancel( GameObject go )
    {
        Application.Quit();
    }

    private void StoreGameVersionComplete()
    {
        TextAsset gameVersionTable = null;

        gameVersionTable = Resources.Load( TablePath.Table + "Table_GameVersion", typeof( TextAsset ) ) as TextAsset;
        if( gameVersionTable == null )
        {
            Debug.LogError("Couldn't not be find from your GameVersionTable");
        }
        else
        {
            GameVersionOriginal localVersionOriginal = XJsonHelper.Deserialize<GameVersionOriginal>( gameVersionTable.text );
            LocalGameVersionAndroid = localVersionOriginal.rows.row.androidGameVersion;
            LocalGameVersionIOS = localVersionOriginal.rows.row.iosGameVersion;
        }

        // Only the Android strings take part in the comparison; the iOS values are stored but not
        // compared here. The comparison is an exact string match.
        if( LocalGameVersionAndroid == StoreGameVersionAndroid )
        {
            if( callBack != null )
            {
                callBack();
                callBack = null;
            }
        }
        else
        {
            // On a mismatch the callback is kept and not run; the popup's only button leads to
            // GameVersionOk.
            UnitySingleton<PopupController>.instance.ShowPopup( POPUP_BUTTON_TYPE.SINGLE, GameVersionOk, null, 0, 1 );
        }
    }

    private void GameVersionOk( GameObject go )
    {
        isClickedMoveStoreState = true;
        HeroesRushAndroid.instance.GoPlayStore();
    }

    private void OnApplicationFocus( bool isFocus )
    {
        if( isFocus && isClickedMoveStoreState)
        {
            isClickedMoveStoreState = false;
            // Reuses the store values from the earlier download; the remote table is not fetched
            // again.
            this.StoreGameVersionComplete();
        }
    }

    #endregion
}
