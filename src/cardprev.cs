/*
 * Holds inspector-set references to a card preview's images, name, attack, defense and bottom
 * texts, border and masking object.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class cardprev : MonoBehaviour
{
  public Image backgroundSprite;
  public Image pictureSprite;
  public TextMeshProUGUI nameText;
  public Image attackSprite;
  public TextMeshProUGUI attackText;
  public Image defenseSprite;
  public TextMeshProUGUI defenseText;
  public TextMeshProUGUI bottomText;
  public GameObject maskingimage;
  public Image BottomBorderSprite;

}
