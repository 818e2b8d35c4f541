/*
 * Describes one card definition: its type, costs, properties, stats, keywords, abilities and the
 * sprites used to draw it. LoadSprite reads the type and string properties to build resource
 * paths, so both must be set before it runs. Clone copies the definition and then calls LoadSprite
 * on the copy. Each new instance takes its base id from a shared static counter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;

namespace CCGKit
{
    /// <summary>
    /// Represents a card from the card database.
    /// </summary>
    [Serializable]
    public class Card : Resource, ICloneable
    {
        /// <summary>
        /// Sprite caches written by LoadSprite; a type that loads fewer images leaves the rest as
        /// they were, null on a fresh card.
        /// </summary>
        Sprite _spritePicture;
        Sprite _spriteBackground;
        Sprite _spriteBottomBorder;
        Sprite _spriteIconBorder;
        Sprite _spriteMana;
        Sprite _spriteAttack;
        Sprite _spriteHealth;

        public Sprite SpritePicture
        {
            get => _spritePicture; set => _spritePicture = value;
        }
        public Sprite SpriteBackground
        {
            get => _spriteBackground; set => _spriteBackground = value;
        }
        public Sprite SpriteBottomBorder
        {
            get => _spriteBottomBorder; set => _spriteBottomBorder = value;
        }
        public Sprite SpriteIconBorder
        {
            get => _spriteIconBorder; set => _spriteIconBorder = value;
        }

        public Sprite SpriteMana
        {
            get => _spriteMana; set => _spriteMana = value;
        }
        public Sprite SpriteAttack
        {
            get => _spriteAttack; set => _spriteAttack = value;
        }
        public Sprite SpriteHealth
        {
            get => _spriteHealth; set => _spriteHealth = value;
        }


        public void LoadSprite()
        {
            // Only types 0, 1 and 2 load anything; any other type leaves every sprite unchanged.
            switch (this.cardTypeId)
            {
                case 0:
                    {
                        // Each property read below must exist as a string property or
                        // GetStringProperty throws; the series name picks the folder in each path.
                        var SerieName = GetStringProperty("SerieName");

                        _spritePicture = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Sprites/" + SerieName + "/{0}"
                            , GetStringProperty("Picture")));

                        // For these three series the "-Genesis" suffix is cut from the background
                        // folder only, so "X-Genesis" reads backgrounds from "Backgrounds/X" while
                        // its pictures and borders still come from "Sprites/X-Genesis".
                        if (SerieName == "Ultraman-Genesis" || SerieName == "Astroboy-Genesis" || SerieName == "CryptoNinja-Genesis")
                        {
                            var serie = SerieName.Replace("-Genesis", "");

                            _spriteBackground = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Backgrounds/" + serie + "/{0}"
                            , GetStringProperty("Background")));
                        }
                        else
                        {
                            _spriteBackground = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Backgrounds/" + SerieName + "/{0}"
                                , GetStringProperty("Background")));
                        }
                        _spriteBottomBorder = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Sprites/" + SerieName + "/{0}"
                            , GetStringProperty("BottomBorder")));
                        // The property must exist, but an empty value skips the load and keeps the
                        // previous icon border.
                        if (!string.IsNullOrEmpty(GetStringProperty("IconBorder")))
                        {
                            _spriteIconBorder = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Sprites/" + SerieName + "/{0}"
                                , GetStringProperty("IconBorder")));
                        }
                        // Any series whose name contains "Genesis" uses the Genesis circle set,
                        // not only the three above; all others use the Normal set.
                        if (SerieName.Contains("Genesis"))
                        {

                            _spriteMana = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Circles/Genesis/{0}"
                                , "Green"));

                            _spriteAttack = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Circles/Genesis/{0}"
                                , "Blue"));

                            _spriteHealth = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Circles/Genesis/{0}"
                                , "Pink"));
                        }
                        else
                        {
                            _spriteMana = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Circles/Normal/{0}"
                                , "Green"));

                            _spriteAttack = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Circles/Normal/{0}"
                                , "Blue"));

                            _spriteHealth = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Circles/Normal/{0}"
                                , "Pink"));
                        }
                    }
                    break;
                // Type 1 loads only a picture; its other sprites keep their values.
                case 1:
                    {
                        _spritePicture = Resources.Load<Sprite>(string.Format("Images/Cards/Spell/Sprites/{0}"
                           , GetStringProperty("Picture")));
                    }
                    break;

                // Type 2 reads its bottom border from a fixed creature series folder, not from a
                // series property.
                case 2:
                    {
                        _spritePicture = Resources.Load<Sprite>(string.Format("Images/Cards/Ability/Sprites/{0}"
                             , GetStringProperty("Picture")));

                        _spriteBackground = Resources.Load<Sprite>(string.Format("Images/Cards/Ability/Backgrounds/{0}"
                            , GetStringProperty("Background")));

                        _spriteBottomBorder = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Sprites/Ultraman/{0}"
                            , GetStringProperty("BottomBorder")));
                    }
                    break;
            }
        }


        /// <summary>
        /// The card type id kept as ASCII digit text; the default single '0' byte makes a new card
        /// type 0.
        /// </summary>
        private byte[] _baseValue = new byte[] { (byte)'0' };

        /// <summary>
        /// Each read parses the stored text and each write stores value.ToString() as ASCII, so 12
        /// is held as '1','2' and -1 as '-','1'.
        /// </summary>
        [SerializeField]
        public int cardTypeId
        {
            get
            {
                return Int32.Parse(ASCIIEncoding.ASCII.GetString(_baseValue));
            }
            set
            {
                _baseValue = ASCIIEncoding.ASCII.GetBytes((value).ToString());
            }
        }


        public static int currentId = 0;
        public string name;

        public string UID;

        public List<Cost> costs = new List<Cost>();
        public List<Property> properties = new List<Property>();
        public List<Stat> stats = new List<Stat>();
        public List<RuntimeKeyword> keywords = new List<RuntimeKeyword>();
        public List<Ability> abilities = new List<Ability>();

        /// <summary>
        /// Passes the counter's current value and then increments it: with currentId at 0, three
        /// new cards get 0, 1 and 2.
        /// </summary>
        public Card() : base(currentId++)
        {
        }

        /// <summary>
        /// Returns the first property with this name that is an IntProperty; if none matches, Find
        /// yields null and reading value throws NullReferenceException.
        /// </summary>
        public int GetIntProperty(string name) => (properties.Find(x => x.name == name && x is IntProperty) as IntProperty).value;

        public string GetStringProperty(string name) => (properties.Find(x => x.name == name && x is StringProperty) as StringProperty).value;


        /// <summary>
        /// Writes into the Property object itself, which a clone shares with its original, so the
        /// change shows in both.
        /// </summary>
        public void SetStringProperty(string name, string Val) => (properties.Find(x => x.name == name && x is StringProperty) as StringProperty).value = Val;

        public object Clone()
        {
            // The copy takes a fresh id from currentId, and UID is not copied.
            var card = new Card();
            card.name = name;
            card.cardTypeId = cardTypeId;
            card.SpritePicture = SpritePicture;
            card.SpriteBackground = SpriteBackground;
            card.SpriteBottomBorder = SpriteBottomBorder;
            card.SpriteIconBorder = SpriteIconBorder;

            card.SpriteMana = SpriteMana;
            card.SpriteAttack = SpriteAttack;
            card.SpriteHealth = SpriteHealth;

            // New lists holding the same element objects, so costs, properties, keywords and
            // abilities stay shared with the original; only stats are cloned one by one.
            card.costs = new List<Cost>(costs);
            card.properties = new List<Property>(properties);
            card.keywords = new List<RuntimeKeyword>(keywords);
            card.abilities = new List<Ability>(abilities);
            card.stats = new List<Stat>(stats.Count);
            foreach (var stat in stats)
            {
                var copy = (Stat)stat.Clone();
                card.stats.Add(copy);
            }
            // Runs after the type and properties are copied because it reads them; for types 0 to
            // 2 it replaces sprites just copied.
            card.LoadSprite();

            return card;
        }
    }
}
