namespace Your.Namespace.Here.UniqueStringHereToAvoidNamespaceConflicts.Lists
{
	// Your custom item class
	public class MyListItemModel
	{
	}
}
