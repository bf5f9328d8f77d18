using System;

namespace Common
{
    [Serializable]
    public class AdsPack
    {
        public string bannerId;
        public string interstitialId;
        public string videoRewardId;
        public string nativeId;
    }
}
