/*
 * Response wrapper with a sucess flag, a message and one user's details.
 */
using System;
using UnityEngine;
namespace TCGServerClasses;
[Serializable]
public class GetUserDetails
{
	public bool sucess;

	[SerializeField]
	public UserDetails data;

	public string msg;
}
