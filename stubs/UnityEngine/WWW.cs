// Stand-in for Unity's WWW: there is no network; every request is done at once with an error.
namespace UnityEngine
{
    public class WWW : System.IDisposable
    {
        public WWW(string url)
        {
            this.url = url;
        }

        public string url { get; private set; }
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        public string error { get { return "no network"; } }
        public string text { get { return ""; } }
        public byte[] bytes { get { return new byte[0]; } }

        // Like the engine after a failed download: a small placeholder texture.
        public Texture2D texture { get { return new Texture2D(8, 8); } }

        public void Dispose() { }
    }
}
