using Com.TheFallenGames.OSA.CustomAdapters.GridView;

namespace Your.Namespace.Here.UniqueStringHereToAvoidNamespaceConflicts.Grids
{
	public class MyGridItemViewsHolder : CellViewsHolder
	{
		public PlaceholderLibraryCardItem item;

		// Retrieving the views from the item's root GameObject
		public override void CollectViews()
		{
			base.CollectViews();

			// If views has no PlaceholderLibraryCardItem, item stays null and ConfigureCell in the
			// adapter throws.
			item = views.GetComponent<PlaceholderLibraryCardItem>();
		}
	}
}
