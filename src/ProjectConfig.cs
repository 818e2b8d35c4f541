using UnityEngine;

/// <summary>The project's build settings, the asset Resources "Project Config".</summary>
public class ProjectConfig : ScriptableObject
{
    public bool forceJapanese;
    public bool IsTestnet;
    public ServerType ServerStatus;
}
