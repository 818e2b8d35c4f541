namespace CCGKit
{
    /// <summary>
    /// Holds fixed information strings, set once when the class is first used.
    /// </summary>
    public static class CCGKitInfo
    {
        public static readonly string version = "1.5.2";

        public static readonly string copyright = "Copyright (C) 2016-2021 dalnora. All rights reserved.";
    }
}
