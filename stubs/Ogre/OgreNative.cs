// Stand-in for the OGRE renderer's native calls that the binding makes: the root and its log,
// resource locations, mesh import and removal, mesh and bone queries. A handle is a GCHandle of the
// stand-in's own object, freed when its mesh is removed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace OgreNative
{
    public static unsafe class OgreRoot
    {
        /// <summary>
        /// Writes the log: a line for each plug-in of the list, or that the list is missing and
        /// plug-in loading is off. The stand-in loads no library.
        /// </summary>
        public static Ogre.Root* Create(string pluginConfigPath, string logFilePath)
        {
            var log = new List<string>();
            if (File.Exists(pluginConfigPath))
            {
                string folder = null;
                var plugins = new List<string>();
                foreach (var line in File.ReadAllLines(pluginConfigPath))
                {
                    int equals = line.IndexOf('=');
                    string key = equals < 0 ? null : line.Substring(0, equals).Trim();
                    if (key == "PluginFolder") folder = line.Substring(equals + 1).Trim();
                    if (key == "Plugin") plugins.Add(line.Substring(equals + 1).Trim());
                }
                foreach (var plugin in plugins)
                    log.Add("Plugin listed: " + (folder == null ? plugin : Path.Combine(folder, plugin)));
            }
            else
            {
                log.Add(pluginConfigPath + " not found, plug-in loading is off.");
            }
            File.WriteAllLines(logFilePath, log);
            return (Ogre.Root*)GCHandle.ToIntPtr(GCHandle.Alloc(log));
        }
    }

    /// <summary>
    /// Folders where the files that a loaded file names (a mesh's skeleton) are looked up.
    /// </summary>
    public static class OgreResourceGroupManager
    {
        private static readonly List<string> Locations = new List<string>();

        public static void AddResourceLocation(string folder) => Locations.Add(folder);

        public static void RemoveResourceLocation(string folder) => Locations.Remove(folder);

        internal static string Find(string fileName)
        {
            string folder = Locations.Find(f => File.Exists(Path.Combine(f, fileName)));
            return folder == null ? null : Path.Combine(folder, fileName);
        }
    }

    public static unsafe class OgreMeshManager
    {
        private static readonly Dictionary<string, MeshData> Meshes = new Dictionary<string, MeshData>();

        /// <summary>
        /// Reads a binary mesh file and its skeleton under the given name.
        /// </summary>
        public static Ogre.Mesh* Import(string fileName, string meshName)
        {
            var mesh = Serializer.ImportMesh(fileName);
            mesh.Self = GCHandle.Alloc(mesh);
            Meshes.Add(meshName, mesh);
            return (Ogre.Mesh*)GCHandle.ToIntPtr(mesh.Self);
        }

        public static void Remove(string meshName)
        {
            if (Meshes.Remove(meshName, out var mesh))
                mesh.Free();
        }

        internal static T Target<T>(void* handle) => (T)GCHandle.FromIntPtr((IntPtr)handle).Target;
    }

    public static unsafe class OgreMesh
    {
        public static Ogre.AxisAlignedBox Box(Ogre.Mesh* pMesh) => OgreMeshManager.Target<MeshData>(pMesh).Box;

        public static ulong SubMeshCount(Ogre.Mesh* pMesh) => OgreMeshManager.Target<MeshData>(pMesh).SubMeshCount;

        /// <summary>
        /// Null when the mesh has no skeleton, or its skeleton file was not found.
        /// </summary>
        public static Ogre.Bone* RootBone(Ogre.Mesh* pMesh)
        {
            var root = OgreMeshManager.Target<MeshData>(pMesh).Root;
            return root == null ? null : (Ogre.Bone*)GCHandle.ToIntPtr(root.Self);
        }
    }

    public static unsafe class OgreBone
    {
        public static ushort Handle(Ogre.Bone* pBone) => OgreMeshManager.Target<BoneData>(pBone).Handle;

        public static ushort ChildCount(Ogre.Bone* pBone) => (ushort)OgreMeshManager.Target<BoneData>(pBone).Children.Count;

        public static Ogre.Bone* GetChild(Ogre.Bone* pBone, ushort index) =>
            (Ogre.Bone*)GCHandle.ToIntPtr(OgreMeshManager.Target<BoneData>(pBone).Children[index].Self);

        /// <summary>
        /// A UTF-8 C string that lives as long as the bone's mesh.
        /// </summary>
        public static sbyte* Name(Ogre.Bone* pBone) => (sbyte*)OgreMeshManager.Target<BoneData>(pBone).Name;
    }

    internal sealed class MeshData
    {
        internal Ogre.AxisAlignedBox Box;
        internal ulong SubMeshCount;
        internal string SkeletonName;
        internal BoneData Root;
        internal readonly List<BoneData> Bones = new List<BoneData>();
        internal GCHandle Self;

        internal void Free()
        {
            foreach (var bone in Bones)
            {
                bone.Self.Free();
                Marshal.FreeCoTaskMem(bone.Name);
            }
            Self.Free();
        }
    }

    internal sealed class BoneData
    {
        internal readonly IntPtr Name;
        internal readonly ushort Handle;
        internal readonly List<BoneData> Children = new List<BoneData>();
        internal bool HasParent;
        internal readonly GCHandle Self;

        internal BoneData(string name, ushort handle)
        {
            Name = Marshal.StringToCoTaskMemUTF8(name);
            Handle = handle;
            Self = GCHandle.Alloc(this);
        }
    }
}
