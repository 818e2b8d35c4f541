/*
 * Series reference carrying only its id, as nested in battle entries.
 */
namespace TCGServerClasses;
public class SeriesDetail
{
	public int id;
}
