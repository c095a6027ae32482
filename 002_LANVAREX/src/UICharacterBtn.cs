/*
 * Character selection button that shows the character's icon in a bought or unbought look, an
 * optional new badge and a mark. Clicks on the icon are forwarded to the callback supplied by
 * Init.
 */
using UnityEngine;

public class UICharacterBtn : MonoBehaviour
{
    // 캐릭터 버튼을 위한 변수들

    public UISprite ButtonSprite;
    public GameObject newSprite;

    [HideInInspector]
    public UIToggle ToggleButton;
    public GameObject feelMark;

    UIEventListener.VoidDelegate mEvent;

    void Awake()
    {
        ToggleButton = ButtonSprite.GetComponent<UIToggle>();
    }

    public void Init(string charName, UIEventListener.VoidDelegate buttonEvnet, bool isBuy = false, bool isNew = false)
    {
        // For example, "knight" with isBuy false gives icon_knight_off.
        ButtonSprite.spriteName = string.Format("icon_{0}_{1}", charName, isBuy ? "on" : "off");
        newSprite.SetActive(isNew);
        mEvent = buttonEvnet;
        UIEventListener.Get(ButtonSprite.gameObject).onClick = ClickEvent;
    }

    public void SetFeelMark(bool isActive)
    {
        feelMark.SetActive(isActive);
    }

    public void ChangeSprite(string spriteName)
    {
        ButtonSprite.spriteName = spriteName;
    }

    void FirstSelect()
    {
        // Toggles the button as a click would, then runs the callback with this object rather than
        // the icon.
        ToggleButton.SendMessage("OnClick");
        ClickEvent(gameObject);
    }

    void ClickEvent(GameObject go)
    {
        if (mEvent != null)
        {
            mEvent(go);
        }
    }
}
