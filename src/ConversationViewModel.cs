/*
 * Serializable data shapes for a login reply received over a socket, which nests tokens, a user,
 * flags and a hash under data, and for a device record with two strings.
 */
using BestHTTP.SocketIO3;
using Newtonsoft.Json;
using System;
using UnityEngine;

[Serializable]
public class SocketLoginResponse
{
    public ResponseData data;
}

[Serializable]
public class ResponseData
{
    public string access_token;
    public string welranixToken;
    public string nftDuelToken;
    public string refresh_token;
    public User user;
    public bool restrict;
    public bool new_login;
    public string builderLoginHash;
}
[Serializable]
public class DeviceIdData
{
    public string device;
    public string type;
}
