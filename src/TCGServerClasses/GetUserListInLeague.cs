/*
 * Response wrapper pairing a message with a counted list of user rows.
 */
using System;
using UnityEngine;
namespace TCGServerClasses;
[Serializable]
public class GetUserListInLeague
{
	[SerializeField]
	public UserDetailsList data;

	public string msg;
}
