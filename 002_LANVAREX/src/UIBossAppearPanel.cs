/*
 * Plays the boss-entrance screen. Init loads language-specific title and boss-name textures plus
 * the boss's plain and effect sprites from the final-boss atlas path, and gives the wall tweens a
 * bounce. ShowBossAppearPanel opens the panel and stores a completion callback. SetFlashBossEffect
 * shows the effect sprite and, once its alpha tween stops, reveals the text group.
 * StartBossNameEffect shakes the boss name and then starts the exit, where walls, boss sprites and
 * texts tween out together. The last boss sprite's scale tween calls WallDisApperComplete, which
 * runs the callback and ends the panel.
 */
using UnityEngine;
using System.Collections;
using LANVAREX;
using System.Collections.Generic;

public class UIBossAppearPanel : UIPanelBase
{
    /// <summary>
    /// Wall tweens use BounceIn after Init and are switched to Linear for the exit.
    /// </summary>
    public TweenPosition[] m_tpWall;

    public Transform m_tranTextParent;
    public UITexture bossNameTexture;
    public UITexture[] bossTextures;
    public UISprite blackTexture;
    public UITexture staticText;
    System.Action m_Action;
    string m_strBossName;
    /// <summary>
    /// Index 0 holds the plain boss sprite and index 1 the effect sprite; both are unloaded in
    /// OnDestroy.
    /// </summary>
    List<Texture2D> bossTexturesTemp = new List<Texture2D>();
    /// <summary>
    /// Guards the appearance sound so Update plays it only once per panel instance.
    /// </summary>
    bool isOnlyOnceInit = false;

    public override void Init()
    {
        base.Init();
        // Clearing keeps indexes 0 and 1 pointing at this Init's loads when Init runs more than
        // once.
        bossTexturesTemp.Clear();
        string tempString = "Stage" + UtilManager.ChapterConverter() + "/";
        string tempLanguage = string.Empty;

        // Only Korean and English add a file name; for any other language the load path is the
        // atlas path alone.
        switch (UnitySingleton<CountryController>.instance.Language)
        {
            case CountryController.LanguageType.KOREAN: tempLanguage = "BossText"; break;
            case CountryController.LanguageType.ENGLISH: tempLanguage = "BossText_en"; break;
        }

        staticText.mainTexture = (UnitySingleton<ResourceManager>.instance.LoadPrefabSpecial<Texture2D>(string.Format("{0}{1}", NGUIResourcesPath.NGUIFinalBossAtlasPath, tempLanguage)) as Texture2D);
        staticText.MakePixelPerfect();

        // The boss name plus an underscore is the prefix for every boss asset, e.g. a name "Golem"
        // gives "Golem_Name", "Golem_Sprite" and "Golem_EffectSprite".
        m_strBossName = string.Format("{0}_", UnitySingleton<DataManager>.instance.GETBossName());

        // For languages other than Korean and English, bossNameTexture keeps whatever texture it
        // already had.
        switch (UnitySingleton<CountryController>.instance.Language)
        {
            case CountryController.LanguageType.KOREAN:
                bossNameTexture.mainTexture = (UnitySingleton<ResourceManager>.instance.LoadPrefabSpecial<Texture2D>(NGUIResourcesPath.NGUIFinalBossAtlasPath + m_strBossName + "Name") as Texture2D);
                break;
            case CountryController.LanguageType.ENGLISH:
                bossNameTexture.mainTexture = (UnitySingleton<ResourceManager>.instance.LoadPrefabSpecial<Texture2D>(NGUIResourcesPath.NGUIFinalBossAtlasPath + m_strBossName + "Name_en") as Texture2D);
                break;
        }

        bossNameTexture.MakePixelPerfect();

        bossTexturesTemp.Add(UnitySingleton<ResourceManager>.instance.LoadPrefabSpecial<Texture2D>(NGUIResourcesPath.NGUIFinalBossAtlasPath + m_strBossName + "Sprite") as Texture2D);
        bossTexturesTemp.Add(UnitySingleton<ResourceManager>.instance.LoadPrefabSpecial<Texture2D>(NGUIResourcesPath.NGUIFinalBossAtlasPath + m_strBossName + "EffectSprite") as Texture2D);

        // Both boss textures start on the plain sprite; bossTextures needs at least two entries.
        for (int i = 0; i < 2; i++)
        {
            bossTextures[i].mainTexture = bossTexturesTemp[0];
            bossTextures[i].MakePixelPerfect();
        }

        WallMethodOption(UITweener.Method.BounceIn);
    }

