/*
 * Response wrapper holding a message and a list of battle entries.
 */
using System.Collections.Generic;
namespace TCGServerClasses;
public class GetBattlesDetails
{
	public List<GetUserBattleDetails> data;

	public string msg;
}
