/*
 * Supplies library card models to a recyclable scroll list and a grid adapter. DataCards holds the
 * shown models. ShowAllCards and ShowOwnCards rebuild it from LeagueManager's cards, reusing old
 * models through _dataPool before creating new ones, then push the list to the adapter.
 * GetItemCount and SetCell serve the scroll rect from that same list, and ClearData and AddItem
 * let other code fill it directly.
 */
using System.Collections.Generic;
using CCGKit;
using frame8.Logic.Misc.Visual.UI.MonoBehaviours;
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using PolyAndCode.UI;
using UnityEngine;
using Your.Namespace.Here.UniqueStringHereToAvoidNamespaceConflicts.Grids;

/// <summary>
/// A high execution order makes this script's callbacks run after those of scripts with lower
/// orders.
/// </summary>
[DefaultExecutionOrder(1000)]
public class LibraryCardRecyclableDataSource : MonoBehaviour, IRecyclableScrollRectDataSource
{
    #region Singleton Pattern

    public static LibraryCardRecyclableDataSource Singleton;

    #endregion

    public List<PlaceholderModel> listData = new List<PlaceholderModel>();
    public List<PlaceholderModel> DataCards = new List<PlaceholderModel>();

    private List<PlaceholderModel> _dataPool = new List<PlaceholderModel>();

    [SerializeField] private RecyclableScrollRect recyclableScrollRect;
    [SerializeField] private LibraryCardGridAdapter adapterLibraryCard;

    private bool hasInitialized;

    /// <summary>
    /// The first instance becomes Singleton; any later one destroys its own object.
    /// </summary>
    private async void Awake()
    {
        if (Singleton == null)
        {
            Singleton = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }


    public int GetItemCount()
    {
        return DataCards.Count;
    }

    /// <summary>
    /// Cells that are not PlaceholderLibraryCardItem are left untouched; index must lie within
    /// DataCards.
    /// </summary>
    public void SetCell(ICell cell, int index)
    {
        var item = cell as PlaceholderLibraryCardItem;

        if (item != null)
        {
            item.ConfigureCell(DataCards[index], index);
        }
    }

    public void InitializeListItems()
    {
        // Sends DataCards to the adapter once; later calls return at once.
        if (hasInitialized) return;


        adapterLibraryCard.RetrieveDataAndUpdate(DataCards);
        hasInitialized = true;
    }

    public void ResetLibraryCards()
    {
        foreach (var model in DataCards)
        {
            model.Reset();
        }
    }

    public void ResetLibraryCardScrollrect()
    {
        // A normalized position of 1 puts the vertical scrollbar at the top.
        adapterLibraryCard.Parameters.Scrollbar.gameObject.GetComponent<ScrollbarFixer8>()
            .SetVerticleNormalizedPosition(1);
    }

    #region ShowCards

    public void ShowAllCards()
    {
        // PlayerPrefs gives 0 for an unset key, which UpdateModel treats as the rule without a
        // league mana cap.
        var shouldLockCards = PlayerPrefs.GetInt("ShouldLockCards");

        // Current models move to the pool and are taken from its end, so nothing shifts; with 10
        // pooled models and 12 league cards, 10 are updated and 2 created.
        _dataPool.AddRange(DataCards);
        DataCards.Clear();

        foreach (var cellInfo in LeagueManager.Instance.DataCards)
        {
            if (_dataPool.Count > 0)
            {
                var placeholder = _dataPool[_dataPool.Count - 1];
                _dataPool.RemoveAt(_dataPool.Count - 1);

                placeholder.UpdateModel(cellInfo, shouldLockCards, false);
                DataCards.Add(placeholder);
            }
            else
            {
                DataCards.Add(new PlaceholderModel(cellInfo, shouldLockCards, false));
            }
        }

        adapterLibraryCard.RetrieveDataAndUpdate(DataCards);
    }

    public void ShowOwnCards(bool isTrialDeck)
    {
        var shouldLockCards = PlayerPrefs.GetInt("ShouldLockCards");

        // Unlike ShowAllCards, the pool is emptied first, so only the models now shown are reused.
        _dataPool.Clear();

        _dataPool.AddRange(DataCards);
        DataCards.Clear();

        foreach (var cellInfo in LeagueManager.Instance.DataCards)
        {
            if (_dataPool.Count > 0)
            {
                var placeholder = _dataPool[_dataPool.Count - 1];
                _dataPool.RemoveAt(_dataPool.Count - 1);

                placeholder.UpdateModel(cellInfo, shouldLockCards, isTrialDeck);

                // Models that end up non-interactable are kept out of both DataCards and the pool.
                if (placeholder.IsButtonInteractable)
                {
                    DataCards.Add(placeholder);
                }
            }
            else
            {
                var placeholder = new PlaceholderModel(cellInfo, shouldLockCards, isTrialDeck);

                if (placeholder.IsButtonInteractable)
                {
                    DataCards.Add(placeholder);
                }
            }
        }

        Debug.LogError($"DataCards: {DataCards.Count}");
        adapterLibraryCard.RetrieveDataAndUpdate(DataCards);
    }

    #endregion

    public void ReloadData(List<PlaceholderModel> data)
    {
        // Updates are skipped while the adapter's object is inactive.
        if (adapterLibraryCard.gameObject.activeSelf)
        {
            adapterLibraryCard.RetrieveDataAndUpdate(data);
        }
    }

    public void ClearData()
    {
        DataCards.Clear();
    }

    public void AddItem(PlaceholderModel model)
    {
        DataCards.Add(model);
    }
}
