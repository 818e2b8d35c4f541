/*
 * Recolors a row's four text labels whenever its toggle changes: white while on, black while off.
 */
using UnityEngine;
using UnityEngine.UI;
namespace DanielLochner.Assets.SimpleScrollSnap;
public class FileUI : MonoBehaviour
{
	[SerializeField]
	private Toggle toggle;
	[Space]
	[SerializeField]
	private Text nameText;
	[SerializeField]
	private Text dateModifiedText;
	[SerializeField]
	private Text sizeText;
	[SerializeField]
	private Text kindText;
	private void Awake()
	{
		// Registered once in Awake, so colors follow later toggle changes only, not the toggle's
		// starting state.
		toggle.onValueChanged.AddListener(delegate(bool isOn)
		{
			nameText.color = dateModifiedText.color = sizeText.color = kindText.color = isOn ? Color.white : Color.black;
		});
	}
}
