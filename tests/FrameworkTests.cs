/*
 * Covers three framework pieces. UIStateManager changes state only for actions its table holds.
 * CommandManager dispatches to a command by key and chooses the Excute overload from the arguments
 * given. UIManager shows a panel under the UI camera and removes it on hide. The state and UI
 * tests reset the player loop first. The command test works on the shared Singleton and removes
 * its own keys at the end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using S = UIStateManager.UI_STATE;
using A = UIStateManager.UI_ACTION;

public class FrameworkTests
{
    [Fact]
    public void StateManagerMovesOnRegisteredActionsOnly()
    {
        PlayerLoop.Reset();
        UIStateManager manager = UnitySingleton<UIStateManager>.instance;
        // One frame lets the singleton's player-loop initialisation run before its FSM is used.
        PlayerLoop.Frame(1f / 30f);
        // Bare states in place of the screens, so only the manager's action table is exercised.
        foreach (S state in Enum.GetValues(typeof(S)))
            manager.FSM.AddState(state, manager.gameObject.AddComponent<UIStateBase>());

        var moves = new Dictionary<A, S> {
            { A.ACTION_BACK, S.STATE_LOBBY }, { A.ACTION_NEXT, S.STATE_MAPNAME }, { A.ACTION_NEXT_INFINITY, S.STATE_INFINITY },
            { A.ACTION_NEXT_GUERRILLA, S.STATE_GUERRILLA }, { A.ACTION_NEXT_BOSS, S.STATE_BOSS },
            { A.ACTION_NEXT_TITLE, S.STATE_TITLE }, { A.ACTION_NEXT_INTRO, S.STATE_INTRO } };
        // Every move starts from STATE_STAGESELECT, so each pair checks one action's target from
        // the same source state.
        foreach (var move in moves)
        {
            manager.FSM.Enable(S.STATE_STAGESELECT);
            manager.ActionEvent(move.Key);
            Assert.Equal(move.Value, manager.GETCurrentState());
        }
        manager.FSM.Enable(S.STATE_STAGESELECT);
        // ACTION_FIRSTEVENT has no entry from stage select, so the state must stay where it is.
        manager.ActionEvent(A.ACTION_FIRSTEVENT);
        Assert.Equal(S.STATE_STAGESELECT, manager.GETCurrentState());
    }

    /// <summary>
    /// Records which Excute overload CommandManager chose for each call.
    /// </summary>
    class Probe : Command
    {
        public List<string> log = new List<string>();
        public override bool Excute() { log.Add("none"); return true; }
        public override bool Excute(object arg) { log.Add("one " + arg); return true; }
        public override bool Excute(params object[] args) { log.Add("many " + args.Length); return true; }
        public override object Excute<T>() { return "typed"; }
    }

    [Fact]
    public void CommandManagerRunsCommandsByKey()
    {
        CommandManager commands = Singleton<CommandManager>.instance;
        Probe probe = new Probe();
        commands.Add("probe", probe);
        Assert.True(commands.Excute("probe"));
        Assert.True(commands.Excute("probe", 7));
        Assert.True(commands.Excute("probe", 1, "two", 3f));
        // A command that takes only Excute(object) gets an action handed to it; the base form runs none.
        bool ran = false;
        Action act = () => ran = true;
        Assert.True(commands.Excute("probe", act));
        // One log entry per call, in call order. "many 3" counts the three extra arguments, and
        // the action is printed through Excute(object).
        Assert.Equal(new[] { "none", "one 7", "many 3", "one " + act }, probe.log);
        Assert.Equal("typed", commands.Excute<string>("probe"));
        // An argument array still reaches the parameterless generic override.
        Assert.Equal("typed", commands.Excute<string>("probe", new object[] { "x" }));

        string reply = null;
        commands.Add("plain", new Command());
        Assert.True(commands.Excute("plain", act));
        // Given a json_recv_base and a callback, the base Command passes ret_code and data to the
        // callback, which here joins them into "RET_OKd".
        Assert.True(commands.Excute("plain", new NetworkPacketProtocol.json_recv_base { ret_code = "RET_OK", data = "d" }, (code, data) => reply = code + data));
        Assert.False(ran);
        Assert.Equal("RET_OKd", reply);

        commands.Remove("probe");
        // Removed or unknown keys answer false, or null for the generic form, rather than
        // throwing.
        Assert.False(commands.Excute("probe"));
        Assert.False(commands.Excute("unknown", () => ran = false));
        Assert.Null(commands.Excute<string>("unknown"));
        // Keeps the shared singleton free of this test's keys.
        commands.Remove("plain");
    }

    [Fact]
    public void UIManagerShowsAndHidesAPanel()
    {
        PlayerLoop.Reset();
        UIManager ui = UnitySingleton<UIManager>.instance;
        UIPanelBase panel = ui.ShowPanel(UI_PANEL.BLACK_BACKGROUND_PANEL);

        Assert.IsType<UIBlackBackGroundPanel>(panel);
        // The panel sits directly under the UI camera, which itself hangs under the object named
        // UIRoot.
        Assert.Same(ui.UICamera.transform, panel.transform.parent);
        Assert.Equal("UIRoot", panel.transform.parent.parent.name);
        Assert.True(ui.GetActivePanel(UI_PANEL.BLACK_BACKGROUND_PANEL) != null);

        ui.HidePanel(UI_PANEL.BLACK_BACKGROUND_PANEL);
        // Unity's Destroy takes effect at the end of the frame, so the panel compares equal to
        // null only after one frame has run.
        PlayerLoop.Frame(1f / 30f);
        Assert.True(panel == null);
        Assert.True(ui.GetActivePanel(UI_PANEL.BLACK_BACKGROUND_PANEL) == null);
    }
}
