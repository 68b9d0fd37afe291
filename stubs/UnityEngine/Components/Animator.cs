// Stand-in for Unity's UnityEngine.Animator & co (engine not rebuilt): parameters, triggers, layer weights, IK goals and the
// state named by Play/CrossFade are kept; no animation is played, but a trigger starts the controller's clip of that name,
// whose AnimationEvents are sent (SendMessage) to the object at their time (StepAll, run by the frame loop after Update),
// and whose state behaviours hear OnStateEnter and, after the clip's length, OnStateExit.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

    public class RuntimeAnimatorController : Object { public AnimationClip[] animationClips = new AnimationClip[0]; }
    // A clip also stands for the state that plays it: its behaviours hear OnStateEnter when it starts and OnStateExit after length.
    public class AnimationClip : Object { public AnimationEvent[] events = new AnimationEvent[0]; public float length; public StateMachineBehaviour[] behaviours = new StateMachineBehaviour[0]; }
    public class AnimationEvent { public string functionName; public float time; }

    public struct AnimatorStateInfo
    {
        internal string m_Name;
        public float normalizedTime, length, speed;
        public bool loop;
        public int fullPathHash { get { return Animator.StringToHash(m_Name ?? ""); } }
        public int shortNameHash { get { return Animator.StringToHash(ShortName); } }
        string ShortName { get { string n = m_Name ?? ""; return n.Substring(n.LastIndexOf('.') + 1); } }
        public bool IsName(string name) { return m_Name != null && (name == m_Name || name == ShortName); }
        /// <summary>
        /// Always false here, unlike Unity, which compares the tag set on the state.
        /// </summary>
        public bool IsTag(string tag) { return false; }
    }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        Dictionary<string, int> m_Ints = new Dictionary<string, int>();
        Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        Dictionary<int, string> m_Names = new Dictionary<int, string>();
        Dictionary<int, float> m_LayerWeights = new Dictionary<int, float>();
        Dictionary<int, string> m_States = new Dictionary<int, string>();
        Dictionary<AvatarIKGoal, Vector3> m_IKPos = new Dictionary<AvatarIKGoal, Vector3>();
        Dictionary<AvatarIKGoal, Quaternion> m_IKRot = new Dictionary<AvatarIKGoal, Quaternion>();
        Dictionary<AvatarIKGoal, float> m_IKPosW = new Dictionary<AvatarIKGoal, float>();
        Dictionary<AvatarIKGoal, float> m_IKRotW = new Dictionary<AvatarIKGoal, float>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public Vector3 lookAtPosition { get; private set; }
        public float lookAtWeight { get; private set; }

        // Animator hashes are stable across runs (unlike string.GetHashCode), FNV-1a.
        public static int StringToHash(string name)
        {
            unchecked { uint h = 2166136261; foreach (char c in name ?? "") { h ^= c; h *= 16777619; } return (int)h; }
        }
        string Key(int id) { string n; return m_Names.TryGetValue(id, out n) ? n : "#" + id; }
        string Named(string name) { m_Names[StringToHash(name)] = name; return name; }

        /// <summary>
        /// Parameters are created on first set, and unknown names read as 0 or false; Unity sets
        /// only the parameters the controller defines and logs a warning for any other name.
        /// </summary>
        public void SetFloat(string name, float value) { m_Floats[Named(name)] = value; }
        public void SetFloat(string name, float value, float dampTime, float deltaTime)
        {
            // Damped toward the target as Unity does: the remaining gap shrinks by deltaTime/dampTime each call.
            float cur = GetFloat(name);
            SetFloat(name, dampTime <= 0f ? value : cur + (value - cur) * Mathf.Clamp01(deltaTime / dampTime));
        }
        public void SetFloat(int id, float value) { m_Floats[Key(id)] = value; }
        public float GetFloat(string name) { float v; return m_Floats.TryGetValue(name, out v) ? v : 0f; }
        public float GetFloat(int id) { return GetFloat(Key(id)); }
        public void SetInteger(string name, int value) { m_Ints[Named(name)] = value; }
        public void SetInteger(int id, int value) { m_Ints[Key(id)] = value; }
        public int GetInteger(string name) { int v; return m_Ints.TryGetValue(name, out v) ? v : 0; }
        public int GetInteger(int id) { return GetInteger(Key(id)); }
        public void SetBool(string name, bool value) { m_Bools[Named(name)] = value; }
        public void SetBool(int id, bool value) { m_Bools[Key(id)] = value; }
        public bool GetBool(string name) { bool v; return m_Bools.TryGetValue(name, out v) && v; }
        public bool GetBool(int id) { return GetBool(Key(id)); }
        // A trigger stays set until ResetTrigger (there is no state machine here to consume it); GetBool reads it, as in Unity.
        public void SetTrigger(string name) { SetBool(name, true); StartClip(name); }
        public void SetTrigger(int id) { SetBool(id, true); StartClip(Key(id)); }

        List<KeyValuePair<float, System.Action>> m_Events = new List<KeyValuePair<float, System.Action>>();
        static readonly List<Animator> s_Playing = new List<Animator>();
        void StartClip(string name)
        {
            if (runtimeAnimatorController == null) return;
            var info = new AnimatorStateInfo { m_Name = name, speed = speed };
            foreach (AnimationClip c in runtimeAnimatorController.animationClips)
            {
                if (c.name != name) continue;
                foreach (AnimationEvent e in c.events) { string f = e.functionName; m_Events.Add(new KeyValuePair<float, System.Action>(Time.time + e.time, () => gameObject.SendMessage(f))); }
                foreach (StateMachineBehaviour b in c.behaviours)
                {
                    b.OnStateEnter(this, info, 0);
                    m_Events.Add(new KeyValuePair<float, System.Action>(Time.time + c.length, () => b.OnStateExit(this, info, 0)));
                }
            }
            if (m_Events.Count > 0 && !s_Playing.Contains(this)) s_Playing.Add(this);
        }
        // Sends the events that are due; an animator that is destroyed or inactive drops its clip.
        public static void StepAll()
        {
            foreach (Animator a in s_Playing.ToArray())
            {
                if (a == null || !a.isActiveAndEnabled) { if (a != null) a.m_Events.Clear(); s_Playing.Remove(a); continue; }
                foreach (var e in a.m_Events.FindAll(e => e.Key <= Time.time)) { a.m_Events.Remove(e); e.Value(); }
                if (a.m_Events.Count == 0) s_Playing.Remove(a);
            }
        }
        public void ResetTrigger(string name) { SetBool(name, false); }
        public void ResetTrigger(int id) { SetBool(id, false); }

        public void SetLayerWeight(int layerIndex, float weight) { m_LayerWeights[layerIndex] = weight; }
        public float GetLayerWeight(int layerIndex) { float w; return m_LayerWeights.TryGetValue(layerIndex, out w) ? w : (layerIndex == 0 ? 1f : 0f); }

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { m_States[layer < 0 ? 0 : layer] = stateName; }
        public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = 0f) { Play(stateName, layer); }
        public void CrossFadeInFixedTime(string stateName, float transitionDuration, int layer = -1, float fixedTime = 0f) { Play(stateName, layer); }
        /// <summary>
        /// Always false here, so CrossFade acts as an instant Play; Unity reports true while a
        /// transition blends.
        /// </summary>
        public bool IsInTransition(int layerIndex) { return false; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            string s; m_States.TryGetValue(layerIndex, out s);
            // normalizedTime, length and loop stay 0 or false here, because nothing plays; in
            // Unity normalizedTime advances as the state plays.
            return new AnimatorStateInfo { m_Name = s, speed = speed };
        }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }

        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { m_IKPos[goal] = goalPosition; }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { m_IKRot[goal] = goalRotation; }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { m_IKPosW[goal] = value; }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { m_IKRotW[goal] = value; }
        public Vector3 GetIKPosition(AvatarIKGoal goal) { Vector3 v; return m_IKPos.TryGetValue(goal, out v) ? v : Vector3.zero; }
        public Quaternion GetIKRotation(AvatarIKGoal goal) { Quaternion q; return m_IKRot.TryGetValue(goal, out q) ? q : Quaternion.identity; }
        public float GetIKPositionWeight(AvatarIKGoal goal) { float w; return m_IKPosW.TryGetValue(goal, out w) ? w : 0f; }
        public float GetIKRotationWeight(AvatarIKGoal goal) { float w; return m_IKRotW.TryGetValue(goal, out w) ? w : 0f; }
        public void SetLookAtPosition(Vector3 lookAtPosition) { this.lookAtPosition = lookAtPosition; }
        public void SetLookAtWeight(float weight) { lookAtWeight = weight; }
    }
}
