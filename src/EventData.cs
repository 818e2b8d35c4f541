using System;

/// <summary>
/// The envelope of every event sent between server and clients: the message's JSON in obj, the
/// event code and the sequence number.
/// </summary>
[Serializable]
public class EventData
{
    public string obj;

    public int eventcode;

    public int eventSquenceId;

    public bool IsMaster;
}
