// Stand-in for the game engine's visual and audio components (UnityEngine): an orthographic
// Camera with real screen, world and viewport maths, and renderers, materials, sprites, textures,
// particles, animator, audio and canvas parts that keep their state. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    /// <summary>An orthographic camera looking down z; its centre is its transform's world position.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Color backgroundColor = Color.black;

        public float aspect => (float)Screen.width / Screen.height;

        public static Camera main
        {
            get
            {
                foreach (Camera c in StandIn.FindAll<Camera>())
                    if (c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        public Vector3 WorldToViewportPoint(Vector3 world)
        {
            Vector3 c = transform.position;
            return new Vector3((world.x - c.x) / (2f * orthographicSize * aspect) + 0.5f, (world.y - c.y) / (2f * orthographicSize) + 0.5f, world.z - c.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 v = WorldToViewportPoint(world);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (screen.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect,
                               c.y + (screen.y / Screen.height - 0.5f) * 2f * orthographicSize,
                               c.z + screen.z);
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material(string name) { this.name = name; }
    }

    public class Sprite : Object { }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public static class ImageConversion
    {
        /// <summary>A PNG file of the texture's size; the stand-in's textures hold no pixels, so it is transparent.</summary>
        public static byte[] EncodeToPNG(this Texture2D tex)
        {
            int w = Math.Max(1, tex.width), h = Math.Max(1, tex.height);
            var raw = new MemoryStream();
            var row = new byte[1 + w * 4];
            for (int y = 0; y < h; y++) raw.Write(row, 0, row.Length);
            var packed = new MemoryStream();
            using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true)) raw.WriteTo(z);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new byte[13];
            WriteInt(header, 0, w);
            WriteInt(header, 4, h);
            header[8] = 8;
            header[9] = 6;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void Chunk(Stream s, string type, byte[] data)
        {
            var len = new byte[4];
            WriteInt(len, 0, data.Length);
            s.Write(len, 0, 4);
            byte[] body = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++) body[i] = (byte)type[i];
            Array.Copy(data, 0, body, 4, data.Length);
            s.Write(body, 0, body.Length);
            var crc = new byte[4];
            WriteInt(crc, 0, (int)Crc32(body));
            s.Write(crc, 0, 4);
        }

        private static uint Crc32(byte[] data)
        {
            uint c = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                c ^= b;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            return ~c;
        }

        private static void WriteInt(byte[] buf, int at, int v)
        {
            buf[at] = (byte)(v >> 24);
            buf[at + 1] = (byte)(v >> 16);
            buf[at + 2] = (byte)(v >> 8);
            buf[at + 3] = (byte)v;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public Material sharedMaterial;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class TrailRenderer : Renderer
    {
        public float startWidth = 1f;

        public void Clear() { }
    }

    public class ParticleSystemRenderer : Renderer { }

    /// <summary>Particles as positions only: Play emits the system's count at its position; nothing moves them but the game.</summary>
    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position { get; set; }
        }

        public struct MinMaxGradient
        {
            public Color color;

            public MinMaxGradient(Color color) { this.color = color; }

            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }

        /// <summary>A view of the system's settings: what is set on a copy is set on the system.</summary>
        public struct MainModule
        {
            internal ParticleSystem system;

            public int maxParticles { get => system.maxParticlesValue; set => system.maxParticlesValue = value; }
            public MinMaxGradient startColor { get => system.startColorValue; set => system.startColorValue = value; }
        }

        internal int maxParticlesValue = 1000;
        internal MinMaxGradient startColorValue = Color.white;
        private readonly List<Particle> particles = new List<Particle>();

        public MainModule main => new MainModule { system = this };
        public bool isPlaying { get; private set; }

        public void Play() => Play(true);

        public void Play(bool withChildren)
        {
            isPlaying = true;
            particles.Clear();
            for (int i = 0; i < maxParticlesValue && i < 1000; i++) particles.Add(new Particle { position = transform.position });
        }

        public int GetParticles(Particle[] buffer)
        {
            int n = Math.Min(buffer.Length, particles.Count);
            for (int i = 0; i < n; i++) buffer[i] = particles[i];
            return n;
        }

        public void SetParticles(Particle[] buffer, int size)
        {
            particles.Clear();
            for (int i = 0; i < size && i < buffer.Length; i++) particles.Add(buffer[i]);
        }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
    }

    public class AudioClip : Object { }

    /// <summary>Plays nothing; it keeps every clip it was asked to play, in order, where a test can read them.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;

        /// <summary>The clips this source played while enabled, in order.</summary>
        public readonly List<AudioClip> Played = new List<AudioClip>();

        public bool isPlaying { get; private set; }

        public void Play()
        {
            if (!isActiveAndEnabled) return;
            isPlaying = clip != null;
            if (clip != null) Played.Add(clip);
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (isActiveAndEnabled && clip != null) Played.Add(clip);
        }

        public void Stop() => isPlaying = false;
    }



    public class Canvas : Behaviour { }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
        public bool interactable = true;
    }

    public class CanvasRenderer : Component
    {
        private float alpha = 1f;

        public float GetAlpha() => alpha;
        public void SetAlpha(float alpha) => this.alpha = alpha;
    }

    public static class Social
    {
        internal static readonly SocialPlatforms.LocalUser user = new SocialPlatforms.LocalUser();

        public static SocialPlatforms.ILocalUser localUser => user;

        /// <summary>Shows the active platform's board; with none signed in there is nothing to show.</summary>
        public static void ShowLeaderboardUI() => SocialPlatforms.LocalUser.ShowBoard?.Invoke(null);
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
    }

    internal sealed class LocalUser : ILocalUser
    {
        /// <summary>Set by the sign-in platform that is active; shows a board by id (null: the default one).</summary>
        internal static Action<string> ShowBoard;

        public bool authenticated { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Scene loading; the game imports the namespace but loads no scene, so nothing is here.</summary>
    public static class SceneManager { }
}
