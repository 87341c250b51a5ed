// Stand-in for the OGRE renderer's mesh and skeleton serializers: reads the parts of OGRE's binary
// .mesh and .skeleton formats (little-endian) that the binding asks for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Numerics;
using System.Text;

namespace OgreNative
{
    internal static class Serializer
    {
        private const ushort Header = 0x1000;
        private const ushort MMesh = 0x3000, MSubMesh = 0x4000, MMeshSkeletonLink = 0x6000, MMeshBounds = 0x9000;
        private const ushort SkeletonBone = 0x2000, SkeletonBoneParent = 0x3000;

        /// <summary>
        /// Bounds, submesh count and skeleton link of the mesh; the skeleton is read from a resource
        /// location, and one that is not found leaves the mesh without bones.
        /// </summary>
        internal static MeshData ImportMesh(string fileName)
        {
            var mesh = new MeshData();
            using (var reader = Open(fileName, "[MeshSerializer_v"))
            {
                ReadChunks(reader, id =>
                {
                    switch (id)
                    {
                        case MMesh:
                            reader.ReadBoolean(); // skeletally animated; the mesh's chunks follow
                            return true;
                        case MSubMesh:
                            mesh.SubMeshCount++;
                            break;
                        case MMeshSkeletonLink:
                            mesh.SkeletonName = ReadString(reader);
                            break;
                        case MMeshBounds:
                            mesh.Box = new Ogre.AxisAlignedBox { Minimum = ReadVector3(reader), Maximum = ReadVector3(reader) };
                            break;
                    }
                    return false;
                });
            }
            string skeletonPath = mesh.SkeletonName == null ? null : OgreResourceGroupManager.Find(mesh.SkeletonName);
            if (skeletonPath != null)
                mesh.Root = ImportSkeleton(skeletonPath, mesh.Bones);
            return mesh;
        }

        /// <summary>
        /// Reads the bones into the list and returns the root: the first bone read that has no
        /// parent. A bone's children are in the order of their parent links.
        /// </summary>
        private static BoneData ImportSkeleton(string fileName, List<BoneData> bones)
        {
            var byHandle = new Dictionary<ushort, BoneData>();
            using (var reader = Open(fileName, "[Serializer_v"))
            {
                ReadChunks(reader, id =>
                {
                    if (id == SkeletonBone)
                    {
                        var bone = new BoneData(ReadString(reader), reader.ReadUInt16());
                        bones.Add(bone);
                        byHandle[bone.Handle] = bone;
                    }
                    else if (id == SkeletonBoneParent)
                    {
                        var child = byHandle[reader.ReadUInt16()];
                        byHandle[reader.ReadUInt16()].Children.Add(child);
                        child.HasParent = true;
                    }
                    return false;
                });
            }
            return bones.Find(bone => !bone.HasParent);
        }

        private static BinaryReader Open(string fileName, string version)
        {
            var reader = new BinaryReader(File.OpenRead(fileName));
            if (reader.BaseStream.Length < 2 || reader.ReadUInt16() != Header || !ReadString(reader).StartsWith(version))
            {
                reader.Dispose();
                throw new InvalidDataException(fileName + " has no " + version + "...] header.");
            }
            return reader;
        }

        /// <summary>
        /// Hands each chunk's id to read, which reads what it needs and returns true to go on into
        /// the chunk's nested chunks; otherwise the rest of the chunk is skipped. A chunk's length
        /// counts its 6-byte header.
        /// </summary>
        private static void ReadChunks(BinaryReader reader, Func<ushort, bool> read)
        {
            Stream stream = reader.BaseStream;
            while (stream.Position < stream.Length)
            {
                long start = stream.Position;
                ushort id = reader.ReadUInt16();
                uint length = reader.ReadUInt32();
                if (!read(id))
                    stream.Position = start + Math.Max(length, 6);
            }
        }

        private static string ReadString(BinaryReader reader)
        {
            var bytes = new List<byte>();
            for (int b; (b = reader.BaseStream.ReadByte()) >= 0 && b != '\n';)
                bytes.Add((byte)b);
            return Encoding.UTF8.GetString(bytes.ToArray());
        }

        private static Vector3 ReadVector3(BinaryReader reader) =>
            new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
    }
}
