// Stand-in for Unity's Resources: loads a file from the Resources folder beside the program.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            string l_sRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
            if (!Directory.Exists(l_sRoot)) return null;
            string l_sFile = Directory.EnumerateFiles(l_sRoot, "*", SearchOption.AllDirectories).FirstOrDefault(f =>
                string.Equals(Path.ChangeExtension(Path.GetRelativePath(l_sRoot, f), null).Replace('\\', '/'), path, StringComparison.OrdinalIgnoreCase));
            string l_sName = Path.GetFileNameWithoutExtension(l_sFile ?? "");
            switch (Path.GetExtension(l_sFile ?? "").ToLowerInvariant())
            {
                case ".xml": case ".txt": case ".json": case ".bytes": return new TextAsset(File.ReadAllText(l_sFile)) { name = l_sName };
                // An image loads as a 0 by 0 Texture2D with no pixels. Unity gives the texture at
                // its real size and with its pixel data.
                case ".png": case ".jpg": return new Texture2D(0, 0) { name = l_sName };
                default: return null;
            }
        }
    }
}
