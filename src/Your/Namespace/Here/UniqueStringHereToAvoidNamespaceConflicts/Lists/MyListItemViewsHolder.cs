/*
 * List views holder that adds no views beyond what the base collects.
 */
using Com.TheFallenGames.OSA.Core;

namespace Your.Namespace.Here.UniqueStringHereToAvoidNamespaceConflicts.Lists
{
	public class MyListItemViewsHolder : BaseItemViewsHolder
	{
		public override void CollectViews()
		{
			base.CollectViews();
		}
	}
}
