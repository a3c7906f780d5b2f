// Stands in for UnityEngine.WWW: there is no network here, so the download yields no texture.
using System;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        public WWW(string url) { }
        public Texture2D texture => null;
        public void Dispose() { }
    }
}
