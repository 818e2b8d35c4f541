using System.Collections;
using System.Collections.Generic;
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using Com.TheFallenGames.OSA.DataHelpers;
using UnityEngine;

namespace Your.Namespace.Here.UniqueStringHereToAvoidNamespaceConflicts.Grids
{
	// There are 2 requirements for this class:
	//	1) Notify the base OSA whenever your data (List<GridItems>) changes
	//	2) Implement UpdateCellViewsHolder: update the views of the items.
	//		Keep it short and don't use heavy logic here for better performance
	public class LibraryCardGridAdapter : GridAdapter<GridParams, MyGridItemViewsHolder>
	{
		/// <summary>
		/// Created in Start, so it is null until then, and the item methods below throw if called
		/// earlier.
		/// </summary>
		public SimpleDataHelper<MyGridItemModel> Data { get; private set; }



		// Parameters must be initialized at this point, but the views holders aren't
		protected override void Start()
		{
			// Initialize the data helpers
			Data = new SimpleDataHelper<MyGridItemModel>(this);

			// Calling this initializes internal data and prepares the adapter to handle item count changes
			base.Start();
		}


		// This is called anytime a cell is initialized (at start or when it's created while scrolling)
		// or recycled (when scrolling).
		protected override void UpdateCellViewsHolder(MyGridItemViewsHolder newOrRecycled)
		{
			// Never cache the model. It will be swapped out when the item is recycled
			var itemModel = Data[newOrRecycled.ItemIndex]; // NEVER CACHE THIS

			// Call this to initialize the new or recycled views holder with views based on the new model
			newOrRecycled.item.ConfigureCell(itemModel.placeholderModel, newOrRecycled.ItemIndex);
		}


		/// <summary>
		/// index must lie in 0..Count, and items must not be null, or InsertRange throws.
		/// </summary>
		public void AddItemsAt(int index, IList<MyGridItemModel> items)
		{
			// Your data might differ on a per-adapter-instance basis, so this part will vary
			Data.List.InsertRange(index, items);

			// Let the helper know that the data has been modified externally
			// This will result in a refresh/rebind of the visible views holders
			Data.NotifyListChangedExternally();
		}

		public void RemoveItemsFrom(int index, int count)
		{
			// RemoveRange throws unless the range fits; for example, index 3 with count 2 needs at
			// least 5 items.
			Data.List.RemoveRange(index, count);
			Data.NotifyListChangedExternally();
		}

		public void SetItems(IList<MyGridItemModel> items)
		{
			Data.ResetItems(items);
		}


		/// <summary>
		/// Each call starts its own coroutine. Overlapping calls each replace the whole list, and
		/// the last to finish wins.
		/// </summary>
		public void RetrieveDataAndUpdate(List<PlaceholderModel> data)
		{
			StartCoroutine(FetchMoreItemsFromDataSourceAndUpdate(data));
		}


		/// <summary>
		/// The caller's list is read only after the delay, so changes made to it in the meantime
		/// are picked up.
		/// </summary>
		IEnumerator FetchMoreItemsFromDataSourceAndUpdate(List<PlaceholderModel> data)
		{
			// Wait 0.5 seconds before building the items
			yield return new WaitForSeconds(.5f);

			// One model per placeholder, in the same order; an empty list leaves the grid empty.
			MyGridItemModel[] newItems = new MyGridItemModel[data.Count];

			for (var i = 0; i < data.Count; i++)
			{
				MyGridItemModel newItem = new MyGridItemModel()
				{
					placeholderModel = data[i]
				};

				newItems[i] = newItem;
			}

			OnDataRetrieved(newItems);
		}

		// This is called by the FetchMoreItemsFromDataSourceAndUpdate's coroutine, when the items have been built
		void OnDataRetrieved(MyGridItemModel[] newItems)
		{
			// Replace our own data, then let the helper know the list has been changed externally
			Data.List.Clear();
			// Together with the Clear above, this replaces the contents rather than appending.
			Data.List.AddRange(newItems);

			Data.NotifyListChangedExternally();
		}
	}
}
