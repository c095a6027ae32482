/*
 * Fills one row of a ranking list: the rank number or a hot-rank sprite, the character icon,
 * nickname, score or wave/kill count, country flag, and a reward shown only for ranks 1 to 50.
 * Callers set each part through its own method, and the row keeps no state beyond its assigned
 * widgets. The flag texture loaded by SetCountry is unloaded again in OnDestroy.
 */
using UnityEngine;
using LANVAREX;

public class StageSelectRankController : MonoBehaviour
{
    public UISprite hotRankNumber;
    public UISprite usedCharacterIcon;
    public UISprite selector;

    public UILabel nickName;
    public UILabel score;
    public UILabel waveAndKillCount;
    public UILabel ranking;

    public UISprite rankRewardIcon;
    public UILabel rankRewardAmount;
    public UILabel rankRewardLabel;
    public UILabel rewardLabel;

    public UITexture Country;

    void Start()
    {
        // Fixed text ID for the reward caption, looked up through DataManager.
        DataManager.instance.SetText(rewardLabel, 15000076);
    }

    public void SetWaveAndKillCount(string clearWave, string killCount)
    {
        waveAndKillCount.text = string.Format("WAVE : {0}\nKILL : {1}", clearWave, killCount);
    }

    public void SetSelector(bool isUse)
    {
        selector.gameObject.SetActive(isUse);
    }

    /// <summary>
    /// The hot-rank sprite replaces the numeric ranking label, so exactly one of the two is
    /// visible.
    /// </summary>
    public void SetUseHotRank(string rankSpriteName, bool isUse)
    {
        if (isUse)
        {
            ranking.gameObject.SetActive(false);
        }
        else
        {
            ranking.gameObject.SetActive(true);
        }

        hotRankNumber.spriteName = rankSpriteName;
        hotRankNumber.gameObject.SetActive(isUse);
    }

    /// <summary>
    /// Loads the flag texture by name and forces a 35 by 35 size, whatever the texture's own
    /// dimensions.
    /// </summary>
    public void SetCountry(string country)
    {
        Texture2D Country_image = ResourceManager.instance.LoadPrefabSpecial<Texture2D>(country) as Texture2D;

        Country.mainTexture = Country_image;
        Country.width = 35;
        Country.height = 35;
    }

    /// <summary>
    /// The rank label is widened to 70 when isNoMyRank is set; otherwise it is 23.
    /// </summary>
    public void SetRankingInfo(string rank, string useCharacterIconName, string userName, string userScore, bool isNoMyRank = false)
    {
        if (isNoMyRank)
        {
            ranking.width = 70;
        }
        else
        {
            ranking.width = 23;
        }

        ranking.text = rank;
        // The sprite name is built from the lowercased icon name, so "Hero" gives icon_hero_on; a
        // null name throws.
        usedCharacterIcon.spriteName = string.Format("icon_{0}_on", useCharacterIconName.ToLower());
        nickName.text = userName;

        // When UtilManager.StringNullCheck returns true for the score, the wave/kill label is
        // shown instead of the score label; SetWaveAndKillCount fills that label separately.
        if (UtilManager.StringNullCheck(userScore))
        {
            waveAndKillCount.gameObject.SetActive(true);
            score.gameObject.SetActive(false);
        }
        else
        {
            waveAndKillCount.gameObject.SetActive(false);
            score.gameObject.SetActive(true);
            score.text = userScore;
        }
    }

    public void SetRankReward(RankingDifficulty rankDifficulty, string ranking)
    {
        // int.Parse throws a FormatException on text that is not a whole number, for example an
        // empty string.
        int playerRank = int.Parse(ranking);

        // Only ranks 1 to 50 show a reward: "7" shows one, while "0" and "51" hide all three
        // reward widgets.
        if (playerRank > 0 && playerRank < 51)
        {
            rankRewardIcon.gameObject.SetActive(true);
            rankRewardLabel.gameObject.SetActive(true);
            rankRewardAmount.gameObject.SetActive(true);

            InfinityRankingReward[] rewardList = DataManager.instance.GetRankingRewardInfo(rankDifficulty, playerRank);

            // The first entry whose Ranking equals the player's rank is used. With no match, the
            // widgets stay visible with whatever sprite and text they had before.
            for (int i = 0; i < rewardList.Length; i++)
            {
                if (rewardList[i].Ranking == playerRank)
                {
                    string rewardSpriteName = NGUIHelper.instance.GetGoodsItemIconName(rewardList[i].RewardType);
                    rankRewardIcon.spriteName = rewardSpriteName;

                    // The literal text "null" in the reward data is shown as blank.
                    if (rewardList[i].RewardAmount == "null")
                    {
                        rankRewardAmount.text = string.Empty;
                    }
                    else
                    {
                        rankRewardAmount.text = rewardList[i].RewardAmount;
                    }

                    break;
                }
            }
        }
        else
        {
            rankRewardIcon.gameObject.SetActive(false);
            rankRewardLabel.gameObject.SetActive(false);
            rankRewardAmount.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same as the string overload, but it takes the rank directly and copies RewardAmount as is,
    /// with no "null" check.
    /// </summary>
    public void SetRankReward(RankingDifficulty rankDifficulty, int ranking)
    {
        if (ranking > 0 && ranking < 51)
        {
            rankRewardIcon.gameObject.SetActive(true);
            rankRewardLabel.gameObject.SetActive(true);
            rankRewardAmount.gameObject.SetActive(true);

            InfinityRankingReward[] rewardList = DataManager.instance.GetRankingRewardInfo(rankDifficulty, ranking);

            for (int i = 0; i < rewardList.Length; i++)
            {
                if (rewardList[i].Ranking == ranking)
                {
                    string rewardSpriteName = NGUIHelper.instance.GetGoodsItemIconName(rewardList[i].RewardType);
                    rankRewardIcon.spriteName = rewardSpriteName;
                    rankRewardAmount.text = rewardList[i].RewardAmount;

                    break;
                }
            }
        }
        else
        {
            rankRewardIcon.gameObject.SetActive(false);
            rankRewardLabel.gameObject.SetActive(false);
            rankRewardAmount.gameObject.SetActive(false);
        }
    }

    public void SetRankRewardAllDisable()
    {
        rankRewardIcon.gameObject.SetActive(false);
        rankRewardLabel.gameObject.SetActive(false);
        rankRewardAmount.gameObject.SetActive(false);
    }

    /// <summary>
    /// Frees the flag texture that SetCountry loaded when the row is destroyed.
    /// </summary>
    void OnDestroy()
    {
        if (Country != null && Country.mainTexture != null)
        {
            Resources.UnloadAsset(Country.mainTexture);
        }
    }
}
