// Stand-in for Unity's Animator: no animation runs; it records the parameters and states the
// code sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Animator : Behaviour
    {
        /// <summary>The triggers set (in order), the bool parameters and the last state played.</summary>
        public readonly List<string> triggers = new List<string>();
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public string playing;

        public void SetTrigger(string name) => triggers.Add(name);
        public void SetBool(string name, bool value) => bools[name] = value;
        public void Play(string stateName) => playing = stateName;
    }
}
