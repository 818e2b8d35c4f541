/*
 * Builds a list of LibraryCards in one of two ways. With initSingleCopy set, it walks the cards in
 * the game config, skips any whose "Serie" property is -1, and wraps each remaining card in a
 * LibraryCards with count 1. Otherwise it walks the user's crafted card sets and, for each crafted
 * entry, builds a copy of the matching config card that carries the crafted attack, life and UID.
 * Both paths give each wrapped card a running id that starts at 0.
 */
using CCGKit;
using System.Collections.Generic;
using static Fusion.Sample.DedicatedServer.ClientManager;

public class CardRepository
{
    public static List<LibraryCards> GetLibraryCards(bool initSingleCopy)
    {
        // Shared by every card this call adds, so ids follow insertion order: the first card gets
        // 0, the second 1, and so on.
        int id = 0;
        List<LibraryCards> libraryCards = new List<LibraryCards>();

        if (initSingleCopy)
        {
            foreach (var card in GameManager.Instance.config.cards)
            {
                // A "Serie" value of -1 keeps the card out of the list.
                if (card.GetIntProperty("Serie") != -1)
                {
                    int copies = 4;
                    if (initSingleCopy)
                    {
                        copies = 1;
                    }
                    else
                    {
                        copies = card.GetIntProperty("MaxCopies");
                    }
                    for (int i = 0; i < copies; i++)
                    {
                        LibraryCards tmpCard = new LibraryCards(
                                              card, // card
                                              1, // number
                                              id++ // unique id, annoying but currently needed to create values for each gameobj that will be created
                                          );
                        libraryCards.Add(tmpCard);
                    }
                }
            }
        }
        else
        {
            // Each entry in each crafted set becomes one card, in set order and then entry order.
            for (int x = 0; x < UserDataManager.Instance.userCraftCardSets.Count; x++)
            {
                int cardCount = UserDataManager.Instance.userCraftCardSets[x].data.Count;
                UnityEngine.Debug.LogError("Own Crafted card Count: " + cardCount);
                for (int i = 0; i < UserDataManager.Instance.userCraftCardSets[x].data.Count; i++)
                {
                    // Each crafted entry's id must match a config card's id; List.Find returns
                    // null when none matches.
                    var configCard = GameManager.Instance.config.cards.Find(c => c.id == UserDataManager.Instance.userCraftCardSets[x].data[i].id);
                    // The card is rebuilt field by field so its stats can be overwritten below
                    // without touching the shared config card. Properties, abilities and costs get
                    // new lists that hold the same element objects.
                    CCGKit.Card card = new CCGKit.Card();
                    card.id = configCard.id;
                    card.keywords = configCard.keywords;
                    card.name = configCard.name;
                    card.properties = new List<Property>(configCard.properties);

                    card.stats = new List<Stat>(configCard.stats.Count);
                    foreach (var stat in configCard.stats)
                    {
                        card.stats.Add((Stat)stat.Clone());
                    }

                    card.abilities = new List<Ability>(configCard.abilities);
                    card.costs = new List<Cost>(configCard.costs);
                    card.SpritePicture = configCard.SpritePicture;
                    card.SpriteBackground = configCard.SpriteBackground;
                    card.SpriteAttack = configCard.SpriteAttack;
                    card.SpriteBottomBorder = configCard.SpriteBottomBorder;
                    card.SpriteHealth = configCard.SpriteHealth;
                    card.SpriteMana = configCard.SpriteMana;
                    card.SpriteIconBorder = configCard.SpriteIconBorder;

                    card.cardTypeId = configCard.cardTypeId;

                    // The first stat is taken as attack and is set on both the original and base
                    // value; a card with no stats (a spell) keeps none.
                    if (card.stats.Count > 0)
                    {
                        CCGKit.Stat attackStat = card.stats[0];
                        int craftedAttack = UserDataManager.Instance.userCraftCardSets[x].data[i].attack;
                        card.stats[0].originalValue = craftedAttack;
                        attackStat.baseValue = craftedAttack;
                    }

                    // The second stat, if present, takes the crafted life in the same way that the
                    // first takes attack.
                    if (card.stats.Count > 1)
                    {
                        CCGKit.Stat lifeStat = card.stats[1];
                        int craftedLife = UserDataManager.Instance.userCraftCardSets[x].data[i].life;
                        card.stats[1].originalValue = craftedLife;
                        lifeStat.baseValue = craftedLife;
                    }

                    // The UID comes from the crafted entry, not from the config card.
                    card.UID = UserDataManager.Instance.userCraftCardSets[x].data[i].UID;

                    LibraryCards tmpCard = new LibraryCards(
                                         card,          // card
                                         1,            // number
                                         id++         // unique id, annoying but currently needed to create values for each gameobj that will be created
                                     );
                    libraryCards.Add(tmpCard);
                }
            }
        }

        // The list is empty when no config card passes the filter or the user has no crafted
        // entries.
        return libraryCards;
    }
}
