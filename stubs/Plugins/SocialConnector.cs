// Stand-in for the SocialConnector plug-in (the phone's share sheet), which is not available here:
// it records what was shared, where the host and tests can read it.
using System.Collections.Generic;

namespace SocialConnector
{
    public static class SocialConnector
    {
        /// <summary>Every share: (text, url, imagePath).</summary>
        public static readonly List<(string text, string url, string imagePath)> Shared = new List<(string, string, string)>();

        public static void Share(string text, string url = null, string textureUrl = null) => Shared.Add((text, url, textureUrl));
    }
}