    public static void ShowBossAppearPanel(System.Action _action)
    {
         UIPanelBase tempPanelBase = UnitySingleton<UIManager>.instance.ShowPanel(UI_PANEL.BOSSAPPEAR_PANEL);
        if (tempPanelBase)
        {
            UIBossAppearPanel tempPanel = tempPanelBase as UIBossAppearPanel;
            tempPanel.m_Action = _action;
        }
    }

    /// <summary>
    /// Only the second boss texture switches between the effect and plain sprite, and it is
    /// returned so the caller can drive its tween.
    /// </summary>
    UITexture SetBossEffectSprite(bool isFlash)
    {
        if (isFlash)
            bossTextures[1].mainTexture = bossTexturesTemp[1];
        else
            bossTextures[1].mainTexture = bossTexturesTemp[0];
        return bossTextures[1];
    }

    /// <summary>
    /// Polls once per frame until the tween's enabled flag goes off, then shows the text group,
    /// which also lets Update play the sound.
    /// </summary>
    IEnumerator BossEffectEnd(TweenAlpha twBoss)
    {
        while (true)
        {
            yield return null;

            if (twBoss.enabled == false)
                break;
        }
        m_tranTextParent.gameObject.SetActive(true);
    }

    void WallMethodOption(UITweener.Method methodType)
    {
        int count = m_tpWall.Length;

        for (int i = 0; i < count; i++)
            m_tpWall[i].method = methodType;
    }

    /// <summary>
    /// All three exit tweens start in the same frame; completion is reported only through the last
    /// boss texture's scale tween.
    /// </summary>
    void DisApperStart()
    {
        WallDisApper();
        BossSpriteDisApper();
        TextSpriteDisApper();
    }

    void WallDisApper()
    {
        WallMethodOption(UITweener.Method.Linear);

        int count = m_tpWall.Length;

        for (int i = 0; i < count; i++)
            NGUIHelper.ResetUITween(m_tpWall[i], false, true, 0, true);
    }

    void BossSpriteDisApper()
    {
        // Each boss texture starts 0.15 s after the previous one; with two textures the delays are
        // 0 and 0.15, so the last finishes about 0.7 s after the exit starts.
        float waitTime = 0;
        int count = bossTextures.Length;

        for (int i = 0; i < count; i++)
        {
            // Resets to the plain sprite at full alpha, undoing the flash before fading out.
            bossTextures[i].mainTexture = bossTexturesTemp[0];
            bossTextures[i].alpha = 1f;
            TweenAlpha tempAlpha = bossTextures[i].GetComponent<TweenAlpha>();
            TweenScale tempScale = bossTextures[i].GetComponent<TweenScale>();
            if (tempAlpha != null && tempScale != null)
            {
                tempAlpha.enabled = true;
                tempAlpha.delay = waitTime;
                NGUIHelper.SetTweenAlpha(tempAlpha, 1, 0, 0.55f);

                tempScale.enabled = true;
                tempScale.delay = waitTime;
                // Only the last texture gets the finish callback, so WallDisApperComplete fires
                // after the latest-starting tween; if that texture lacks either tween, no callback
                // is set.
                if (i == count - 1)
                {
                    tempScale.eventReceiver = gameObject;
                    tempScale.callWhenFinished = "WallDisApperComplete";
                }
                // Grows each sprite from 1x to 3x over 0.55 s while the alpha tween fades it from
                // 1 to 0.
                NGUIHelper.SetTweenScale(tempScale, Vector3.one * 1, Vector3.one * 3, 0.55f);
                waitTime += 0.15f;
            }
        }
    }

