/*
 * Serializable record pairing a card series with a Toggle and a deck-available flag.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class SerieOfttogle
{
    public CardSerie cardSerie;
    public Toggle toogle;
    public bool isDeckAvailable;
}
