/*
 * Lazily creates one shared instance and, on that first access, loads the ProjectConfig asset from
 * Resources, which the three accessors then read.
 */
using UnityEngine;


public class ProjectSetting
{
    private static ProjectSetting instance = null;
    private static ProjectConfig _config = null;

    public static ProjectSetting Singleton
    {
        get
        {
            if (instance == null)
            {
                instance = new ProjectSetting();
                // The config loads only through this getter, so the accessors need Singleton to
                // have been read first.
                _config = Resources.Load<ProjectConfig>("Project Config");
            }
            return instance;
        }

        private set { }
    }
    public bool ForceJapanese(){
      return  _config.forceJapanese;

    }
    public bool IsTestnet(){
         return  _config.IsTestnet;

    }
    public ServerType ServerStatus()
    {
        return _config.ServerStatus;
    }
}
