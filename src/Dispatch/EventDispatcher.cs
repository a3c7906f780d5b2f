using System;
using System.Collections.Generic;

namespace Dispatch
{
    public class EventDispatcher
    {
        // each listener with a call that hands it only the events of its type
        private readonly Dictionary<string, List<(Delegate listener, Action<AppEvent> call)>> listeners =
            new Dictionary<string, List<(Delegate, Action<AppEvent>)>>();

        public void AddEventListener<T>(string name, Action<T> listener) where T : AppEvent
        {
            if (!listeners.TryGetValue(name, out var list))
            {
                listeners[name] = list = new List<(Delegate, Action<AppEvent>)>();
            }
            list.Add((listener, e => { if (e is T t) listener(t); }));
        }

        public void RemoveEventListener<T>(string name, Action<T> listener) where T : AppEvent
        {
            if (listeners.TryGetValue(name, out var list))
            {
                int index = list.FindIndex(l => l.listener.Equals(listener));
                if (index >= 0) list.RemoveAt(index);
            }
        }

        public void DispatchEvent(string name)
        {
            DispatchEvent(new AppEvent(name));
        }

        public void DispatchEventWith<T>(string name, T data)
        {
            DispatchEvent(new AppEvent<T>(name, data));
        }

        public void DispatchEvent<T>(T evt) where T : AppEvent
        {
            if (listeners.TryGetValue(evt.name, out var list))
            {
                foreach (var l in list.ToArray()) l.call(evt);
            }
        }
    }
}
