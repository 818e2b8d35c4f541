namespace Your.Namespace.Here.UniqueStringHereToAvoidNamespaceConflicts.Grids
{
	// Your custom item class
	public class MyGridItemModel
	{
		/// <summary>
		/// The cell configures itself from this reference each time it is bound.
		/// </summary>
		public PlaceholderModel placeholderModel;
    }
}
