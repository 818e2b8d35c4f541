/*
 * Fills a recycled scroll cell with a contact's name and keeps which contact and index it now
 * shows.
 */
using UnityEngine;
using PolyAndCode.UI;
using UnityEngine.UI;

public class CellTest : MonoBehaviour, ICell
{

    public Text nameLabel;

    private ContactInfoTest _contactInfo;
    private int _cellIndex;

    public void ConfigureCell(ContactInfoTest contactInfo, int cellIndex)
    {
        _cellIndex = cellIndex;
        _contactInfo = contactInfo;
        nameLabel.text = contactInfo.Name;
    }
}
