// Stand-in for Unity's MonoBehaviour: the script base, with its messages found by name and Invoke.
namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_bStarted;

        public void Invoke(string methodName, float time) => Player.AddInvoke(this, methodName, time);
        public void CancelInvoke(string methodName) => Player.CancelInvokes(this, methodName);
        public void CancelInvoke() => Player.CancelInvokes(this, null);
    }
}
