/*
 * Shows the opening cartoon frames one tap at a time over the opening music, and records that they
 * were displayed. Each frame's texture is loaded by index with a language suffix. A tap fades the
 * current frame out and the next one in; on the last frame it fires the next UI-state action after
 * half a second. Skip fires that action at once. OnDestroy unloads the loaded textures.
 */
using UnityEngine;

public class UICartoonPanel : UIPanelBase
{
    public TweenAlpha[] cartoons;
    public GameObject touchScreen;
    public GameObject touchSkip;
    int cartoonCountMax;
    int cartoonCountCurrent;
    public float fDuration = 0.25f;


    protected override void PopupClose(GameObject go)
    {
    }

	public override void Awake_Init ()
	{
		base.Awake_Init();

        UnitySingleton<AudioManager>.instance.StopNoAssetBundleBGM();
        UnitySingleton<AudioManager>.instance.PlayNoAssetBundleBGM(AudioManager.PlayBGMType.OPENING, true);

		// The flag is set as soon as the panel wakes, even if the player skips.
		CustomPlayerPrefs.SetBool (LANVAREX.DataKey.DisplayedCartoons, true);

        UIEventListener.Get(touchScreen).onClick = this.CartoonTouched;
        UIEventListener.Get(touchSkip).onClick = this.SkipTouched;

        string language = string.Empty;
        // Languages other than the two listed leave the suffix empty.
        switch (UnitySingleton<CountryController>.instance.Language)
        {
            case CountryController.LanguageType.KOREAN:
                {
                    language = "Kr";
                }
                break;
            case CountryController.LanguageType.ENGLISH:
                {
                    language = "En";
                }
                break;
        }
        //cartoons 의 Alpha 항목 조작을 쉽게 하기 위해서 스크립트로 전부 가져와 사용함.
        for (int i = 0; i < cartoons.Length; i++)
        {
            // For example, frame 2 in Korean loads "Cartoon/Cartoon2Kr" under the atlas path.
            cartoons[i].GetComponent<UITexture>().mainTexture = UnitySingleton<ResourceManager>.instance.LoadPrefabSpecial<Texture2D>(LANVAREX.NGUIResourcesPath.NGUIAtlasPath + "Cartoon/Cartoon" + i + language) as Texture2D;
        }
        //기본적으로 배열의 크기만큼 싸이클.
        cartoonCountMax = cartoons.Length;
        cartoonCountCurrent = 0;
        for (int i = 0; i < cartoonCountMax; i++)
        {
            cartoons[i].duration = this.fDuration;
        }
            
	}
   
	private void MoveLobby () {
		UnitySingleton<UIStateManager>.instance.ActionEvent(UIStateManager.UI_ACTION.ACTION_NEXT);
	}

    private void CartoonTouched(GameObject go)
    {
        if (cartoonCountCurrent == (cartoonCountMax - 1))
        {
            // Repeated taps during the half-second delay are ignored.
            if (IsInvoking("MoveLobby"))
            { return; }
            cartoons[cartoonCountCurrent].PlayReverse();
            CancelInvoke("MoveLobby");
            Invoke("MoveLobby", 0.5f);
        }
        else
        {
            // Fades the current frame out, then fades the next frame in.
            cartoons[cartoonCountCurrent].PlayReverse();
            cartoonCountCurrent++;
            cartoons[cartoonCountCurrent].PlayForward();
        }
    }

    private void SkipTouched(GameObject go)
    {
        MoveLobby();
    }
	
	public override void Init()
	{
        base.Init();
	}

    public override void OnDestroy()
    {
        for (int i = 0; i < cartoons.Length; i++)
        {
            if (cartoons[i].GetComponent<UITexture>().mainTexture != null)
            {
                // Releases each texture loaded in Awake_Init.
                Resources.UnloadAsset(cartoons[i].GetComponent<UITexture>().mainTexture);
            }
        }
        base.OnDestroy();
    }
}
