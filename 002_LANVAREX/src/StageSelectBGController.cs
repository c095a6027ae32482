/*
 * Builds every stage-select background once under a parent, keeps them hidden, and shows one at a
 * time. StageSelectBackGroundsLoad must run first, because it creates both dictionaries and loads
 * the prefabs that SelectBG relies on. A stage key maps to a background name in m_BGKeys, and that
 * name maps to the loaded GameObject in m_BGDictionary, so several stages can share one
 * background. SelectBG restarts a coroutine that switches the active background.
 */
using UnityEngine;
using System.Collections;
using LANVAREX;
using System.Collections.Generic;

public class StageSelectBGController : UnitySingleton<StageSelectBGController>
{
    /// <summary>
    /// Key is the chapter index times Common.ChapterDivision plus the 1-based stage; the value is
    /// the renamed GameObject name of that stage's background.
    /// </summary>
    Dictionary<int, string> m_BGKeys;
    Dictionary<string, GameObject> m_BGDictionary;

    /// <summary>
    /// The background currently shown; it is switched off before another one is activated.
    /// </summary>
    GameObject m_CurrentBG;
    int m_SelectStage;

    public void StageSelectBackGroundsLoad(GameObject parent)
    {
        // Both dictionaries are recreated on each call, so a second call drops references to
        // earlier backgrounds without destroying them.
        m_BGKeys = new Dictionary<int, string>();
        m_BGDictionary = new Dictionary<string, GameObject>();
        CreateStageBG(parent);
    }

    void CreateStageBG(GameObject parent)
    {
        ResourceManager resourceManager = ResourceManager.instance;
        string longKey = string.Empty;
        string shortKey = string.Empty;
        int index = 0;

        for (int i = 0; i < Common.MaxChapterHalf; i++)
        {
            int chapter = i;

            string loadedBGPrefabPath = string.Format("{0}BackGround/BackGround{1}_", TK2DResourcesPath.TK2DPath, chapter);
            string bgPath = loadedBGPrefabPath;
            index = 0;
            longKey = string.Empty;

            // Chapter 0 has Common.MaxStageHalf stages and every other chapter has
            // Common.MaxStage.
            for (int j = 0; j < (chapter == 0 ? Common.MaxStageHalf : Common.MaxStage); j++)//챕터당 n개의 배경이 존재한다.
            {
                int stage = j + 1;
                string currentNameKey = DataManager.instance.GETBossName(chapter, stage);

                // A new prefab is loaded only when the boss name differs from the previous
                // stage's; longKey holds that previous name and is reset per chapter. Contains is
                // a substring test. Boss names A, A, B give suffix _1 for stages 1 and 2 and _2
                // for stage 3.
                if (!longKey.Contains(currentNameKey))
                {
                    index++;

                    GameObject backgroundPrefab = resourceManager.LoadPrefap(bgPath + index.ToString(), parent);

                    if (backgroundPrefab)
                    {
                        backgroundPrefab.transform.localScale = Vector3.one * 100;
                        backgroundPrefab.SetActive(false);
                        // The chapter prefix keeps names from different chapters apart;
                        // Dictionary.Add throws if the same name is added twice.
                        backgroundPrefab.name = string.Format("{0} Chapter {1}", chapter, backgroundPrefab.name);
                        shortKey = backgroundPrefab.name;
                        m_BGDictionary.Add(shortKey, backgroundPrefab);

                        Transform findTransform = backgroundPrefab.transform.FindChild("Stage3_Snow");

                        if (findTransform != null)
                        {
                            Transform findChildTransform = findTransform.transform.GetChild(0);

                            if (findChildTransform != null)
                            {
                                ParticleSystem userParticleSystem = findChildTransform.GetComponent<ParticleSystem>();

                                if (userParticleSystem != null)
                                {
                                    userParticleSystem.startSize = 0.025f;
                                }
                            }
                        }

                        Transform ParticleChildTransform = backgroundPrefab.transform.FindChild("Stage2_JunggleBackGroundFog");

                        if (ParticleChildTransform != null)
                        {
                            ParticleChildTransform.gameObject.SetActive(false);
                        }
                    }

                    longKey = currentNameKey;
                }

                // Every stage gets an entry pointing at the most recently loaded background, so
                // stages with an unchanged boss reuse it.
                m_BGKeys.Add((i * Common.ChapterDivision) + stage, shortKey);
            }
        }
    }

    /// <summary>
    /// 선택한 스테이지의 배경만 활성화 하는 부분
    /// </summary>
    public void SelectBG(int chapter, int stage)
    {
        // String-based StopCoroutine only stops coroutines started by name, so both calls use the
        // string form; this cancels a switch still waiting from an earlier selection.
        StopCoroutine("SelectBGIEnumerator");
        m_SelectStage = (UtilManager.ChapterConverter(chapter) * Common.ChapterDivision) + stage;
        StartCoroutine("SelectBGIEnumerator");
    }

    /// <summary>
    /// 배경 이미지 로드 완료 후 활성화 시키는 부분
    /// </summary>
    IEnumerator SelectBGIEnumerator()
    {
        // Waits one frame at a time until the key exists; if it never appears, the coroutine keeps
        // waiting until the next SelectBG stops it.
        while (m_BGKeys.ContainsKey(m_SelectStage) == false)
        {
            yield return null;
        }

        string key = m_BGKeys[m_SelectStage];

        // An unknown name leaves the current background as it is.
        if (m_BGDictionary.ContainsKey(key))
        {
            if (m_CurrentBG != null)
            {
                m_CurrentBG.SetActive(false);
            }

            m_CurrentBG = m_BGDictionary[key];
            m_CurrentBG.SetActive(true);
        }
    }
}
