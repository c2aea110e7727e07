// Stand-in for the Unity engine, which cannot be had here: not the engine, only what this project calls.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Loads from Assets/Resources by path without extension. It reads only what the scripts use:
    /// a sprite's size from its PNG header, a clip's length from its WAV header, a video's length
    /// from its Y4M frames, and a text file. A loaded asset is kept until UnloadAsset.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<(string, Type), Object> loadedAssets = new Dictionary<(string, Type), Object>();

        public static T Load<T>(string path) where T : Object
        {
            if (loadedAssets.TryGetValue((path, typeof(T)), out Object kept))
            {
                return (T)kept;
            }
            string folder = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path));
            string stem = Path.GetFileName(path);
            if (!Directory.Exists(folder))
            {
                return null;
            }
            foreach (string file in Directory.GetFiles(folder, stem + ".*"))
            {
                if (Read(file, stem, typeof(T)) is T asset)
                {
                    loadedAssets[(path, typeof(T))] = asset;
                    return asset;
                }
            }
            return null;
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            Load<T>(path);
            return new ResourceRequest();
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (KeyValuePair<(string, Type), Object> pair in loadedAssets)
            {
                if (ReferenceEquals(pair.Value, assetToUnload))
                {
                    loadedAssets.Remove(pair.Key);
                    return;
                }
            }
        }

        private static Object Read(string file, string name, Type type)
        {
            string extension = Path.GetExtension(file).ToLowerInvariant();
            byte[] data = File.ReadAllBytes(file);
            if (type == typeof(Sprite) && extension == ".png")
            {
                return new Sprite(name, BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20)));
            }
            if (type == typeof(AudioClip) && extension == ".wav")
            {
                return new AudioClip(name, WavLength(data));
            }
            if (type == typeof(Video.VideoClip) && extension == ".y4m")
            {
                return new Video.VideoClip(name, Y4mLength(data));
            }
            if (type == typeof(TextAsset) && extension == ".txt")
            {
                return new TextAsset(Encoding.UTF8.GetString(data)) { name = name };
            }
            return null;
        }

        /// <summary>
        /// Walks the RIFF chunks: the data chunk's size over the format chunk's bytes per second.
        /// </summary>
        private static float WavLength(byte[] data)
        {
            int byteRate = 0;
            for (int at = 12; at + 8 <= data.Length; at += 8 + BinaryPrimitives.ReadInt32LittleEndian(data.AsSpan(at + 4)))
            {
                string id = Encoding.ASCII.GetString(data, at, 4);
                int size = BinaryPrimitives.ReadInt32LittleEndian(data.AsSpan(at + 4));
                if (id == "fmt ")
                {
                    byteRate = BinaryPrimitives.ReadInt32LittleEndian(data.AsSpan(at + 16));
                }
                else if (id == "data")
                {
                    return (float)size / byteRate;
                }
            }
            throw new InvalidDataException("WAV file has no data chunk");
        }

        /// <summary>
        /// A YUV4MPEG2 stream: a header line with the frame rate (F30:1), then frames of 4:2:0 pixels.
        /// </summary>
        private static float Y4mLength(byte[] data)
        {
            int headerEnd = Array.IndexOf(data, (byte)'\n');
            float width = 0, height = 0, rate = 0;
            foreach (string field in Encoding.ASCII.GetString(data, 0, headerEnd).Split(' '))
            {
                if (field[0] == 'W') width = float.Parse(field.Substring(1));
                if (field[0] == 'H') height = float.Parse(field.Substring(1));
                if (field[0] == 'F') rate = float.Parse(field.Substring(1).Split(':')[0]) / float.Parse(field.Split(':')[1]);
            }
            float frameBytes = "FRAME\n".Length + width * height * 3 / 2;
            return (data.Length - headerEnd - 1) / frameBytes / rate;
        }
    }
}
