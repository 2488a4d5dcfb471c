// Stand-in for UnityEngine.Events (Unity 5): UnityAction and UnityEvent with runtime listeners only.
// The scenes are built in code, so no event carries persistent (inspector-wired) listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public enum UnityEventCallState { Off = 0, EditorAndRuntime = 1, RuntimeOnly = 2 }

    [Serializable]
    public abstract class UnityEventBase
    {
        private readonly List<Delegate> listeners = new List<Delegate>();

        protected void AddCall(Delegate call) { listeners.Add(call); }
        protected void RemoveCall(Delegate call) { listeners.RemoveAll(l => l.Equals(call)); }
        // A copy, so that listeners added or removed during an Invoke take effect on the next one.
        protected Delegate[] Snapshot() { return listeners.ToArray(); }

        // Removes the runtime listeners (as in Unity, persistent ones are not touched).
        public void RemoveAllListeners() { listeners.Clear(); }

        // Switches the persistent listener at that index. Scenes built in code add none, so no
        // index holds one and there is nothing to switch.
        public void SetPersistentListenerState(int index, UnityEventCallState state) { }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public UnityEvent() { }
        public void AddListener(UnityAction call) { AddCall(call); }
        public void RemoveListener(UnityAction call) { RemoveCall(call); }
        public void Invoke()
        {
            foreach (Delegate d in Snapshot()) ((UnityAction)d)();
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddCall(call); }
        public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }
        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in Snapshot()) ((UnityAction<T0>)d)(arg0);
        }
    }
}
