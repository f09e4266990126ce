// Stands in for the Unity engine: resources, audio, animation, images and 2D trigger colliders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<Type, string> extensions = new Dictionary<Type, string>
        {
            [typeof(TextAsset)] = ".json",
            [typeof(AudioClip)] = ".wav",
            [typeof(Sprite)] = ".png"
        };

        public static T Load<T>(string path) where T : Object, new()
        {
            // A type missing from the extension table throws KeyNotFoundException in this stub,
            // whereas Unity's Resources.Load accepts any asset type.
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extensions[typeof(T)]);
            if (!File.Exists(file))
            {
                return null;
            }
            var asset = new T { name = Path.GetFileName(path) };
            if (asset is TextAsset text)
            {
                text.text = File.ReadAllText(file);
            }
            return asset;
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    // There is no sound device here: the source keeps the state that a player would hear.
    public class AudioSource : Behaviour
    {
        AudioClip current;
        public float volume = 1;

        public bool isPlaying { get; private set; }

        // A new clip stops the one playing, as in Unity.
        public AudioClip clip
        {
            get => current;
            set
            {
                isPlaying &= value == current;
                current = value;
            }
        }

        public void Play()
        {
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public bool Play()
        {
            // Always reports true in this stub, while Unity returns false when the component has
            // no animation to play.
            return isPlaying = true;
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        // The radius grows with the larger of the object's x and y scales.
        internal bool Overlaps(CircleCollider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            float dx = a.x - b.x, dy = a.y - b.y;
            return MathF.Sqrt(dx * dx + dy * dy) < Reach + other.Reach;
        }

        float Reach => radius * MathF.Max(MathF.Abs(transform.lossyScale.x), MathF.Abs(transform.lossyScale.y));
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
