// Stand-in for Unity's engine (not rebuilt): camera/screen maths and components that only record state (render, audio, animation).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// Fixed at 720 by 1280 unless set, whereas Unity reports the real screen size.
        /// </summary>
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; } = true;

        public static Camera main
        {
            get
            {
                foreach (var c in EngineHost.cameras)
                    if (!c.destroyed && c.enabledField && c.go.CompareTag("MainCamera") && c.go.activeInHierarchy) return c;
                return null;
            }
        }

        float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

        /// <summary>
        /// Maps as an unrotated orthographic camera looking along +z even when orthographic is
        /// false. Unity applies the camera's real projection and rotation.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float u = UnitsPerPixel;
            return new Vector3(c.x + (position.x - Screen.width / 2f) * u, c.y + (position.y - Screen.height / 2f) * u, c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float u = UnitsPerPixel;
            return new Vector3((position.x - c.x) / u + Screen.width / 2f, (position.y - c.y) / u + Screen.height / 2f, position.z - c.z);
        }
    }

    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;
        public string lastState { get; private set; }
        public int playCount { get; private set; }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        /// <summary>
        /// Only records the state name and counts calls; unlike Unity, nothing is animated.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) { lastState = stateName; playCount++; }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; } = Vector2.one;
    }

    public class Renderer : Component
    {
        bool on = true;
        Material mat;
        public bool enabled { get { return on; } set { on = value; } }
        public Material sharedMaterial { get { return mat ?? (mat = new Material()); } set { mat = value; } }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
    }

    public sealed class SpriteRenderer : Renderer
    {
        Color col = Color.white;
        Sprite spr;
        public Color color { get { return col; } set { col = value; } }
        public Sprite sprite { get { return spr; } set { spr = value; } }
    }

    public sealed class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[0];
        public float startWidth, endWidth;
        public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetPosition(int index, Vector3 position) { if (index >= 0 && index < positions.Length) positions[index] = position; }
    }

    public sealed class ParticleSystem : Component
    {
        public float startSize { get; set; } = 1f;
        public float time { get; set; }
        public bool isPlaying { get; private set; }
        public int playCount { get; private set; }
        public void Play() { isPlaying = true; playCount++; }
        public void Stop() { isPlaying = false; }
        public void Clear() { }
    }

    public sealed class AudioClip : Object { }
    public sealed class Font : Object { }
    public sealed class Sprite : Object { }
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        internal byte[] data;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public bool LoadImage(byte[] bytes)
        {
            // Returns true for any non-empty bytes and reads only a PNG header's size. Unity
            // decodes the image and returns false for data it cannot read.
            if (bytes == null || bytes.Length == 0) return false;
            data = (byte[])bytes.Clone();
            // PNG: width and height are the big-endian ints at bytes 16..23 (IHDR)
            if (bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
            {
                width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
                height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
            }
            return true;
        }
        public byte[] EncodeToPNG() { return data == null ? new byte[0] : (byte[])data.Clone(); }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }
        public AudioClip lastPlayed { get; private set; }
        public int playCount { get; private set; }
        public void Play() { isPlaying = true; lastPlayed = clip; playCount++; Heard(clip); }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale) { lastPlayed = clip; playCount++; Heard(clip); }
        void Heard(AudioClip c) { if (c != null) EngineHost.Print("Sound: " + c.name + (mute ? " (muted)" : "")); }
    }
}
