/*
 * Shows mana as text out of ten and fades the first child sprite of each icon in or out over half
 * a second.
 */
using DG.Tweening;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlayerManaBar : MonoBehaviour
{
	public TextMeshPro manaText;

	public List<GameObject> manaIcons;

	public void SetMana(int mana)
	{
		manaText.text = mana.ToString()+"/10";

		for (int i = 0; i < manaIcons.Count; i++)
		{
			// Icons whose index is below mana light up, so mana 3 lights icons 0 to 2.
			if (i < mana)
			{
				manaIcons[i].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().DOFade(1, 0.5f);
			}
			else
			{
				manaIcons[i].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().DOFade(0, 0.5f);
			}
		}
	}
}
