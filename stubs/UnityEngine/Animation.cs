// Stand-in for Unity's legacy Animation, AnimationState and AnimationClip: clip time played by the frame loop (no curves).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class AnimationState
    {
        internal AnimationState(AnimationClip clip) { this.clip = clip; }

        public AnimationClip clip { get; }
        public string name => clip.name;
        public float length => clip.length;
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public bool enabled { get; set; }
        public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
    }

    public class Animation : Behaviour
    {
        [SerializeField] AnimationClip m_Animation;
        readonly Dictionary<string, AnimationState> m_oStates = new Dictionary<string, AnimationState>();

        public AnimationClip clip { get { return m_Animation; } set { m_Animation = value; } }
        public bool isPlaying => m_oStates.Values.Any(s => s.enabled);

        public AnimationState this[string name]
        {
            get
            {
                if (m_oStates.TryGetValue(name, out var l_oState)) return l_oState;
                // Only the clip in `clip` gets a state here, and any other name gives null, while
                // Unity also finds states for clips added with AddClip.
                if (m_Animation is null || m_Animation.name != name) return null;
                return m_oStates[name] = new AnimationState(m_Animation);
            }
        }

        public bool Play()
        {
            if (m_Animation is null) return false;
            var l_oState = this[m_Animation.name];
            if (!l_oState.enabled) l_oState.time = l_oState.speed < 0f ? l_oState.length : 0f;
            l_oState.enabled = true;
            return true;
        }

        public void Stop()
        {
            foreach (var l_oState in m_oStates.Values) { l_oState.enabled = false; l_oState.time = 0f; }
        }

        internal void Advance(float deltaTime)
        {
            foreach (var l_oState in m_oStates.Values.Where(s => s.enabled))
            {
                l_oState.time += deltaTime * l_oState.speed;
                if (l_oState.speed > 0f && l_oState.time >= l_oState.length) { l_oState.time = l_oState.length; l_oState.enabled = false; }
                else if (l_oState.speed < 0f && l_oState.time <= 0f) { l_oState.time = 0f; l_oState.enabled = false; }
            }
        }
    }
}
