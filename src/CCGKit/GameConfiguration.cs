using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace CCGKit
{
    /// <summary>
    /// The game's rules and cards, read from the JSON data file game_configuration in Resources.
    /// A "$type" entry names the CCGKit class of a polymorphic item (a property, cost, ability,
    /// effect, target or destroy condition).
    /// </summary>
    public class GameConfiguration
    {
        public GameProperties properties = new GameProperties();

        public List<CardType> cardTypes = new List<CardType>();

        public List<PlayerStat> playerStats = new List<PlayerStat>();

        public List<GameZoneType> gameZones = new List<GameZoneType>();

        public List<Keyword> keywords = new List<Keyword>();

        public List<Card> cards = new List<Card>();

        /// <summary>
        /// Returns the card with the given id, or null.
        /// </summary>
        public Card GetCard(int id)
        {
            return cards.Find(x => x.id == id);
        }

        /// <summary>
        /// Reads a configuration from its JSON text.
        /// </summary>
        public static GameConfiguration FromJson(string json)
        {
            return JsonConvert.DeserializeObject<GameConfiguration>(json, new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.Auto,
                SerializationBinder = new CCGKitTypeBinder(),
                ObjectCreationHandling = ObjectCreationHandling.Replace,
            });
        }

        /// <summary>
        /// Resolves a "$type" name such as "PayResourceCost" to the CCGKit class of that name.
        /// </summary>
        class CCGKitTypeBinder : ISerializationBinder
        {
            public Type BindToType(string assemblyName, string typeName)
            {
                return typeof(GameConfiguration).Assembly.GetType("CCGKit." + typeName, true);
            }

            public void BindToName(Type serializedType, out string assemblyName, out string typeName)
            {
                assemblyName = null;
                typeName = serializedType.Name;
            }
        }
    }
}
