/*
 * Holds inspector-set references to a deck card slot's glow image, its rect, its collider and its
 * CardListItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardPlaceHolderForDeckCardsRef : MonoBehaviour
{
  public Image glowBackgroudnImage;
  public RectTransform glowBackgroudnImageRT;
  public BoxCollider2D boxCollider2D;
  public CardListItem cardListItem;
}
