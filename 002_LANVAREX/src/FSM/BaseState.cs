using System;
using UnityEngine;

namespace FSM
{
    /// <summary>
    /// A state component of FSM.FSM. OnEnter and OnLeave run the callback they get once their work
    /// is done; the FSM enters the next state from the leave callback.
    /// </summary>
    public class BaseState<T> : MonoBehaviour
    {
        protected T owner;

        public virtual void OnInitialize(T _parent)
        {
            owner = _parent;
        }

        public virtual void OnEnter(Action callback)
        {
            if (callback != null)
                callback();
        }

        public virtual void OnLeave(Action callback)
        {
            if (callback != null)
                callback();
        }
    }
}
