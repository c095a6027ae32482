using System.Collections.Generic;

namespace FSM
{
    /// <summary>
    /// State machine over state components: RegistEvent(from, action, to) says where an action
    /// leads from a state; ChangeState leaves the current state and, from its leave callback,
    /// enters the next. An action not registered for the current state changes nothing.
    /// </summary>
    public class FSM<TAction, TState, TOwner>
    {
        private TOwner owner;
        private bool isEntered = false;
        private Dictionary<TState, BaseState<TOwner>> states = new Dictionary<TState, BaseState<TOwner>>();
        private Dictionary<TState, Dictionary<TAction, TState>> events = new Dictionary<TState, Dictionary<TAction, TState>>();

        public TState Current_State { get; private set; }

        public FSM(TOwner stateOwner)
        {
            owner = stateOwner;
        }

        public void AddState(TState state, BaseState<TOwner> stateObject)
        {
            states[state] = stateObject;
            stateObject.OnInitialize(owner);
        }

        public void RegistEvent(TState from, TAction action, TState to)
        {
            if (!events.ContainsKey(from))
                events.Add(from, new Dictionary<TAction, TState>());
            events[from][action] = to;
        }

        public void Enable(TState state)
        {
            Current_State = state;
            isEntered = true;
            states[state].OnEnter(null);
        }

        public bool ChangeState(TAction action)
        {
            TState next;
            if (!events.ContainsKey(Current_State) || !events[Current_State].TryGetValue(action, out next))
                return false;

            if (isEntered && states.ContainsKey(Current_State))
                states[Current_State].OnLeave(() => Enable(next));
            else
                Enable(next);
            return true;
        }
    }
}
