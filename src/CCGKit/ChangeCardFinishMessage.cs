using System;

namespace CCGKit
{
    /// <summary>
    /// Sent by a client when it has chosen the cards to swap in the mulligan.
    /// </summary>
    [Serializable]
    public class ChangeCardFinishMessage
    {
        public int[] cradid;
    }
}
