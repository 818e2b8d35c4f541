using System;

namespace CCGKit
{
    /// <summary>
    /// The state of a player as its owner sees it.
    /// </summary>
    [Serializable]
    public class PlayerGameStateMessage
    {
        public NetPlayerInfo player;
    }
}
