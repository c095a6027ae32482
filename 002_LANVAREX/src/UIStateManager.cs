/*
 * Drives the screen flow as a finite-state machine keyed by UI_STATE and fed UI_ACTION inputs.
 * Init sets the frame rate and screen sleep policy, then Init_FSM attaches one state component per
 * screen to this GameObject and registers rows that pair a current state and an action with a
 * target state. Because each row is keyed by both, one action can lead to different screens
 * depending on where the flow is. Callers start with EnableIntro, move on through ActionEvent and
 * read the position with GETCurrentState, all of which use the FSM that Init_FSM creates.
 */
using UnityEngine;

public class UIStateManager : UnitySingleton<UIStateManager>
{
    /// <summary>
    /// STATE_INTRO is pinned to 0 and each later name counts up by one, so inserting a name shifts
    /// the numeric value of every name after it.
    /// </summary>
    public enum UI_STATE : int
    {
        STATE_INTRO = 0,

        STATE_TITLE,
        STATE_CARTOON,
        STATE_LOBBY,
        STATE_INFINITY,
        STATE_GUERRILLA,
        STATE_BOSS,
        STATE_EXPERIENCE,

        STATE_MAINGAME,
        STATE_RESULT,
        STATE_MAPNAME,
		STATE_LOADING,
        STATE_STAGESELECT,
    }

    /// <summary>
    /// An action has no fixed destination: ACTION_NEXT leads from STATE_LOBBY to STATE_STAGESELECT
    /// but from STATE_MAPNAME to STATE_MAINGAME.
    /// </summary>
    public enum UI_ACTION : int
    {
        ACTION_BACK = 0,
        ACTION_NEXT,
        ACTION_INFINITY,
        ACTION_GUERRILLA,
        ACTION_BOSS,
        ACTION_FIRSTEVENT,

        ACTION_NEXT_LOBBY,
        ACTIOM_NEXT_STAGE_SELECT,
        ACTION_NEXT_INFINITY,
        ACTION_NEXT_GUERRILLA,
        ACTION_NEXT_BOSS,
        ACTION_NEXT_EXPERIENCE,
        ACTION_NEXT_INTRO,
        ACTION_NEXT_TITLE,
        ACTION_NEXT_CARTOON,
    }

	#region FSM Setting

	/// <summary>
	/// Built by Init_FSM; EnableIntro, GETCurrentState and ActionEvent all dereference it, so they
	/// need Init to have run first.
	/// </summary>
	public FSM.FSM<UI_ACTION, UI_STATE, UIStateManager> FSM;

    /// <summary>
    /// Base setup runs first, then rendering is capped at 60 frames per second and the screen is
    /// kept from dimming before the machine is built.
    /// </summary>
    protected override void Init()
    {
        base.Init();

        isUseDontDestroyOption = false;

        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        Init_FSM();
		
	}

    void Update()
    {
    }
	
