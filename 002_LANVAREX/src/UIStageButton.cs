/*
 * Drives one stage button. SetStage, called for each button by UIStageBar.SetChapter, stores
 * chapter and stage, asks DataManager for the stage index, and then either unlocks the sprite or
 * shows the lock overlay. Start picks the selection sprite for Korean or English and wires clicks
 * to StageClickEvent. A click on the lock object shows a mini popup that hides after one second. A
 * click on the already selected button runs the game-start command; any other click stores chapter
 * and stage in DataManager and runs the callback given to SetStage.
 */
using UnityEngine;

public class UIStageButton : MonoBehaviour 
{
    public UISprite m_ButtonSprite;
    public GameObject m_LockSprite;
	public UISprite selectSprite;
    
	public GameObject[] m_Star;
    public UILabel m_StageLabel;
	
    private UIToggle m_Toggle;

    private int m_Chapter;
    private int m_Stage;

    private UIEventListener.VoidDelegate m_Event;
	
	void Start()
	{
		switch (UnitySingleton<CountryController>.instance.Language)
		{
			case CountryController.LanguageType.KOREAN :
				selectSprite.spriteName = "select-stroke";
				break;
			case CountryController.LanguageType.ENGLISH :
				selectSprite.spriteName = "select-stroke_en";
				break;
		}

        UIEventListener.SetOnClickEvent( this.gameObject, StageClickEvent );
        m_Toggle = this.GetComponent<UIToggle>();
	}

    public bool isLock
    {
        get
        {
            return m_LockSprite.activeSelf;
        }
    }

    public bool Select
    {
        get
        {
            // Counts as selected only when the toggle's active sprite is fully opaque.
            return m_Toggle.activeSprite.alpha == 1.0f;
        }
    }

    public void SetStage( int chapter, int stage, UIEventListener.VoidDelegate _event )
    {
        m_Chapter = chapter;
        m_Stage = stage;

        DataManager manager = UnitySingleton<DataManager>.instance;

        int stageIndex = manager.GetChangedStageIndex( m_Chapter, m_Stage );

        bool[] isStar = manager.GetStageStarClearState( stageIndex );

        //0일 경우 Mission탭
        if( chapter != 0 )
        {
            // isStar[0] is the clear flag and stars start at index 1, so the array needs at least
            // m_Star.Length + 1 entries.
            for( int i = 0, max = m_Star.Length; i < max; ++i )
                m_Star[ i ].SetActive( isStar[ i + 1 ] );

            if( isStar[ 0 ] )
            {
                // Dropping "_non" switches to the unlocked sprite name, e.g. "btn_non" becomes
                // "btn"; a name without it stays the same.
                m_ButtonSprite.spriteName = m_ButtonSprite.spriteName.Replace( "_non", string.Empty );
            }
            else
            {
                m_LockSprite.SetActive( true );
                // The lock object shares this handler; StageClickEvent treats an object named
                // "Lock" as the lock.
                UIEventListener.SetOnClickEvent( m_LockSprite.gameObject, StageClickEvent );
            }
        }
        else
        {
            if( m_Star != null && m_Star.Length > 0 )
                m_Star[ 0 ].transform.parent.gameObject.SetActive( false );

            // Chapter 0 hides the stars and unlocks a stage when the saved final cleared index is
            // at least its index, e.g. a saved 3 opens indexes up to 3.
            int campare = CustomPlayerPrefs.GetIntData( LANVAREX.DataKey.FinalClearStage );

            if( campare >= stageIndex )
            {
                m_ButtonSprite.spriteName = m_ButtonSprite.spriteName.Replace( "_non", string.Empty );
            }
            else
            {
                m_LockSprite.SetActive( true );
                UIEventListener.SetOnClickEvent( m_LockSprite.gameObject, StageClickEvent );
            }
        }

        // Chapter 2, stage 3 gives "2 - 3" for both the name and the label.
        this.gameObject.name = m_StageLabel.text = string.Format( "{0} - {1}", chapter, stage );
        m_Event = _event;
    }

    #region Start():아웃게임 LockStage Click관련
    UIPanelBase lockStageClickPanel;
    void StageClickEvent( GameObject go )
    {
        if( go.name == "Lock" )
        {
            // While the earlier popup is still active, further taps do nothing.
            if( lockStageClickPanel != null && lockStageClickPanel.gameObject != null && lockStageClickPanel.gameObject.activeSelf == true ) return;

            lockStageClickPanel = UnitySingleton<UIManager>.instance.ShowPanel( UI_PANEL.MINIPOPUP_PANEL, false );
            if( lockStageClickPanel ) lockStageClickPanel.SendMessage( "SetText", 13100097, SendMessageOptions.DontRequireReceiver );

            // Cancelling first restarts the one-second hide from the latest tap.
            if( IsInvoking( "LockStagePopupDelayHide" ) ) CancelInvoke( "LockStagePopupDelayHide" );

            Invoke( "LockStagePopupDelayHide", 1f );
            return;
        }


        //선택된 것이 지금 선택되어 있는 것이면
        if( Select == true )
        {
            // A second click on the selected button starts the game.
            Singleton<CommandManager>.instance.Excute( UIStageSelectPanel.GameStartString );
        }
        else
        {
            DataManager DM = UnitySingleton<DataManager>.instance;
            DM.Chapter = m_Chapter;
            DM.Stage = m_Stage;

            if( m_Event != null )
                m_Event( go );
        }       
    }

    void LockStagePopupDelayHide()
    {
        CancelInvoke( "LockStagePopupDelayHide" );

        if( lockStageClickPanel != null && lockStageClickPanel.gameObject != null && lockStageClickPanel.gameObject.activeSelf == true )
            lockStageClickPanel.gameObject.SetActive( false );
    }
    #endregion
}
