using System;

namespace Common
{
    /// <summary>
    /// The ad unit ids of each platform.
    /// </summary>
    [Serializable]
    public class AdsFlatform
    {
        public AdsPack android;
    }
}
