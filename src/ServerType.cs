/// <summary>Which game server a build talks to (ProjectConfig.ServerStatus).</summary>
public enum ServerType { Testnet, Mainnet }
