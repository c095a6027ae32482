/*
 * A command that, when run, asks the buy-character panel given at construction to change character
 * and passes it the argument as the completion callback.
 */
using UnityEngine;

public class UIBuyCharacterChangeCharacter : Command
{
    #region Members

    private UIBuyCharacterPanel panelBuyCharacter;

    #endregion

    #region Constructor

    public UIBuyCharacterChangeCharacter(UIBuyCharacterPanel buyCharacterPanel)
    {
        if (buyCharacterPanel != null)
        {
            panelBuyCharacter = buyCharacterPanel;
        }
    }

    #endregion

    #region Command Implement

    public override bool Excute(object arg)
    {
        // arg must be a System.Action or null; any other type throws on this cast.
        System.Action cbFunc = (System.Action)arg;

        if (panelBuyCharacter != null)
        {
            panelBuyCharacter.ChangeCharacter(cbFunc);
        }

        return base.Excute(arg);
    }

    #endregion
}
