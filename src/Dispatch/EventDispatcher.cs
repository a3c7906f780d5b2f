/*
 * Routes app events by name to listeners registered with the event type they expect. Each
 * registration is wrapped, so a listener runs only when the dispatched event can be cast to its
 * type. Removal finds the registration by comparing delegates. Dispatch works on a copy of the
 * list, so listeners may add or remove listeners while an event is being delivered.
 */
using System;
using System.Collections.Generic;

namespace Dispatch
{
    public class EventDispatcher
    {
        // a listener with a call that hands it only the events of its type
        private class Listener
        {
            public Delegate listener;
            public Action<AppEvent> call;
        }

        private readonly Dictionary<string, List<Listener>> listeners = new Dictionary<string, List<Listener>>();

        public void AddEventListener<T>(string name, Action<T> listener) where T : AppEvent
        {
            List<Listener> list;
            if (!listeners.TryGetValue(name, out list))
            {
                list = new List<Listener>();
                listeners[name] = list;
            }
            Listener entry = new Listener();
            entry.listener = listener;
            entry.call = e =>
            {
                // An event of another type under the same name is skipped for this listener; for
                // example, a plain AppEvent never reaches an Action<AppEvent<int>>.
                T evt = e as T;
                if (evt != null)
                {
                    listener(evt);
                }
            };
            list.Add(entry);
        }

        public void RemoveEventListener<T>(string name, Action<T> listener) where T : AppEvent
        {
            List<Listener> list;
            if (listeners.TryGetValue(name, out list))
            {
                // Delegates are equal when they share method and target, so passing the same
                // method group again finds the entry. Only the first match is removed.
                int index = list.FindIndex(l => l.listener.Equals(listener));
                if (index >= 0)
                {
                    list.RemoveAt(index);
                }
            }
        }

        public void DispatchEvent(string name)
        {
            // Sends a plain AppEvent, which only listeners registered for AppEvent itself receive.
            DispatchEvent(new AppEvent(name));
        }

        public void DispatchEventWith<T>(string name, T data)
        {
            DispatchEvent(new AppEvent<T>(name, data));
        }

        public void DispatchEvent<T>(T evt) where T : AppEvent
        {
            List<Listener> list;
            if (listeners.TryGetValue(evt.name, out list))
            {
                // The copy keeps enumeration valid if a listener changes the list.
                foreach (Listener l in list.ToArray())
                {
                    l.call(evt);
                }
            }
        }
    }
}
