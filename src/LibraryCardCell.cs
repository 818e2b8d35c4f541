/*
 * A library-card scroll cell that is handed a card type and library card pair with its index.
 */
using System;
using CCGKit;
using PolyAndCode.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LibraryCardCell : MonoBehaviour, ICell
{
    public void ConfigureCell(Tuple<CCGKit.CardType, LibraryCards> cellInfo, int cellIndex)
    {
    }
}