    void TextSpriteDisApper()
    {
        int count = m_tranTextParent.childCount;

        for (int i = 0; i < count; i++)
        {
            Transform tempTran = m_tranTextParent.GetChild(i);
            TweenAlpha tempAlpha = tempTran.GetComponent<TweenAlpha>();
            if (tempAlpha != null)
            {
                // Swapping from and to plays each child's fade backwards over its original
                // duration; children without a TweenAlpha are skipped.
                NGUIHelper.SetTweenAlpha(tempAlpha, tempAlpha.to, tempAlpha.from, tempAlpha.duration);
            }
        }

        TweenAlpha bossNameAlpha = bossNameTexture.GetComponent<TweenAlpha>();
        // Unlike the children, bossNameTexture is expected to carry a TweenAlpha.
        NGUIHelper.SetTweenAlpha(bossNameAlpha, bossNameAlpha.to, bossNameAlpha.from, bossNameAlpha.duration);
    }

    /// <summary>
    /// Invoked by name through callWhenFinished. It hides the black cover, tells the boss behavior
    /// the panel is done, runs the callback, then collects garbage and unloads unused assets before
    /// ending.
    /// </summary>
    void WallDisApperComplete()
    {
        blackTexture.gameObject.SetActive(false);
        UnitySingleton<InGamePlayManager>.instance.GETBossBehavior.BossPanelEventComplete();
        if (m_Action != null)
            m_Action();
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
        AnimationEndSuccess();
    }

    public void SetFlashBossEffect()
    {
        UITexture tempTex = SetBossEffectSprite(true);
        if (tempTex != null)
        {
            TweenAlpha flashAlpha = tempTex.GetComponent<TweenAlpha>();
            if (flashAlpha != null)
            {
                // With the value and the to-value at 1, playing in reverse fades from full opacity
                // back to the tween's from-value.
                flashAlpha.value = 1;
                flashAlpha.to = 1;
                flashAlpha.PlayReverse();
                StartCoroutine(BossEffectEnd(flashAlpha));
            }
        }
    }

    // 보스 신난 이름 떨림
    public void StartBossNameEffect()
    {
        StartCoroutine(BossNameShakeEvent());
    }

    /// <summary>
    /// Each pass walks 24 offset pairs, but the check compares count before incrementing, so a pass
    /// lasts 25 frames (index 24 wraps to 0). Two passes give 50 frames, then the name is restored,
    /// 0.5 s passes and the exit begins.
    /// </summary>
    IEnumerator BossNameShakeEvent()
    {
        yield return null;

        float[] X = { 0, -0.011f, 0.011f, 0, -0.011f, 0.011f, 0, -0.011f, 0.011f, 0, -0.011f, 0.011f, 0, -0.011f, 0.011f, 0, -0.011f, 0.011f, 0, -0.011f, 0.011f, 0, -0.011f, 0.011f };
        float[] Y = { -0.007f, 0.007f, 0, -0.005f, 0.007f, 0, -0.007f, 0.007f, 0, -0.007f, 0.007f, 0, -0.007f, 0.007f, 0, -0.005f, 0.007f, 0, -0.007f, 0.007f, 0, -0.007f, 0.007f, 0 };
        int MaxReCount = 2;
        int reCount = 0;
        int MaxCount = X.Length;
        int count = 0;
        Transform textTran = bossNameTexture.transform;
        // The start position is captured once so every offset is relative to it and the name
        // returns there.
        Vector3 basePos = textTran.position;
        while (true)
        {
            textTran.position = basePos + Vector3.up * Y[count % MaxCount] + Vector3.right * X[count % MaxCount];
            yield return null;
            if (MaxCount == count++)
            {
                if (MaxReCount == ++reCount)
                    break;
                count = 0;
            }
        }

        textTran.position = basePos;
        yield return new WaitForSeconds(0.5f);

        DisApperStart();
    }

    public override void OnDestroy()
    {
        MomoryReset();
        // Unloads the textures Init loaded before the base teardown.
        for (int i = 0; i < bossTexturesTemp.Count; i++)
            Resources.UnloadAsset(bossTexturesTemp[i]);
        base.OnDestroy();
    }

    void Update()
    {
        // Fires on the first frame the text group is active, which BossEffectEnd triggers.
        if (m_tranTextParent != null && m_tranTextParent.gameObject.activeSelf && !isOnlyOnceInit)
        {
            isOnlyOnceInit = true;
            UnitySingleton<AudioManager>.instance.PlaySound("BossApear", false, 0);
        }
    }

}
