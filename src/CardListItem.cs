/*
 * Shows one card as a row in the deck builder's list, and removes it from the deck on a double
 * tap. When enabled, it finds its filter, section and scene helpers if InitData has not set them.
 * After one fixed update it sorts type-0 cards into the filter by element and class.
 * UpdateCardInfo fills the row's texts and sprites according to the card's type id. A single tap
 * opens a preview beside the list, while a second tap within doubleTapTimeThreshold seconds
 * removes the card and updates the deck counts.
 */
using CCGKit;

using TMPro;

using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections;

// A card list item is used to display card data in a card list view. It is displayed as
// a rectangle with the card data and a button that can be pressed to invoke a passed action.
public class CardListItem : MonoBehaviour
{
	// Contains reference to the deckButton object from the slot selection screen
	public DeckButton deckButton;
	public DeckInfo deckInfo;
	public Card card;
	/// <summary>
	/// Starts at 1 for the first copy, and AddCard raises it by one for each copy added.
	/// </summary>
	public int count = 1;
	public TextMeshProUGUI cardNameText;
	public TextMeshProUGUI cardSecondaryNameText;
	public TextMeshProUGUI cardCostText;
	public TextMeshProUGUI cardAttackText;
	public TextMeshProUGUI cardDefenceText;
	public TextMeshProUGUI cardAmountText;
	public TextMeshProUGUI cardBottomText;
	public float InitialTouchTimne;
	public TextMeshProUGUI bodyText;
	public GameObject CardAttackobject;
	public GameObject CardDefenceObject;
	public GameObject CardBodyObject;
	public GameObject displayedCardGameObject;
	public DeckSectionInfo deckSectionInfo;
	[SerializeField] public Image backgroundSprite;
	[SerializeField] public Image pictureSprite;
	[SerializeField] public Image BottomBorderSprite;
	public Image iconBorderSpriteMana;
	public Image iconBorderSpriteAttack;
	public Image iconBorderSpriteHealth;
	public Image iconSpriteMana;
	public Image iconSpriteAttack;
	public Image iconSpriteHealth;
	public Image genesisCardSignImage;
	[SerializeField] Sprite SpellSprite;
	public DeckBuilderScene deckBuilderScene;
	public DeckFilter deckFilter;
	public TMP_FontAsset englishFont;
	public TMP_FontAsset japaneseFont;
	public PlaceholderModel PlaceholderModel;
	/// <summary>
	/// Time of the last tap that got past the position check, compared against
	/// doubleTapTimeThreshold to detect a second tap.
	/// </summary>
	private float lastTapTime;
	public float doubleTapTimeThreshold = 0.3f;

	public void InitData (DeckFilter deckFilter, DeckSectionInfo deckSectionInfo, DeckBuilderScene deckBuilderScene)
	{
		this.deckFilter = deckFilter;
		this.deckSectionInfo = deckSectionInfo;
		this.deckBuilderScene = deckBuilderScene;
	}

	public void Start ()
	{
		// Only "en" and "ja" are handled, and only "en" swaps the font. Any other language keeps
		// the prefab's font and size.
		var currebtLang = CustomLocalization.Instance.currentLanguage;
		switch (currebtLang) {
		case "en":
			cardNameText.font = this.englishFont;
			cardNameText.fontSize = 15;
			break;

		case "ja":
			cardNameText.fontSize = 11.5f;
			break;
		}
	}

	void OnEnable ()
	{
		// Helpers already passed through InitData are kept; only the missing ones are looked up
		// here.
		if (deckSectionInfo == null) {
			deckSectionInfo = FindObjectOfType<DeckSectionInfo>();
		}
		if(deckBuilderScene == null)
		{
			deckBuilderScene = DeckBuilderScene.Singleton;
		}
		if (deckFilter == null) {
			deckFilter = DeckFilter.Singleton;
		}

			StartCoroutine (WaitFordInfo ());
	}

