/// <summary>League groups in the leaderboard's order (group id - 1); each name is its text key.</summary>
public enum GameLeaguesNameByGroup { Trial, Bronze, Silver, Gold, Pink, Diamond }
