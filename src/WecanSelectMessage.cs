using System;

/// <summary>
/// Tells the opponent that a selection ability is waiting for its choice.
/// </summary>
[Serializable]
public class WecanSelectMessage
{
}
