// Stand-in for the game engine (UnityEngine.Events): UnityEvent with runtime listeners, UnityAction delegates.
using System;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        /// <summary>
        /// Holds only runtime listeners; Unity also invokes persistent, Inspector-assigned ones.
        /// </summary>
        [NonSerialized] UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized] UnityAction<T0> calls;
        public void AddListener(UnityAction<T0> call) => calls += call;
        public void RemoveAllListeners() => calls = null;
        public void Invoke(T0 arg0) => calls?.Invoke(arg0);
    }
}
