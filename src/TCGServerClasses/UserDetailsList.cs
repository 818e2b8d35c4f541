/*
 * A count field and a list of UserDetailsData rows.
 */
using System;
using System.Collections.Generic;
namespace TCGServerClasses;
[Serializable]
public class UserDetailsList
{
	public int count;

	public List<UserDetailsData> rows;
}
