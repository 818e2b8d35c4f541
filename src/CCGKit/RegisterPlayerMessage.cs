using System;

namespace CCGKit
{
    /// <summary>
    /// Sent by a client to join the game with its deck.
    /// </summary>
    [Serializable]
    public class RegisterPlayerMessage
    {
        public int id;

        public int netId;

        public string name;

        public bool isHuman;

        public int[] deck;
    }
}
