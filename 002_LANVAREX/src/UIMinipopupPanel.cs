/*
 * Short message popup whose background, set up in Awake_Init, closes the popup when clicked.
 */
using UnityEngine;


public class UIMinipopupPanel : UIPanelBase
{
    public UILabel       m_Label;


    public override void Awake_Init()
    {
        base.Awake_Init();

        // SetBG is given 0.6 and -1, and its result becomes the click target that calls Exit.
        UIEventListener.SetOnClickEvent(SetBG(0.6f, -1), Exit);
    }

    /// <summary>
    /// Looks up the label text by id in DataManager; the string overload sets it directly.
    /// </summary>
    void SetText(int id)
    {
        m_Label.text = UnitySingleton<DataManager>.instance.GetText(id);
    }
    void SetText(string text)
    {
        m_Label.text = text;
    }
    void SetSize(int size)
    {
        m_Label.fontSize = size;
    }
    void Exit(GameObject go)
    {
        AnimationEndSuccess();
    }

}
