/*
 * Serializable ad configuration: a placement holds enable, style, load-type and interval settings
 * plus an array of network keys. Each key carries a priority, weight and style, and two helpers
 * compare its network code with ADNetworkType values.
 */
using UnityEngine;

namespace DraviVik {
	[System.Serializable]
    public class AdPositionConfig
    {
        public int enable = 0;
        public int style = 0;
        public int load_type = 0;
        public int display_interval = 0;
        public AdKeyConfig[] ads;
    }

    [System.Serializable]
    public class AdKeyConfig
    {
        public int ad_network = 0;
        public string key;
        public int priority = 0;

        public int weight = 0;

        public int key_style = 0;

        /// <summary>
        /// The constructor leaves weight and key_style at 0.
        /// </summary>
        public AdKeyConfig(int network, string key, int priority)
        {
            this.ad_network = network;
            this.key = key;
            this.priority = priority;
        }

        public bool IsFaceBook()
        {
            return ad_network == (int)ADNetworkType.AudienceNetwork;
        }

        public bool IsAdmob()
        {
            return ad_network == (int)ADNetworkType.Admob;
        }
    }

}
