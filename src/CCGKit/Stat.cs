using System;
using System.Collections.Generic;
using UnityEngine;

namespace CCGKit
{
    /// <summary>
    /// A player or card stat in a game: its base value plus the modifiers on it, kept within its
    /// minimum and maximum.
    /// </summary>
    public class Stat : ICloneable
    {
        public int statId;

        public string name;

        public int originalValue;

        public int minValue;

        public int maxValue;

        public List<Modifier> modifiers = new List<Modifier>();

        /// <summary>
        /// Called with the old and new effective value whenever the base value or the modifiers
        /// change.
        /// </summary>
        public Action<int, int> onValueChanged;

        int _baseValue;

        /// <summary>
        /// Stored as given: the bounds apply to the effective value, so setting the base value
        /// before the bounds (as the copies do) loses nothing.
        /// </summary>
        public int baseValue
        {
            get
            {
                return _baseValue;
            }
            set
            {
                var oldValue = effectiveValue;
                _baseValue = value;
                onValueChanged?.Invoke(oldValue, effectiveValue);
            }
        }

        /// <summary>
        /// The base value plus every modifier, clamped to [minValue, maxValue]. For example, base 3
        /// with modifiers +2 and -7 and a minimum of 0 gives 0.
        /// </summary>
        public int effectiveValue
        {
            get
            {
                var value = _baseValue;
                foreach (var modifier in modifiers)
                {
                    value += modifier.value;
                }
                return Mathf.Clamp(value, minValue, maxValue);
            }
        }

        public void AddModifier(Modifier modifier)
        {
            var oldValue = effectiveValue;
            modifiers.Add(modifier);
            onValueChanged?.Invoke(oldValue, effectiveValue);
        }

        /// <summary>
        /// Counts down the timed modifiers and removes those that run out; permanent ones stay.
        /// </summary>
        public void OnEndTurn()
        {
            var oldValue = effectiveValue;
            var expired = false;
            foreach (var modifier in modifiers.ToArray())
            {
                if (!modifier.IsPermanent() && --modifier.duration <= 0)
                {
                    modifiers.Remove(modifier);
                    expired = true;
                }
            }
            if (expired)
            {
                onValueChanged?.Invoke(oldValue, effectiveValue);
            }
        }

        /// <summary>
        /// Copies the values and modifiers, but not the onValueChanged listeners.
        /// </summary>
        public object Clone()
        {
            var stat = new Stat();
            stat.statId = statId;
            stat.name = name;
            stat.originalValue = originalValue;
            stat.minValue = minValue;
            stat.maxValue = maxValue;
            stat._baseValue = _baseValue;
            stat.modifiers = modifiers.ConvertAll(x => (Modifier)x.Clone());
            return stat;
        }
    }
}
