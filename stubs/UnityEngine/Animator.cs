// Stand-in for Unity's Animator, AnimatorStateInfo and AnimatorTransitionInfo: a parameter store with a current state per layer, no controller or playback.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public int nameHash { get; internal set; }
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
    }

    public struct AnimatorTransitionInfo
    {
        public int nameHash { get; internal set; } // no transitions ever run: always 0
    }

    public class Animator : Behaviour
    {
        const float StateLength = 1f; // no clips exist: every state lasts one second

        class Layer
        {
            public int hash;
            public float elapsed, last;
            public Layer Copy() { return (Layer)MemberwiseClone(); }
        }

        List<Layer> layers = new List<Layer> { new Layer { last = Time.time } };
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<int, float> weights = new Dictionary<int, float>();
        float speedValue = 1f;

        public float speed { get { return speedValue; } set { AdvanceAll(); speedValue = value; } }
        public int layerCount { get { return layers.Count; } }

        // Fixed, stable FNV-1a hash over the UTF-8 bytes, the same every run.
        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? "")) { h ^= b; h *= 16777619; }
            return unchecked((int)h);
        }

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }

        // Stored per index (the base layer's weight is always 1); a layer need not exist yet.
        public void SetLayerWeight(int layerIndex, float weight) { weights[layerIndex] = weight; }

        static string LayerName(int layer) { return layer == 0 ? "Base Layer" : "Layer" + (layer + 1); }

        // The host's stand-in for the controller's transitions. stateName is "Run" or a full path
        // such as "Base Layer.Run" or "Layer2.Shoot"; layer -1 takes the layer from the path (else 0).
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            string path = stateName ?? "";
            int dot = path.LastIndexOf('.');
            if (layer < 0)
            {
                layer = 0;
                if (dot > 0)
                {
                    string ln = path.Substring(0, dot);
                    int n;
                    if (ln.StartsWith("Layer") && int.TryParse(ln.Substring(5), out n) && n >= 2) layer = n - 1;
                }
            }
            if (dot < 0) path = LayerName(layer) + "." + path;
            while (layers.Count <= layer) layers.Add(new Layer { last = Time.time });
            Layer l = layers[layer];
            int hash = StringToHash(path);
            Advance(l);
            if (l.hash == hash && float.IsNegativeInfinity(normalizedTime)) return; // already there: keeps running
            l.hash = hash;
            l.elapsed = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * StateLength;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (layerIndex < 0 || layerIndex >= layers.Count) return default(AnimatorStateInfo);
            Layer l = layers[layerIndex];
            Advance(l);
            return new AnimatorStateInfo { nameHash = l.hash, normalizedTime = l.elapsed / StateLength, length = StateLength };
        }

        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex) { return default(AnimatorTransitionInfo); }
        public bool IsInTransition(int layerIndex) { return false; }

        // Sets the base layer's current state time.
        public void ForceStateNormalizedTime(float normalizedTime)
        {
            Layer l = layers[0];
            Advance(l);
            l.elapsed = normalizedTime * StateLength;
        }

        // State time runs with scaled time times speed.
        void Advance(Layer l)
        {
            float now = Time.time;
            l.elapsed += (now - l.last) * speedValue;
            l.last = now;
        }
        void AdvanceAll() { foreach (Layer l in layers) Advance(l); }

        // A clone gets its own parameters and layers, its states starting afresh.
        internal override void OnCloned()
        {
            bools = new Dictionary<string, bool>(bools);
            floats = new Dictionary<string, float>(floats);
            weights = new Dictionary<int, float>(weights);
            var copy = new List<Layer>();
            foreach (Layer l in layers) { Layer c = l.Copy(); c.elapsed = 0; c.last = Time.time; copy.Add(c); }
            layers = copy;
        }
    }
}
