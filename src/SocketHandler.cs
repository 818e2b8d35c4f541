using System;
using BestHTTP.SocketIO3;
using UnityEngine;

/// <summary>
/// Owns the socket connection to the game server for the whole session.
/// </summary>
public class SocketHandler : Singleton<SocketHandler>
{
    private SocketManager manager;

    /// <summary>Seconds the last matchmaking took.</summary>
    public float totalTimer;

    /// <summary>
    /// Connects, sends the device id once connected, and hands the server's login reply to onLogin
    /// on the main thread.
    /// </summary>
    public void Login(Uri server, DeviceIdData device, Action<SocketLoginResponse> onLogin)
    {
        manager = new SocketManager(server);
        manager.Socket.On(SocketIOEventTypes.Connect, () => manager.Socket.Emit("login", device));
        manager.Socket.On<SocketLoginResponse>("login", onLogin);
        manager.Socket.On<Error>(SocketIOEventTypes.Error, error => Debug.LogError("Socket error : " + error));
        manager.Open();
    }

    /// <summary>Reports to the server whether the player is online (true) or leaving (false).</summary>
    public void AnalyticsEvent(bool online) => manager?.Socket.Emit("analytics", online);

    /// <summary>Reports a match that was made: against the AI or a player, and whether private.</summary>
    public void EmitMatchSocketEvent(bool isAI, int battleId, bool isPrivate) => manager?.Socket.Emit("match", isAI, battleId, isPrivate);

    /// <summary>Reports how long the last matchmaking took (totalTimer).</summary>
    public void EmitSendAvrageMatchTimeSocketEvent() => manager?.Socket.Emit("averageMatchTime", totalTimer);

    /// <summary>Closes the connection, so the server sees the player leave.</summary>
    public void SendDisconnect()
    {
        manager?.Close();
        manager = null;
    }

    private void OnDestroy()
    {
        manager?.Close();
    }
}
