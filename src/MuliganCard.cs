/*
 * Shows one card in the mulligan panel and lets the owner toggle it for selection. Start launches
 * a coroutine that polls every 0.01 seconds until cardname and the player are set, taking the
 * player from the MuliganController. It then moves the card into the first empty slot of the
 * player or opponent row, shows the face or the back, and calls SetupCard to fill texts and
 * sprites from the config card found by CardId. A click flips IsClicked, queues and sends a
 * serialized CardSelectedMessage, and applies it locally through OnCardSelected, which also
 * handles matching messages keyed by player id and position.
 */
using System.Collections;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MuliganCard : MonoBehaviour
{
	[SerializeField]
	protected TextMeshProUGUI attackText;

	[SerializeField]
	protected TextMeshProUGUI HealthText;

	[SerializeField]
	protected TextMeshProUGUI costText;

	[SerializeField]
	protected TextMeshProUGUI NameText;

	[SerializeField]
	protected TextMeshProUGUI secondaryNameText;

	[SerializeField]
	protected TextMeshProUGUI BottomText;

	[SerializeField]
	protected Image BorderImage;

	public Image creatureBackground;

	public Image creatureSprite;

	public Image selectedImage;

	public Image BottomBorderSprite;

	public Image iconBorderSpriteMana;

	public Image iconBorderSpriteAttack;

	public Image iconBorderSpriteHealth;

	public Image iconSpriteMana;

	public Image iconSpriteAttack;

	public Image iconSpriteHealth;

	public Image genesisCardSignImage;

	public Color highlitedColor;

	public Color normalColor;

	/// <summary>
	/// Set by GetDeckEntry and read only by Setup; SetupCard declares its own local card from the
	/// config, which hides this field.
	/// </summary>
	public CCGKit.Card card;

	private CCGKit.RuntimeCard runtimeCard;

	private CardClass cardClass;

	public string cost;

	public int test;

	public bool IsClicked;

	/// <summary>
	/// Filled lazily from MuliganController.thisPlayer inside WaitTosetupCard; OnMouseDown reaches
	/// the network through its manager.
	/// </summary>
	private DemoHumanPlayer player;

	/// <summary>
	/// Together with playerid, this identifies the card in selection messages, where it travels as
	/// cardId.
	/// </summary>
	public int position;

	public string cardname;

	public string hetalth;

	public string attack;

	/// <summary>
	/// Mapped to cardClass in SetupCard; an unrecognized kind leaves cardClass unchanged.
	/// </summary>
	public string _cardKind;

	public Element element;

	/// <summary>
	/// Key for the CCGKit config lookup in SetupCard.
	/// </summary>
	public int CardId;

	/// <summary>
	/// Compared with the local player's playernetId to decide whether this card is shown face up or
	/// as a back.
	/// </summary>
	public int playerid;

	public int hey;


	public GameObject BackCard;

	public BoxCollider2D boxcollider;

	public ServerRpcManager manager;

	public GameObject healthbgObj;

	public GameObject attackbgObj;

	public GameObject manabgObj;

	public GameObject genesisObj;

	public GameObject Button;

	public TMP_FontAsset englishFont;

	public TMP_FontAsset japaneseFont;

	private bool test0;

	/// <summary>
	/// Languages other than "en" and "ja" keep the prefab's name font size.
	/// </summary>
	private void Start()
	{
		// Card setup begins at least 0.01 seconds after Start, so fields assigned right after
		// instantiation are in place when it runs.
		StartCoroutine(WaitTosetupCard());
		switch (CustomLocalization.Instance.currentLanguage)
		{
		case "en":
			NameText.fontSize = 43f;
			break;
		case "ja":
			NameText.fontSize = 35f;
			break;
		}
	}

	private IEnumerator WaitTosetupCard()
	{
		yield return new WaitForSeconds(0.01f);
		// Until both values are ready, this run ends and a fresh coroutine is started, so the wait
		// repeats in steps of 0.01 seconds with only one coroutine active at a time.
		if (cardname == "" || player == null)
		{
			if (player == null && GameUI.Instance.mulliganpannel.GetComponent<MuliganController>() != null)
			{
				player = GameUI.Instance.mulliganpannel.GetComponent<MuliganController>().thisPlayer;
			}
			StartCoroutine(WaitTosetupCard());
			yield break;
		}
		MuliganController controller = GameUI.Instance.mulliganpannel.GetComponent<MuliganController>();
		bool isOwnpalyerCard = false;
		if (player.playernetId == playerid)
		{
			// Takes the first slot with no children; if every slot is occupied, the card stays
			// under its current parent.
			foreach (GameObject slot in controller.playerMulliganCardParent)
			{
				if (slot.transform.childCount <= 0)
				{
					transform.SetParent(slot.transform);
					break;
				}
			}
			isOwnpalyerCard = true;
			BackCard.SetActive(value: false);
			attackText.transform.parent.gameObject.SetActive(value: true);
			costText.transform.parent.gameObject.SetActive(value: true);
			HealthText.transform.parent.gameObject.SetActive(value: true);
			// Own cards are registered with the controller after parenting; opponent cards are
			// registered before it.
			controller.GetCard(this, "player");
		}
		else
		{
			isOwnpalyerCard = false;
			BackCard.SetActive(value: true);
			genesisCardSignImage.gameObject.SetActive(value: false);
			iconBorderSpriteAttack.gameObject.SetActive(value: false);
			iconBorderSpriteHealth.gameObject.SetActive(value: false);
			iconBorderSpriteMana.gameObject.SetActive(value: false);
			controller.GetCard(this, "opponent");
			foreach (GameObject slot in controller.opponentMulliganCardParent)
			{
				if (slot.transform.childCount <= 0)
				{
					transform.SetParent(slot.transform);
					break;
				}
			}
			// With the collider off, OnMouseDown cannot fire, so opponent cards cannot be toggled.
			boxcollider.enabled = false;
			attackText.transform.parent.gameObject.SetActive(value: false);
			costText.transform.parent.gameObject.SetActive(value: false);
			HealthText.transform.parent.gameObject.SetActive(value: false);
		}
		// Scaling and centering happen after SetParent, so the zero local position puts the card
		// at its slot's origin.
		transform.localScale = new Vector3(0.4f, 0.4f, 0f);
		transform.localPosition = Vector3.zero;
		SetupCard(isOwnpalyerCard);
	}

	/// <summary>
	/// Stats are read by index: 0 is shown as attack and 1 as health. The element comes from the
	/// first keyword whose valueId is between 2 and 6, and the loop stops there; without a match,
	/// element keeps its previous value.
	/// </summary>
	public void Setup()
	{
		attackText.text = card.stats[0].effectiveValue.ToString();
		HealthText.text = card.stats[1].effectiveValue.ToString();
		Debug.LogError("cardname : " + card.name);
		NameText.text = CustomLocalization.Instance.GetText(card.name);

		foreach (CCGKit.RuntimeKeyword keyword in card.keywords)
		{
			if (keyword.valueId == 2)
			{
				element = Element.Fire;
				break;
			}
			if (keyword.valueId == 3)
			{
				element = Element.Water;
				break;
			}
			if (keyword.valueId == 4)
			{
				element = Element.Tree;
				break;
			}
			if (keyword.valueId == 5)
			{
				element = Element.Earth;
				break;
			}
			if (keyword.valueId == 6)
			{
				element = Element.Metal;
				break;
			}
		}
		switch (card.GetStringProperty("Kind"))
		{
		case "V1":
			cardClass = CardClass.V1;
			break;
		case "V2":
			cardClass = CardClass.V2;
			break;
		case "V3":
			cardClass = CardClass.V3;
			break;
		case "X1":
			cardClass = CardClass.X1;
			break;
		case "X2":
			cardClass = CardClass.X2;
			break;
		case "X3":
			cardClass = CardClass.X3;
			break;
		case "Z":
			cardClass = CardClass.Z;
			break;
		}
	}

	/// <summary>
	/// Flow depends on the config card's cardTypeId: 0 loads art from the Creature folders, 1 from
	/// Spell, and 2 from Ability. Any other value leaves only the texts set above it.
	/// </summary>
	public void SetupCard(bool _isOwnPlayerCard)
	{
		// An empty attack string keeps the existing attack text here, but type 0 then writes
		// attack without this check.
		if (attack != "")
		{
			attackText.text = attack;
		}
		HealthText.text = hetalth;
		NameText.text = CustomLocalization.Instance.GetText(cardname);
		CCGKit.Card card = CCGKit.GameManager.Instance.config.GetCard(CardId);
		if (card.cardTypeId == 0)
		{
			attackText.text = attack;
			HealthText.text = hetalth;
			NameText.text = CustomLocalization.Instance.GetText(cardname);
			costText.text = cost;
			if (card != null)
			{
				if (!string.IsNullOrEmpty(card.GetStringProperty("SecondaryName")))
				{
					// Each space becomes a line break, and the joined string is used as the
					// localization key; for example, "Dark Knight" becomes "Dark\nKnight".
					string[] words = card.GetStringProperty("SecondaryName").Split(" ");
					string secondaryName = words[0];
					for (int i = 1; i < words.Length; i++)
					{
						secondaryName = secondaryName + "\n" + words[i];
					}
					secondaryNameText.text = CustomLocalization.Instance.GetText(secondaryName);
					secondaryNameText.gameObject.SetActive(value: true);
				}
				else
				{
					secondaryNameText.gameObject.SetActive(value: false);
				}
				string seriesName = card.GetStringProperty("SerieName");
				// The series name is concatenated into the path first, then {0} is replaced by the
				// Picture property.
				creatureSprite.sprite = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Sprites/" + seriesName + "/{0}", card.GetStringProperty("Picture")));
				// These three series load backgrounds from their base series folder; for example,
				// "Astroboy-Genesis" becomes "Astroboy".
				if (seriesName == "Ultraman-Genesis" || seriesName == "Astroboy-Genesis" || seriesName == "CryptoNinja-Genesis")
				{
					string baseSeriesName = seriesName.Replace("-Genesis", "");
					creatureBackground.sprite = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Backgrounds/" + baseSeriesName + "/{0}", card.GetStringProperty("Background")));
				}
				else
				{
					creatureBackground.sprite = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Backgrounds/" + seriesName + "/{0}", card.GetStringProperty("Background")));
				}
				BottomBorderSprite.sprite = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Sprites/" + seriesName + "/{0}", card.GetStringProperty("BottomBorder")));
				// With an IconBorder, all three borders share one sprite and the stat backgrounds
				// stay at full size. Without one, the borders are hidden and the backgrounds
				// shrink to 0.85.
				if (!string.IsNullOrEmpty(card.GetStringProperty("IconBorder")))
				{
					Sprite sprite = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Sprites/" + seriesName + "/{0}", card.GetStringProperty("IconBorder")));
					iconBorderSpriteMana.sprite = sprite;
					iconBorderSpriteHealth.sprite = sprite;
					iconBorderSpriteAttack.sprite = sprite;
					healthbgObj.transform.localScale = new Vector3(1f, 1f, 1f);
					manabgObj.transform.localScale = new Vector3(1f, 1f, 1f);
					attackbgObj.transform.localScale = new Vector3(1f, 1f, 1f);
				}
				else
				{
					healthbgObj.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
					manabgObj.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
					attackbgObj.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
					iconBorderSpriteMana.gameObject.SetActive(value: false);
					iconBorderSpriteHealth.gameObject.SetActive(value: false);
					iconBorderSpriteAttack.gameObject.SetActive(value: false);
				}
				// Any series name containing "Genesis" gets the Genesis circles, which covers more
				// than the three names checked above.
				if (seriesName.Contains("Genesis"))
				{
					iconSpriteMana.sprite = Resources.Load<Sprite>($"Images/Cards/Creature/Circles/Genesis/{"Green"}");
					iconSpriteAttack.sprite = Resources.Load<Sprite>($"Images/Cards/Creature/Circles/Genesis/{"Blue"}");
					iconSpriteHealth.sprite = Resources.Load<Sprite>($"Images/Cards/Creature/Circles/Genesis/{"Pink"}");
					// Only own cards show the sign; WaitTosetupCard has already hidden it on
					// opponent cards.
					if (_isOwnPlayerCard)
					{
						genesisCardSignImage.gameObject.SetActive(value: true);
					}
				}
				else
				{
					iconSpriteMana.sprite = Resources.Load<Sprite>($"Images/Cards/Creature/Circles/Normal/{"Green"}");
					iconSpriteAttack.sprite = Resources.Load<Sprite>($"Images/Cards/Creature/Circles/Normal/{"Blue"}");
					iconSpriteHealth.sprite = Resources.Load<Sprite>($"Images/Cards/Creature/Circles/Normal/{"Pink"}");
					genesisCardSignImage.gameObject.SetActive(value: false);
				}
			}
			switch (_cardKind)
			{
			case "V1":
				cardClass = CardClass.V1;
				break;
			case "V2":
				cardClass = CardClass.V2;
				break;
			case "V3":
				cardClass = CardClass.V3;
				break;
			case "X1":
				cardClass = CardClass.X1;
				// Overrides the cost text written from cost earlier in this branch.
				costText.text = "4";
				break;
			case "X2":
				cardClass = CardClass.X2;
				break;
			case "X3":
				cardClass = CardClass.X3;
				break;
			case "Z":
				cardClass = CardClass.Z;
				break;
			}
		}
		else if (card.cardTypeId == 1)
		{
			// No background sprite is loaded for this type, so the prefab's background stays.
			attackText.transform.parent.gameObject.SetActive(value: false);
			HealthText.transform.parent.gameObject.SetActive(value: false);
			NameText.text = CustomLocalization.Instance.GetText(cardname);
			costText.text = cost;
			creatureSprite.sprite = Resources.Load<Sprite>(string.Format("Images/Cards/Spell/Sprites/{0}", card.GetStringProperty("Picture")));
		}
		else if (card.cardTypeId == 2)
		{
			// Unlike type 1, health stays visible and is written from hetalth.
			attackText.transform.parent.gameObject.SetActive(value: false);
			HealthText.text = hetalth;
			NameText.text = CustomLocalization.Instance.GetText(cardname);
			costText.text = cost;
			if (card != null)
			{
				creatureSprite.sprite = Resources.Load<Sprite>(string.Format("Images/Cards/Ability/Sprites/{0}", card.GetStringProperty("Picture")));
				creatureBackground.sprite = Resources.Load<Sprite>(string.Format("Images/Cards/Ability/Backgrounds/{0}", card.GetStringProperty("Background")));
			}
			switch (_cardKind)
			{
			case "V1":
				cardClass = CardClass.V1;
				break;
			case "V2":
				cardClass = CardClass.V2;
				break;
			case "V3":
				cardClass = CardClass.V3;
				break;
			case "X1":
				cardClass = CardClass.X1;
				break;
			case "X2":
				cardClass = CardClass.X2;
				break;
			case "X3":
				cardClass = CardClass.X3;
				break;
			case "Z":
				cardClass = CardClass.Z;
				break;
			}
		}
	}

	/// <summary>
	/// After the delay, the card moves to world y 0 and keeps its x and z.
	/// </summary>
	private IEnumerator SetCardPositionWithDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		transform.position = new Vector3(transform.position.x, 0f, transform.position.z);
	}

	/// <summary>
	/// Binds a CCGKit card and fills the display from its stats, keywords and Kind property.
	/// </summary>
	public void GetDeckEntry(CCGKit.Card _card)
	{
		card = _card;
		Setup();
	}

	/// <summary>
	/// These four objects switch together as the selection highlight alongside the border color.
	/// </summary>
	public void ActiveAllSelectionBG(bool isActive)
	{
		healthbgObj.SetActive(isActive);
		manabgObj.SetActive(isActive);
		attackbgObj.SetActive(isActive);
		genesisObj.SetActive(isActive);
	}

	/// <summary>
	/// Unity calls this when the card's collider is clicked. Opponent cards have their collider
	/// disabled, so only own cards reach this.
	/// </summary>
	public void OnMouseDown()
	{
		IsClicked = !IsClicked;
		Debug.LogError("Clicked");
		EventManager.OnInvokeGamePlayCardSelectionSound();
		CCGKit.CardSelectedMessage cardSelectedMessage = new CCGKit.CardSelectedMessage();
		Object.FindObjectOfType<DemoHumanPlayer>();
		// The card's slot position, not CardId, is sent as cardId, so receivers match by position.
		cardSelectedMessage.netid = playerid;
		cardSelectedMessage.cardId = position;
		cardSelectedMessage.isSelected = IsClicked;
		// The current GameEventManager.eventSquenceId is copied as is; nothing in this method
		// advances it.
		EventData eventData = new EventData
		{
			obj = JsonConvert.SerializeObject(cardSelectedMessage),
			eventcode = OnlineMultiplayerManager.Instance.cardselected,
			eventSquenceId = GameEventManager.eventSquenceId
		};
		// Queued in the local event list before the event is sent.
		GameEventManager.EventlistP1.Add(eventData);
		_ = new object[1] { JsonConvert.SerializeObject(eventData) };
		print("Card selected " + JsonConvert.SerializeObject(eventData));
		player.manager.OnSelectCard(JsonConvert.SerializeObject(eventData));
		// The local apply always matches, because netid and cardId come from this card, so the
		// highlight follows the new IsClicked.
		OnCardSelected(cardSelectedMessage);
	}

	/// <summary>
	/// Applies the same highlight as OnCardSelected but skips the identity check and leaves
	/// IsClicked unchanged.
	/// </summary>
	private void Rpcupdate(bool isClientClick)
	{
		if (isClientClick)
		{
			BorderImage.color = highlitedColor;
			selectedImage.enabled = true;
			ActiveAllSelectionBG(isActive: true);
		}
		else
		{
			BorderImage.color = normalColor;
			selectedImage.enabled = false;
			ActiveAllSelectionBG(isActive: false);
		}
	}

	/// <summary>
	/// Messages for other cards are ignored; a matching message sets IsClicked directly, so an
	/// incoming state replaces the local toggle instead of flipping it.
	/// </summary>
	public void OnCardSelected(CCGKit.CardSelectedMessage msg)
	{
		if (msg.netid == playerid && msg.cardId == position)
		{
			IsClicked = msg.isSelected;
			if (msg.isSelected)
			{
				BorderImage.color = highlitedColor;
				selectedImage.enabled = true;
				Debug.LogError("Select card");
				ActiveAllSelectionBG(isActive: true);
			}
			else
			{
				Debug.LogError("DselectCard card");
				BorderImage.color = normalColor;
				selectedImage.enabled = false;
				ActiveAllSelectionBG(isActive: false);
			}
		}
	}
}
