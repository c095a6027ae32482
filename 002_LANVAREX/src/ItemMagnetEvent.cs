/*
 * Pulls a pooled item toward the player while the magnet booster is active, and returns the item
 * to the pool when it is disabled. OnEnable and OnDisable toggle the flag that Update checks.
 */
using UnityEngine;

public class ItemMagnetEvent : MonoBehaviour
{
    #region Variables Of Type
    private bool isItemMagnetEvent = false;

    private Transform player = null;
    #endregion

    #region Function of Property
    public Transform GetPlayer
    {
        get
        {
            // Caches the player's transform on first use.
            if (player == null)
            {
                player = UnitySingleton<InGamePlayManager>.instance.GetPlayer.transform;
            }
            return player;
        }
    }
    #endregion

    #region Unity Engine

    void OnEnable()
    {
        isItemMagnetEvent = true;
    }

	// Update is called once per frame
	void Update () 
    {
        if (gameObject != null && gameObject.activeSelf && isItemMagnetEvent && GetPlayer != null && UnitySingleton<InGamePlayManager>.instance.GETIsThumBoosterMagnet)
        {
            // Only items within 3 units horizontally are pulled. They move toward a point 0.5
            // above the player at 20 units per second, for example about 0.33 units in a 60 fps
            // frame.
            if(Mathf.Abs(gameObject.transform.position.x - GetPlayer.position.x) <= 3.0f)
            {
                Vector3 currentPos = transform.position;
                Vector3 destPos = GetPlayer.position + Vector3.up * 0.5f;
                Vector3 changePos = Vector3.MoveTowards(currentPos, destPos, 20.0f * Time.deltaTime);
                transform.position = changePos;
            }
        }
	}
    
    void OnDisable()
    {
        isItemMagnetEvent = false;
        ResourceManager.HidePoolItem(gameObject);
    }

    #endregion
}
