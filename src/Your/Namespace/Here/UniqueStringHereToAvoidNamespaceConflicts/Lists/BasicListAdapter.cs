using System.Collections;
using System.Collections.Generic;
using Com.TheFallenGames.OSA.Core;
using Com.TheFallenGames.OSA.CustomParams;
using Com.TheFallenGames.OSA.DataHelpers;
using UnityEngine;

namespace Your.Namespace.Here.UniqueStringHereToAvoidNamespaceConflicts.Lists
{
    // There are 2 requirements for this class:
    //	1) Notify the base whenever your data (List<MyListItemModel>) changes
    //	2) Implement CreateViewsHolder and UpdateViewsHolder
    public class BasicListAdapter : OSA<BaseParamsWithPrefab, MyListItemViewsHolder>
    {
        /// <summary>
        /// Null until Start runs; the item methods below need Start to have happened.
        /// </summary>
        public SimpleDataHelper<MyListItemModel> Data { get; private set; }



        // Params must be initialized at this point.
        protected override void Start()
		{
			// Initialize the data helper:
			Data = new SimpleDataHelper<MyListItemModel>(this);
			
			base.Start();
		}


		// Needed so that derived adapters can have their own views holder type
		protected override MyListItemViewsHolder CreateViewsHolder(int itemIndex)
		{
			// itemIndex is passed to Init, so the new holder starts bound to that position.
			var instance = new MyListItemViewsHolder();

			// Using current params only for initialization of a base type that's unaware of their potential derived types
			instance.Init(_Params.ItemPrefab, _Params.Content, itemIndex, true, true);

			return instance;
		}


		// We don't need to do anything at this phase, so it's left blank
		protected override void UpdateViewsHolder(MyListItemViewsHolder newOrRecycled)
		{
		}



		/// <summary>
		/// index must lie between 0 and the current count.
		/// </summary>
		public void AddItemsAt(int index, IList<MyListItemModel> items)
		{
			// Your data might differ on a per-adapter-instance basis, so this part will vary
			Data.InsertItems(index, items, false);
		}

		public void RemoveItemsFrom(int index, int count)
		{
			Data.RemoveItems(index, count, false);
		}

		/// <summary>
		/// Replaces the whole list in one step instead of removing and re-adding items.
		/// </summary>
		public void SetItems(IList<MyListItemModel> items)
		{
			Data.ResetItems(items, false);
		}



		private void RetrieveDataAndUpdate(int count)
		{
			StartCoroutine(FetchMoreItemsFromDataSourceAndUpdate(count));
		}

		// Create the models and set the items count accordingly
		IEnumerator FetchMoreItemsFromDataSourceAndUpdate(int count)
		{
			// Wait 0.5 seconds before creating the items
			yield return new WaitForSeconds(.5f);

			// Create the requested items
			MyListItemModel[] newItems = new MyListItemModel[count];

			OnDataRetrieved(newItems);
		}

		// This is called by the FetchMoreItemsFromDataSourceAndUpdate's coroutine, when the items have been created
		void OnDataRetrieved(MyListItemModel[] newItems)
		{
			// Appends after the existing items rather than replacing them, unlike the grid
			// adapter's OnDataRetrieved.
			Data.InsertItemsAtEnd(newItems);
		}
	}
}
