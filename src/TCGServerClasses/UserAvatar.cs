/*
 * Serializable avatar entry pairing an avatar_index number with a name.
 */
using System;
namespace TCGServerClasses;
[Serializable]
public class UserAvatar
{
	public int avatar_index;

	public string name;
}
