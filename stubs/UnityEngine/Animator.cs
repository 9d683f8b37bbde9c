// Stand-in for the game engine (UnityEngine): Animator as a readable parameter store, HumanBodyBones, AnimationCurve.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum HumanBodyBones
    {
        Hips, LeftUpperLeg, RightUpperLeg, LeftLowerLeg, RightLowerLeg, LeftFoot, RightFoot, Spine, Chest, Neck, Head,
        LeftShoulder, RightShoulder, LeftUpperArm, RightUpperArm, LeftLowerArm, RightLowerArm, LeftHand, RightHand,
        LeftToes, RightToes, LeftEye, RightEye, Jaw
    }

    public class Animator : Behaviour
    {
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        readonly Dictionary<int, object> values = new Dictionary<int, object>();
        readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();
        public float speed { get; set; } = 1f;
        public string currentState { get; private set; } = "";

        // A stable FNV-1a hash of the name; the name is kept for read-back.
        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char ch in name ?? "") h = (h ^ ch) * 16777619;
            lock (names) names[(int)h] = name;
            return (int)h;
        }

        public IEnumerable<KeyValuePair<string, object>> Parameters =>
            values.Select(p => new KeyValuePair<string, object>(names.TryGetValue(p.Key, out string n) ? n : p.Key.ToString(), p.Value)).ToList();

        T Get<T>(int id) => values.TryGetValue(id, out object v) && v is T t ? t : default;
        public void SetBool(string name, bool value) => values[StringToHash(name)] = value;
        public void SetBool(int id, bool value) => values[id] = value;
        public bool GetBool(string name) => Get<bool>(StringToHash(name));
        public void SetFloat(string name, float value) => values[StringToHash(name)] = value;
        // Eases toward the target: value += (target - value) * deltaTime / (dampTime + deltaTime).
        public void SetFloat(int id, float value, float dampTime, float deltaTime)
        {
            float v = Get<float>(id);
            values[id] = dampTime + deltaTime > 0 ? v + (value - v) * deltaTime / (dampTime + deltaTime) : value;
        }
        public float GetFloat(string name) => Get<float>(StringToHash(name));
        public float GetFloat(int id) => Get<float>(id);
        public void SetLayerWeight(int layer, float weight) => layerWeights[layer] = weight;
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => currentState = stateName;

        public Transform GetBoneTransform(HumanBodyBones bone) => FindDeep(transform, bone.ToString());
        static Transform FindDeep(Transform t, string name)
        {
            for (int i = 0; i < t.childCount; i++)
            {
                Transform c = t.GetChild(i);
                if (c.name == name) return c;
                if ((c = FindDeep(c, name)) != null) return c;
            }
            return null;
        }
    }

    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) : this(time, value, 0, 0) { }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public WrapMode preWrapMode = WrapMode.ClampForever, postWrapMode = WrapMode.ClampForever;
        public AnimationCurve() : this(new Keyframe[0]) { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }

        // Cubic Hermite between the neighbouring keys using their out/in tangents; clamped outside the keys.
        public float Evaluate(float time)
        {
            if (keys == null || keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            int n = keys.Length - 1;
            if (time >= keys[n].time) return keys[n].value;
            int i = 0;
            while (keys[i + 1].time < time) i++;
            Keyframe a = keys[i], b = keys[i + 1];
            float dt = b.time - a.time, s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
            return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
        }
    }
}
