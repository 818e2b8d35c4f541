using System;
using UnityEngine;
using System.Text;

namespace CCGKit
{
    /// <summary>
    /// Serves as a base class for player and card stats.
    /// </summary>
    [Serializable]
    public class DefinitionStat : Resource
    {
        /// <summary>
        /// The name of the stat.
        /// </summary>
        public string name;

        /// <summary>
        /// The initial value of the stat.
        /// </summary>
        public int originalValue;

        /// <summary>
        /// The minimum value of the stat.
        /// </summary>
        public int minValue;

        /// <summary>
        /// The maximum value of the stat.
        /// </summary>
        public int maxValue;

        /// <summary>
        /// Held as ASCII decimal digits and reads 0 until it is set.
        /// </summary>
        private byte[] _baseValue = new byte[] { (byte)'0' };

        [SerializeField]
        public int baseValue
        {
            get
            {
                // For example, the bytes '1','0' give 10.
                var actual = System.Int32.Parse(ASCIIEncoding.ASCII.GetString(_baseValue));
                return actual;
            }
            set
            {
                // Parses the old bytes first, so the setter throws if they were not a valid
                // integer.
                var actual = System.Int32.Parse(ASCIIEncoding.ASCII.GetString(_baseValue));
                _baseValue = ASCIIEncoding.ASCII.GetBytes((value).ToString());
            }
        }
        public DefinitionStat(int id) : base(id)
        {
        }
    }
}
