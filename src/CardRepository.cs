using CCGKit;
using System.Collections.Generic;
using static Fusion.Sample.DedicatedServer.ClientManager;

/// <summary>
/// Builds library card entries, each with a running id so every spawned card object gets a distinct
/// value.
/// </summary>
public class CardRepository
{
    public static List<LibraryCards> GetLibraryCards(bool initSingleCopy)
    {
        int id = 0;
        List<LibraryCards> libraryCards = new List<LibraryCards>();

        // With the flag set, one entry is made per card in the config whose series is not -1; the
        // MaxCopies branch inside is never reached here.
        if (initSingleCopy)
        {
            foreach (var card in GameManager.Instance.config.cards)
            {
                if (card.GetIntProperty("Serie") != -1)
                {
                    int nb = 4;
                    if (initSingleCopy)
                    {
                        nb = 1;
                    }
                    else
                    {
                        nb = card.GetIntProperty("MaxCopies");
                    }
                    for (int i = 0; i < nb; i++)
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
            // Otherwise entries come from the player's crafted cards, one per crafted copy, each a
            // copy of its config card with the crafted stats.
            for (int x = 0; x < UserDataManager.Instance.userCraftCardSets.Count; x++)
            {
                int cardCount = UserDataManager.Instance.userCraftCardSets[x].data.Count;
                UnityEngine.Debug.LogError("Own Crafted card Count: " + cardCount);
                for (int i = 0; i < UserDataManager.Instance.userCraftCardSets[x].data.Count; i++)
                {
                    var cards = GameManager.Instance.config.cards.Find(c => c.id == UserDataManager.Instance.userCraftCardSets[x].data[i].id);
                    CCGKit.Card card = new CCGKit.Card();
                    card.id = cards.id;
                    card.keywords = cards.keywords;
                    card.name = cards.name;
                    card.properties = new List<Property>(cards.properties);

                    // Stats are cloned one by one so changing a crafted card's values does not
                    // change the shared config card; the other lists are copied shallowly.
                    card.stats = new List<Stat>(cards.stats.Count);
                    foreach (var stat in cards.stats)
                    {
                        card.stats.Add((Stat)stat.Clone());
                    }

                    card.abilities = new List<Ability>(cards.abilities);
                    card.costs = new List<Cost>(cards.costs);
                    card.SpritePicture = cards.SpritePicture;
                    card.SpriteBackground = cards.SpriteBackground;
                    card.SpriteAttack = cards.SpriteAttack;
                    card.SpriteBottomBorder = cards.SpriteBottomBorder;
                    card.SpriteHealth = cards.SpriteHealth;
                    card.SpriteMana = cards.SpriteMana;
                    card.SpriteIconBorder = cards.SpriteIconBorder;

                    card.cardTypeId = cards.cardTypeId;

                    // The first stat is taken as attack and is set on both the original and base
                    // value; a card with no stats (a spell) keeps none.
                    if (card.stats.Count > 0)
                    {
                        CCGKit.Stat attackStat = card.stats[0];
                        int i1 = UserDataManager.Instance.userCraftCardSets[x].data[i].attack;
                        card.stats[0].originalValue = i1;
                        attackStat.baseValue = i1;
                    }

                    // Life is set only when a second stat exists.
                    if (card.stats.Count > 1)
                    {
                        CCGKit.Stat lifeStat = card.stats[1];
                        int i2 = UserDataManager.Instance.userCraftCardSets[x].data[i].life;
                        card.stats[1].originalValue = i2;
                        lifeStat.baseValue = i2;
                    }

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

        return libraryCards;
    }
}
