/// <summary>What a deck builder filter toggle filters by.</summary>
public enum ToogleType { ElementType, ClassType, SupportType }
