// Stand-in for Unity's UnityEngine.Events, written for this project: runtime listeners and the
// persistent calls that the editor would hold (a target, a method, and a fixed argument or the
// event's own value).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        class PersistentCall
        {
            public Object target;
            public string method;
            public bool dynamic;
            public object argument;
        }

        List<PersistentCall> persistentCalls = new List<PersistentCall>();

        public Object GetPersistentTarget(int index) { return persistentCalls[index].target; }

        /// <summary>The editor's wiring: the event's value is passed on to target.method.</summary>
        public void AddPersistentCall(Object target, string method)
        {
            persistentCalls.Add(new PersistentCall { target = target, method = method, dynamic = true });
        }

        /// <summary>The editor's wiring with a fixed argument.</summary>
        public void AddPersistentCall(Object target, string method, object argument)
        {
            persistentCalls.Add(new PersistentCall { target = target, method = method, argument = argument });
        }

        /// <summary>Persistent calls run first, then the runtime listeners.</summary>
        protected void InvokePersistent(object value, bool hasValue)
        {
            foreach (PersistentCall call in persistentCalls)
            {
                object[] args = call.dynamic ? (hasValue ? new[] { value } : new object[0]) : new[] { call.argument };
                MethodInfo m = call.target.GetType().GetMethods().First(x => x.Name == call.method && x.GetParameters().Length == args.Length);
                try { m.Invoke(call.target, args); }
                catch (TargetInvocationException e) { throw e.InnerException; }
            }
        }

        /// <summary>A copy for Instantiate: targets inside the copied tree point at the copies, and no runtime listener comes along.</summary>
        internal UnityEventBase Copy(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.persistentCalls = persistentCalls.Select(c => new PersistentCall
            {
                target = map.TryGetValue(c.target, out Object t) ? t : c.target, method = c.method, dynamic = c.dynamic, argument = c.argument
            }).ToList();
            copy.ClearListeners();
            return copy;
        }

        protected abstract void ClearListeners();
    }

    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            InvokePersistent(null, false);
            foreach (UnityAction a in listeners.ToList()) a();
        }

        protected override void ClearListeners() { listeners = new List<UnityAction>(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0, true);
            foreach (UnityAction<T0> a in listeners.ToList()) a(arg0);
        }

        protected override void ClearListeners() { listeners = new List<UnityAction<T0>>(); }
    }
}
