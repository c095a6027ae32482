/*
 * Singleton front for tutorial table lookups in DataManager, keyed by tutorial id. The only state
 * it keeps is the last nonzero action number found by TutorialActionConfirm.
 */
using UnityEngine;
public class TutorialActionController : UnitySingleton<TutorialActionController> 
{
    private int thisActionNumber;

    override protected void AwakeInit()
    {
        base.AwakeInit();
        thisActionNumber = 0;
    }

    public bool TutorialActionConfirm(int id)
    {
        int actionNumber = UnitySingleton<DataManager>.instance.GetTutorialActionNumber(id);

        // Zero means no action for this id. In that case the stored number is left unchanged, so
        // GetTutorialActionNumber still returns the previous match, or 0 after AwakeInit.
        if (actionNumber != 0)
        {
            thisActionNumber = actionNumber;
            return true;
        }
        else
        {
            return false;
        }
    }

    public int GetTutorialActionNumber()
    {
        return thisActionNumber;
    }

    /// <summary>
    /// Passes DataManager's panel-close flag for this id straight through.
    /// </summary>
    public bool GetTutorialPanelActivate(int id)
    {
        return UnitySingleton<DataManager>.instance.GetTutorialPanelClose(id);
    }

    public bool GetTutorialPanelBlackTextureActivate(int id)
    {
        return UnitySingleton<DataManager>.instance.GetTutorialBlackTextureClose(id);
    }

    public string[] GetTutorialInGameTexture(int id)
    {
        string[] imageArray = UnitySingleton<DataManager>.instance.GetTutorialInGameTextures(id);

        return imageArray;
    }

    public string[] GetTutorialInGameTextureInfos(int id)
    {
        string[] texts = UnitySingleton<DataManager>.instance.GetTutorialInfoText(id);

        return texts;
    }

    public string GetTutorialSavePoint(int id)
    {
        return UnitySingleton<DataManager>.instance.GetTutorialSavePoint(id);
    }
}
