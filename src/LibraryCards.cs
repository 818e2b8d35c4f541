/*
 * Serializable record that pairs a card with a removed amount and a placeholder count, all set
 * together by the constructor.
 */
using System;

[Serializable]
public class LibraryCards
{
   public CCGKit.Card card;
   public int removedAmount;
    public int placeholderCount;
    
    #region Constructor
    public LibraryCards(CCGKit.Card card, int removedAmount , int placeholderCount)
    {
        this.card = card;
        this.removedAmount = removedAmount;
        this.placeholderCount = placeholderCount;
    }
    #endregion

}