	private void Init_FSM()
	{
        FSM = new FSM.FSM<UI_ACTION, UI_STATE, UIStateManager>(this);

        // Each AddState call attaches a new component to this GameObject, so the state objects
        // share the manager's lifetime; running Init_FSM again would attach a second copy of every
        // state.
        FSM.AddState(UI_STATE.STATE_INTRO, gameObject.AddComponent<UIIntroState>());
        FSM.AddState(UI_STATE.STATE_TITLE, gameObject.AddComponent<UILoginState>());
        FSM.AddState(UI_STATE.STATE_CARTOON, gameObject.AddComponent<UICartoonState>());
        FSM.AddState(UI_STATE.STATE_LOBBY, gameObject.AddComponent<UILobbyState>());
        FSM.AddState(UI_STATE.STATE_INFINITY, gameObject.AddComponent<UIInfinityState>());
        FSM.AddState(UI_STATE.STATE_GUERRILLA, gameObject.AddComponent<UIGuerrillaState>());
        FSM.AddState(UI_STATE.STATE_BOSS, gameObject.AddComponent<UIBossState>());
        FSM.AddState(UI_STATE.STATE_EXPERIENCE, gameObject.AddComponent<UIExperienceState>());

        FSM.AddState(UI_STATE.STATE_MAINGAME, gameObject.AddComponent<UIMainGameState>());
        FSM.AddState(UI_STATE.STATE_RESULT, gameObject.AddComponent<UIResultState>());
        FSM.AddState(UI_STATE.STATE_MAPNAME, gameObject.AddComponent<UIMapNameState>());
		FSM.AddState(UI_STATE.STATE_LOADING, gameObject.AddComponent<UILoadingState>());
        FSM.AddState(UI_STATE.STATE_STAGESELECT, gameObject.AddComponent<UIStageSelectState>());

		/////////////

        FSM.RegistEvent(UI_STATE.STATE_INTRO, UI_ACTION.ACTION_NEXT_TITLE, UI_STATE.STATE_TITLE);
        // Together with the STATE_INTRO row above, these rows send ACTION_NEXT_TITLE to
        // STATE_TITLE from each listed state.
        FSM.RegistEvent(UI_STATE.STATE_LOBBY, UI_ACTION.ACTION_NEXT_TITLE, UI_STATE.STATE_TITLE);
        FSM.RegistEvent(UI_STATE.STATE_INFINITY, UI_ACTION.ACTION_NEXT_TITLE, UI_STATE.STATE_TITLE);
        FSM.RegistEvent(UI_STATE.STATE_GUERRILLA, UI_ACTION.ACTION_NEXT_TITLE, UI_STATE.STATE_TITLE);
        FSM.RegistEvent(UI_STATE.STATE_BOSS, UI_ACTION.ACTION_NEXT_TITLE, UI_STATE.STATE_TITLE);
        FSM.RegistEvent(UI_STATE.STATE_MAINGAME, UI_ACTION.ACTION_NEXT_TITLE, UI_STATE.STATE_TITLE);
        FSM.RegistEvent(UI_STATE.STATE_RESULT, UI_ACTION.ACTION_NEXT_TITLE, UI_STATE.STATE_TITLE);
        FSM.RegistEvent(UI_STATE.STATE_MAPNAME, UI_ACTION.ACTION_NEXT_TITLE, UI_STATE.STATE_TITLE);
        FSM.RegistEvent(UI_STATE.STATE_STAGESELECT, UI_ACTION.ACTION_NEXT_TITLE, UI_STATE.STATE_TITLE);

		/////////////

        FSM.RegistEvent(UI_STATE.STATE_LOBBY, UI_ACTION.ACTION_NEXT_INTRO, UI_STATE.STATE_INTRO);
        // Likewise, with the STATE_LOBBY row above, ACTION_NEXT_INTRO returns each listed state to
        // STATE_INTRO.
        FSM.RegistEvent(UI_STATE.STATE_INFINITY, UI_ACTION.ACTION_NEXT_INTRO, UI_STATE.STATE_INTRO);
        FSM.RegistEvent(UI_STATE.STATE_GUERRILLA, UI_ACTION.ACTION_NEXT_INTRO, UI_STATE.STATE_INTRO);
        FSM.RegistEvent(UI_STATE.STATE_BOSS, UI_ACTION.ACTION_NEXT_INTRO, UI_STATE.STATE_INTRO);
        FSM.RegistEvent(UI_STATE.STATE_MAINGAME, UI_ACTION.ACTION_NEXT_INTRO, UI_STATE.STATE_INTRO);
        FSM.RegistEvent(UI_STATE.STATE_RESULT, UI_ACTION.ACTION_NEXT_INTRO, UI_STATE.STATE_INTRO);
        FSM.RegistEvent(UI_STATE.STATE_MAPNAME, UI_ACTION.ACTION_NEXT_INTRO, UI_STATE.STATE_INTRO);
        FSM.RegistEvent(UI_STATE.STATE_STAGESELECT, UI_ACTION.ACTION_NEXT_INTRO, UI_STATE.STATE_INTRO);

		/////////////

        FSM.RegistEvent(UI_STATE.STATE_INTRO, UI_ACTION.ACTION_NEXT, UI_STATE.STATE_TITLE);
		
        ////////

		FSM.RegistEvent(UI_STATE.STATE_TITLE, UI_ACTION.ACTION_NEXT_LOBBY, UI_STATE.STATE_LOBBY);
        // STATE_INTRO reaches STATE_TITLE on plain ACTION_NEXT, and the title branches by action:
        // ACTION_NEXT_LOBBY to the lobby, this row to stage select, the next to the cartoon.
        FSM.RegistEvent(UI_STATE.STATE_TITLE, UI_ACTION.ACTIOM_NEXT_STAGE_SELECT, UI_STATE.STATE_STAGESELECT);
        FSM.RegistEvent(UI_STATE.STATE_TITLE, UI_ACTION.ACTION_NEXT_CARTOON, UI_STATE.STATE_CARTOON);

        FSM.RegistEvent(UI_STATE.STATE_CARTOON, UI_ACTION.ACTION_NEXT, UI_STATE.STATE_LOBBY);
        
        ////////

        FSM.RegistEvent(UI_STATE.STATE_LOBBY, UI_ACTION.ACTION_BACK, UI_STATE.STATE_INTRO);
        // ACTION_BACK, registered just above, returns the lobby to STATE_INTRO rather than
        // STATE_TITLE.
        FSM.RegistEvent(UI_STATE.STATE_LOBBY, UI_ACTION.ACTION_NEXT, UI_STATE.STATE_STAGESELECT);
        FSM.RegistEvent(UI_STATE.STATE_LOBBY, UI_ACTION.ACTION_NEXT_EXPERIENCE, UI_STATE.STATE_EXPERIENCE);

        ////////

        FSM.RegistEvent(UI_STATE.STATE_STAGESELECT, UI_ACTION.ACTION_BACK, UI_STATE.STATE_LOBBY);
        // A typical round traced through the table: title to lobby on ACTION_NEXT_LOBBY, then
        // ACTION_NEXT four times gives stage select, map name, main game and result, and a fifth
        // ACTION_NEXT from result lands on stage select again.
        FSM.RegistEvent(UI_STATE.STATE_STAGESELECT, UI_ACTION.ACTION_NEXT, UI_STATE.STATE_MAPNAME);
        FSM.RegistEvent(UI_STATE.STATE_STAGESELECT, UI_ACTION.ACTION_NEXT_INFINITY, UI_STATE.STATE_INFINITY);
        FSM.RegistEvent(UI_STATE.STATE_STAGESELECT, UI_ACTION.ACTION_NEXT_GUERRILLA, UI_STATE.STATE_GUERRILLA);
        FSM.RegistEvent(UI_STATE.STATE_STAGESELECT, UI_ACTION.ACTION_NEXT_BOSS, UI_STATE.STATE_BOSS);

        ////////

        FSM.RegistEvent(UI_STATE.STATE_MAPNAME, UI_ACTION.ACTION_NEXT, UI_STATE.STATE_MAINGAME);
        // The map name screen opens mode screens with ACTION_INFINITY, ACTION_GUERRILLA and
        // ACTION_BOSS, not the ACTION_NEXT_* actions stage select uses.
        FSM.RegistEvent(UI_STATE.STATE_MAPNAME, UI_ACTION.ACTION_INFINITY, UI_STATE.STATE_INFINITY);
        FSM.RegistEvent(UI_STATE.STATE_MAPNAME, UI_ACTION.ACTION_GUERRILLA, UI_STATE.STATE_GUERRILLA);
        FSM.RegistEvent(UI_STATE.STATE_MAPNAME, UI_ACTION.ACTION_BOSS, UI_STATE.STATE_BOSS);

        ////////

        FSM.RegistEvent(UI_STATE.STATE_EXPERIENCE, UI_ACTION.ACTION_NEXT, UI_STATE.STATE_MAINGAME);
        FSM.RegistEvent(UI_STATE.STATE_INFINITY, UI_ACTION.ACTION_NEXT, UI_STATE.STATE_MAINGAME);
        FSM.RegistEvent(UI_STATE.STATE_GUERRILLA, UI_ACTION.ACTION_NEXT, UI_STATE.STATE_MAINGAME);
        FSM.RegistEvent(UI_STATE.STATE_BOSS, UI_ACTION.ACTION_NEXT, UI_STATE.STATE_MAINGAME);

        ////////

        FSM.RegistEvent(UI_STATE.STATE_MAINGAME, UI_ACTION.ACTION_FIRSTEVENT, UI_STATE.STATE_LOBBY);
        // ACTION_FIRSTEVENT, in the row above, and ACTION_BACK both lead from the main game to the
        // lobby.
        FSM.RegistEvent(UI_STATE.STATE_MAINGAME, UI_ACTION.ACTION_BACK, UI_STATE.STATE_LOBBY);
        FSM.RegistEvent(UI_STATE.STATE_MAINGAME, UI_ACTION.ACTION_NEXT, UI_STATE.STATE_RESULT);

        ////////

        FSM.RegistEvent(UI_STATE.STATE_RESULT, UI_ACTION.ACTION_NEXT, UI_STATE.STATE_STAGESELECT);
        FSM.RegistEvent(UI_STATE.STATE_RESULT, UI_ACTION.ACTION_NEXT_LOBBY, UI_STATE.STATE_LOBBY);   
	}

	#endregion

	#region Externel Func
	public void EnableIntro()
	{
		FSM.Enable(UI_STATE.STATE_INTRO);
	}
	
	public UI_STATE GETCurrentState()
	{
		return FSM.Current_State;
	}
	
	public void ActionEvent(UI_ACTION NewAction)
	{
		// The target comes from the row matching the machine's current state and this action.
		FSM.ChangeState(NewAction);
	}
	#endregion
}
