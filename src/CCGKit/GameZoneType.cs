namespace CCGKit
{
    /// <summary>
    /// A zone of the game configuration (Deck, Hand, Board, Graveyard, Summon).
    /// </summary>
    public class GameZoneType : Resource
    {
        public string name;

        public ZoneOwner owner;

        public ZoneType type;

        public ZoneVisibilityType ownerVisibility;

        public ZoneVisibilityType opponentVisibility;

        public bool hasMaxSize;

        public int maxSize;

        public GameZoneType() : base(0)
        {
        }
    }
}
