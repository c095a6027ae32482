/*
 * Draws the magnet effect over the player's weapon, fading its sprite and restarting its scale
 * tween. OnEnable caches the components, enables the TweenScale and starts a fade. ScaleComplete
 * restarts the tween from beginScale to endScale, sets the sprite back to full opacity and fades
 * it again.
 */
using UnityEngine;

public class MagnetEvent : MonoBehaviour
{
    #region Public Variable
    public float alphaUpDuration = 1.0f;

    public Vector3 beginScale;
    public Vector3 endScale;
    public float scaleDuration = 0.0f;
    #endregion

    #region Variables of Type
    private bool isMagnetEvent = false;

    private tk2dSprite magnetSprite = null;
    private tk2dSprite pcWeaponSprite = null;

    private TweenScale tweenScale = null;
	
    #endregion

    #region Unity Function
    void OnEnable()
    {
        isMagnetEvent = true;

        if (magnetSprite == null)
        {
            magnetSprite = GetComponent<tk2dSprite>();
        }

        // The weapon sprite is cached only when the player has a weapon at enable time. Otherwise
        // Update leaves the sorting order alone until a later enable finds one.
        if (pcWeaponSprite == null && UnitySingleton<InGamePlayManager>.instance.GetPlayerWeapon != null)
        {
            pcWeaponSprite = UnitySingleton<InGamePlayManager>.instance.GetPlayer.GETWeaponSprite;
        }

        if (tweenScale == null)
        {
            tweenScale = GetComponent<TweenScale>();
        }
        tweenScale.enabled = true;
        AlphaShowDown();
    }

    void OnDisable()
    {
        isMagnetEvent = false;
    }

    #endregion
    
    #region Function Memory

    void AlphaShowDown()
    {
        TK2DHelper.SpriteSubAlpha(magnetSprite, alphaUpDuration);
    }

    public void ScaleComplete()
    {
        NGUIHelper.SetTweenScale(tweenScale, beginScale, endScale, scaleDuration);
        magnetSprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        AlphaShowDown();
    }

    #endregion

    #region Update Function

    // Update is called once per frame
    void Update()
    {
        if (isMagnetEvent && magnetSprite != null && pcWeaponSprite != null)
        {
            // Keeps the magnet one sorting order above the weapon so it draws in front.
            magnetSprite.SortingOrder = pcWeaponSprite.SortingOrder + 1;
        }
    }

    #endregion
}
