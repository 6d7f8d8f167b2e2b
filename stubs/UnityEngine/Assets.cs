// Stands in for the Unity engine: physics colliders (for mouse input only), text, audio, assets,
// Resources, Application and WWW (a real HTTP GET).
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider { }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D { }

    public class TextMesh : Component
    {
        public string text;
    }

    public class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }
    }

    /// <summary>Plays nothing: a clip that is played stays playing until it is stopped or paused.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        bool playing, paused;
        public bool isPlaying { get { return playing && !paused; } }
        public void Play() { playing = true; paused = false; }
        public void Stop() { playing = false; paused = false; }
        public void Pause() { paused = true; }
        public void UnPause() { paused = false; }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T so = (T)Activator.CreateInstance(typeof(T), true);
            so.name = "";
            return so;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }
        public TextAsset(string text) { this.text = text; }
    }

    /// <summary>
    /// Hands out the assets that the host registered with Engine.AddResource, and text files under
    /// the program's Resources/ folder (any extension) as TextAssets.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            if (Engine.resources.TryGetValue(path, out Object asset)) return asset as T;
            if (typeof(T) != typeof(TextAsset) && typeof(T) != typeof(Object)) return null;
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(full) } as T;
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    /// <summary>Set by the host; each new run starts from the defaults.</summary>
    public static class Application
    {
        public static NetworkReachability internetReachability { get; set; }
        public static string persistentDataPath { get; set; }

        internal static void Reset()
        {
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            persistentDataPath = Path.Combine(Path.GetTempPath(), "persistent");
        }
    }

    /// <summary>A real HTTP GET; a coroutine that yields it goes on once it is done.</summary>
    public class WWW : IDisposable
    {
        static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        Task<(string text, string error)> request;

        public WWW(string url) { request = Get(url); }

        static async Task<(string, string)> Get(string url)
        {
            try
            {
                HttpResponseMessage response = await client.GetAsync(url).ConfigureAwait(false);
                string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                return response.IsSuccessStatusCode ? (body, null) : (body, (int)response.StatusCode + " " + response.ReasonPhrase);
            }
            catch (Exception e)
            {
                return ("", e.Message);
            }
        }

        public bool isDone { get { return request.IsCompleted; } }
        public string text { get { return request.Result.text; } }
        public string error { get { return request.Result.error; } }
        /// <summary>The request holds no native resources here, so there is nothing to free.</summary>
        public void Dispose() { }
    }
}
