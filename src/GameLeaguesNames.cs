/// <summary>
/// The league names the server uses, without their spaces ("Bronze 1" is Bronze1), in ladder order.
/// </summary>
public enum GameLeaguesNames
{
    Trial,
    Bronze1, Bronze2, Bronze3,
    Silver1, Silver2, Silver3,
    Gold1, Gold2, Gold3,
    Pink1, Pink2, Pink3,
    Diamond1, Diamond2, Diamond3
}
