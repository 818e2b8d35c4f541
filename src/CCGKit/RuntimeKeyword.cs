/*
 * Pairs a keyword id with a value id in a serializable, cloneable object.
 */
using System;

namespace CCGKit
{
    [Serializable]
    public class RuntimeKeyword : ICloneable
    {
        public int keywordId;
        public int valueId;

        #region ICloneable implementation

        public object Clone()
        {
            // Both fields are ints, so the copy shares nothing with the original.
            return new RuntimeKeyword() {
                keywordId = this.keywordId,
                valueId = this.valueId
            };
        }

        #endregion
    } /* RuntimeKeyword */

} // namespace CCGKit
