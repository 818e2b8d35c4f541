/*
 * Serializable socket payloads: one holds user entries as strings, and the other holds a group id
 * with integer user ids.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SocketResponce
{
    public List<string> userList;
}

[Serializable]
public class GroupLeaveResponceRoot
{
    public int groupId;
    public List<int> userList = new List<int>();
}
