// Stand-in for UnionAssets.FLE.EventDispatcher (Stan's Assets event library): named events with listeners.
using System.Collections.Generic;
using UnityEngine;

namespace UnionAssets.FLE
{
    public class EventDispatcher : MonoBehaviour
    {
        Dictionary<string, List<EventHandlerFunction>> listeners = new Dictionary<string, List<EventHandlerFunction>>();

        public void addEventListener(string eventName, EventHandlerFunction handler)
        {
            if (!listeners.ContainsKey(eventName))
                listeners[eventName] = new List<EventHandlerFunction>();
            listeners[eventName].Add(handler);
        }

        public void dispatch(string eventName)
        {
            List<EventHandlerFunction> list;
            if (listeners.TryGetValue(eventName, out list))
                foreach (EventHandlerFunction handler in list.ToArray())
                    handler();
        }
    }
}