	/// <summary>
	/// Waiting one fixed update means a card assigned just after the object is enabled is in place
	/// before it is read here.
	/// </summary>
	IEnumerator WaitFordInfo ()
	{
		yield return new WaitForFixedUpdate ();

		// Only type-0 cards are registered with the filter. Spell and other types never reach
		// AddCardToList.
		if (card.cardTypeId == 0) {
			Element element = Element.None;
			CardClass cardClass = CardClass.V1;
			// The first keyword that names an element decides it, and break ends the loop. A card
			// with no element keyword stays Element.None.
			foreach (var k in card.keywords) {
				if (k.valueId == (int)Keywords.Fire) {
					element = Element.Fire;
					break;
				} else if (k.valueId == (int)Keywords.Water) {
					element = Element.Water;
					break;
				} else if (k.valueId == (int)Keywords.Tree) {
					element = Element.Tree;
					break;
				} else if (k.valueId == (int)Keywords.Earth) {
					element = Element.Earth;
					break;
				} else if (k.valueId == (int)Keywords.Metal) {
					element = Element.Metal;
					break;
				}
			}

			// A Kind value outside the listed cases leaves cardClass at its V1 default.
			var cardKind = card.GetStringProperty ("Kind");
			switch (cardKind) {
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
			if (deckFilter != null) {
				deckFilter.AddCardToList (cardClass, element, this.gameObject, this);
			}
		}
	}

	public void AddCard ()
	{
		count++;

		// For example, a second copy raises count from 1 to 2 and shows "x2".
		cardAmountText.text = "x" + count;
	}

	public void DeleteButtonAudio ()
	{
		EventManager.OnInvokeCardClickSoundEvent ();
	}

	/// <summary>
	/// Marks the deck unsaved, removes the card from the deck model, refreshes the counts, and
	/// clears the selected state of the matching grid card before destroying this row.
	/// </summary>
	public void OnDeleteButtonPressed ()
	{
		DeckBuilderSceneManager.singleton.isDeckSaved = false;

		deckInfo.deck.RemoveCards (this.card);
		deckInfo.UpdateDeckInfo ();
		deckSectionInfo.RemoveCardFromDeck (card, this.deckInfo.deck);
		deckSectionInfo.UpdateCardsCount (this.deckInfo.deck);
		deckSectionInfo.UpdateElementCount (this.deckInfo.deck);
		// Turns the parent's collider back on so the list area can receive drag and drop again
		// once the row is gone.
		transform.parent.gameObject.GetComponent<BoxCollider2D> ().enabled = true;
		if (displayedCardGameObject != null) {
			displayedCardGameObject.GetComponent<_CardViewImage>().Selected.enabled = false;
		}
		PlaceholderModel.IsSelectedActive = false;
		DeckBuilderUIManager.Instance.OnFilterToggleStatusChange(true);
		Destroy (this.gameObject);
	}

	/// <summary>
	/// Also removes the card and the row, but it raises the discard-popup flags and refreshes the
	/// glow instead of marking the deck unsaved or updating section counts.
	/// </summary>
	public void OnDeleteUnlockCards ()
	{
		deckBuilderScene.showdiscardpopup = true;
		deckInfo.deck.RemoveCards(this.card);
		transform.parent.gameObject.GetComponent<BoxCollider2D> ().enabled = true;
		deckBuilderScene.showdiscardpopupAuto = true;
		deckBuilderScene.changeLeftsideCardGlow();
		if (displayedCardGameObject != null) {
			displayedCardGameObject.GetComponent<_CardViewImage>().Selected.enabled = false;
		}
		DeckBuilderUIManager.Instance.OnFilterToggleStatusChange(true);
		Destroy (this.gameObject);
	}

	void DebugPoint (PointerEventData ped)
	{
		Vector2 pos;
		RectTransformUtility.ScreenPointToLocalPointInRectangle (DeckBuilderUIManager.Instance.cardScrollviewsParent, ped.position, ped.pressEventCamera, out pos);
	}

	public void DetactDoubleClick ()
	{
		// A second tap within the threshold counts as a double tap. For example, taps at 10.0 and
		// 10.2 seconds differ by 0.2, which is below 0.3, so the card is removed and any open
		// preview is destroyed.
		if (Time.time - lastTapTime < doubleTapTimeThreshold) {
			DeleteButtonAudio();
			OnDeleteButtonPressed ();
			DeckBuilderUIManager.Instance.DestroyCardPreview ();
		} else {

			// Converts the pointer into the list container's local space. If that fails, the
			// method returns before lastTapTime is updated, so the next tap is still measured
			// against the previous one.
			if (!RectTransformUtility.ScreenPointToLocalPointInRectangle (DeckBuilderUIManager.Instance.cardScrollviewsParent, Input.mousePosition, Camera.main, out Vector2 
				pos)) {
				return;
			}

			if (!DeckBuilderUIManager.Instance.isPreviewActive) {
				// With the build toggle off, the preview opens on the side opposite the tap: taps
				// at or left of the container's pivot (x <= 0) get the right slot, and all other
				// taps get the left slot. With the toggle on, the preview always opens in the
				// right slot.
				if (!DeckBuilderUIManager.Instance.buildDeckToggle.isOn) {
					if (pos.x <= 0) {
						DeckBuilderUIManager.Instance.CreateCardPreview (this.card, DeckBuilderUIManager.Instance.rightPreviewPosition, false);
					} else {
						DeckBuilderUIManager.Instance.CreateCardPreview (this.card, DeckBuilderUIManager.Instance.leftPreviewPosition, false);
					}
				} else {
					DeckBuilderUIManager.Instance.CreateCardPreview (this.card, DeckBuilderUIManager.Instance.rightPreviewPosition, false);
				}
			}
		}
		// Runs after a double tap as well, because Destroy removes the row only at the end of the
		// frame.
		lastTapTime = Time.time;
		InitialTouchTimne = Time.time;
	}

	public void UpdateCardInfo ()
	{
		// Type ids 0, 1 and 2 each fill a different layout; any other id leaves the row unchanged.
		switch (this.card.cardTypeId) {
		case 0:
			cardNameText.text = CustomLocalization.Instance.GetText(this.card.GetStringProperty ("Family"));

			cardBottomText.text = CustomLocalization.Instance.GetText(this.card.GetStringProperty ("BottomText"));

			if (!string.IsNullOrEmpty (this.card.GetStringProperty ("SecondaryName"))) {
				// Each space becomes a line break before the localization lookup, so "A B C" is
				// looked up as "A\nB\nC".
				var nameParts = this.card.GetStringProperty ("SecondaryName").Split (" ");
				var secondaryName = nameParts[0];

				for (int i = 1; i < nameParts.Length; i++) {
					secondaryName += "\n" + nameParts[i];
				}

				cardSecondaryNameText.text = CustomLocalization.Instance.GetText(secondaryName);

				cardSecondaryNameText.gameObject.SetActive (true);
			} else {
				cardSecondaryNameText.gameObject.SetActive (false);
			}

			var collectionname = this.card.GetStringProperty ("SerieName");
			pictureSprite.sprite = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Sprites/" + collectionname + "/{0}", this.card.GetStringProperty ("Picture")));
			BottomBorderSprite.sprite = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Sprites/" + collectionname + "/{0}", this.card.GetStringProperty ("BottomBorder")));
			// For the three listed series, the suffix "-Genesis" is removed so they share the
			// background folder of their base series. For example, "X-Genesis" loads from
			// "Backgrounds/X".
			if(collectionname == "Ultraman-Genesis" || collectionname == "Astroboy-Genesis" || collectionname == "CryptoNinja-Genesis")
			{
                var baseSerieName = collectionname.Replace("-Genesis", "");
				backgroundSprite.sprite = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Backgrounds/" + baseSerieName + "/{0}", this.card.GetStringProperty ("Background")));
			}
			else
			{
				backgroundSprite.sprite = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Backgrounds/" + collectionname + "/{0}", this.card.GetStringProperty ("Background")));
			}
			

			if (!string.IsNullOrEmpty (this.card.GetStringProperty ("IconBorder"))) {
				var borderSprite = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Sprites/" + collectionname + "/{0}", this.card.GetStringProperty ("IconBorder")));

				iconBorderSpriteMana.sprite = borderSprite;
				iconBorderSpriteAttack.sprite = borderSprite;
				iconBorderSpriteHealth.sprite = borderSprite;
			} else {
				// Without an IconBorder property, all three border images are hidden instead of
				// keeping the prefab's sprite.
				iconBorderSpriteMana.gameObject.SetActive (false);
				iconBorderSpriteAttack.gameObject.SetActive (false);
				iconBorderSpriteHealth.gameObject.SetActive (false);
			}


			// Any series name containing "Genesis" uses the Genesis circles and sign, not only the
			// three listed names above.
			if (collectionname.Contains ("Genesis")) {
				iconSpriteMana.sprite = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Circles/Genesis/{0}", "Green"));
				iconSpriteAttack.sprite = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Circles/Genesis/{0}", "Blue"));
				iconSpriteHealth.sprite = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Circles/Genesis/{0}", "Pink"));
				genesisCardSignImage.gameObject.SetActive (true);
			} else {
				iconSpriteMana.sprite = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Circles/Normal/{0}", "Green"));
				iconSpriteAttack.sprite = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Circles/Normal/{0}", "Blue"));
				iconSpriteHealth.sprite = Resources.Load<Sprite>(string.Format("Images/Cards/Creature/Circles/Normal/{0}", "Pink"));
				genesisCardSignImage.gameObject.SetActive (false);
			}


			// stats[0] is shown as attack and stats[1] as defence, so type-0 cards need at least
			// two stats.
			cardAttackText.text = this.card.stats[0].effectiveValue.ToString ();
			cardDefenceText.text = this.card.stats[1].effectiveValue.ToString ();
			pictureSprite.transform.localPosition = new Vector3(0,-4,0);

			// Only the first PayResourceCost is shown. If there is none, the cost text keeps its
			// previous value.
			var cost = this.card.costs.Find (x => x is PayResourceCost);
			if (cost != null) {
				int resourceCost = (cost as PayResourceCost).value;

				cardCostText.text = resourceCost.ToString ();
			}
			break;

		case 1:

			CardAttackobject.SetActive (false);
			CardDefenceObject.SetActive (false);
			CardBodyObject.SetActive (true);

			// Spell rows show Family in the body text and take the title from the card's name,
			// unlike the other two types.
			bodyText.text = this.card.GetStringProperty ("Family");

			cardNameText.text = CustomLocalization.Instance.GetText(this.card.name);

			cardBottomText.text = CustomLocalization.Instance.GetText(this.card.GetStringProperty ("BottomText"));
			pictureSprite.sprite = Resources.Load<Sprite>(string.Format("Images/Cards/Spell/Sprites/{0}", this.card.GetStringProperty ("Picture")));
			pictureSprite.transform.localPosition = new Vector3(0,-4,0);

			var costNew = this.card.costs.Find (x => x is PayResourceCost);

			if (costNew != null) {
				int resourceCost = (costNew as PayResourceCost).value;

				cardCostText.text = resourceCost.ToString ();
			}
			break;

		case 2:

		CardAttackobject.SetActive (false);
			cardNameText.text = CustomLocalization.Instance.GetText(this.card.GetStringProperty ("Family"));

			cardBottomText.text = CustomLocalization.Instance.GetText(this.card.GetStringProperty ("BottomText"));
			pictureSprite.sprite = Resources.Load<Sprite>(string.Format("Images/Cards/Ability/Sprites/{0}", this.card.GetStringProperty ("Picture")));
			backgroundSprite.sprite = Resources.Load<Sprite>(string.Format("Images/Cards/Ability/Backgrounds/{0}", this.card.GetStringProperty ("Background")));
			// This type hides the attack object and shows its only stat, stats[0], in the defence
			// field.
			cardDefenceText.text = this.card.stats[0].effectiveValue.ToString ();
			pictureSprite.transform.localPosition = new Vector3(0,-4,0);
			var cost1 = this.card.costs.Find (x => x is PayResourceCost);
			if (cost1 != null) {
				int resourceCost = (cost1 as PayResourceCost).value;

				cardCostText.text = resourceCost.ToString ();
			}

				// The second child of the name text's parent is shown only when the loaded
				// background sprite has this exact name.
				if(backgroundSprite.sprite.name == "TREEHAYATA")
				{
					cardNameText.transform.parent.GetChild(1).gameObject.SetActive(true);
				}
				else
				{
					cardNameText.transform.parent.GetChild(1).gameObject.SetActive(false);
				}
			break;
		}
	}
}
