using System.Collections.Generic;

/// <summary>Reply of item/v2/get-tcg-version: entry 0 is the current release.</summary>
public class GetVersion
{
    public VersionList data;

    public class VersionList
    {
        public List<Version> version = new List<Version>();
    }

    public class Version
    {
        public string name;
        public bool isMaintenance;
        public bool forceUpdateRestricted;
    }
}
