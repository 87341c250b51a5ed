/*
 * Loads a mesh file into the native engine and reports its bounds, submeshes and skeleton. The
 * constructor registers the file's folder, imports the mesh under a generated unique name and
 * builds a map from native bone handles to preorder positions. The bone queries walk the same
 * preorder from the root bone, so hierarchy and name lists line up index for index. Dispose hands
 * the reader to native code, which deletes the mesh once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OgreBindingInterfaces;
using DorvetecTypes;

namespace OgreBindingCLI
{
    internal class OgreMeshReader :
        IOgreMeshReader
    {
        /// <summary>
        /// Imports the mesh file under a unique name. Its folder becomes a resource location, so
        /// the skeleton that the mesh names is found beside it.
        /// </summary>
        public unsafe OgreMeshReader(string fileName)
        {
            // Created before the bone walk, which fills it.
            _fileToMyBoneIndexMap = new Dictionary<int, int>();
            _resourceLocation = Path.GetDirectoryName(Path.GetFullPath(fileName));
            OgreNative.OgreResourceGroupManager.AddResourceLocation(_resourceLocation);
            // Each reader gets a unique name from a static counter, e.g. the first two readers get
            // "OgreMeshReader0" and "OgreMeshReader1", so importing one file twice does not
            // collide.
            _meshName = string.Format("OgreMeshReader{0}", NextObjectID++);
            _pMesh = OgreNative.OgreMeshManager.Import(fileName, _meshName);

            // A mesh without a skeleton has no root bone, and the map stays empty.
            Ogre.Bone* pRootBone = OgreNative.OgreMesh.RootBone(_pMesh);
            if (pRootBone != null)
            {
                int currentIndex = 0;
                HarvestBoneIndexMap(&currentIndex, pRootBone);
            }
        }

        public unsafe AxisAlignedBox BoundingBox {
            get {
                // The native box is converted to the managed AxisAlignedBox before the wrapper may
                // be collected.
                AxisAlignedBox bbox = OgreUtilities.ConvertAxisAlignedBox(OgreNative.OgreMesh.Box(_pMesh));
                GC.KeepAlive(this);

                return bbox;
            }
        }

        /// <summary>
        /// Gets the collection of submesh interfaces.
        /// </summary>
        /// <returns></returns>
        public unsafe IEnumerable<IOgreSubMesh> GetSubMeshes() {
            var subMeshInterfaces = new List<IOgreSubMesh>();

            // The counter is compared as ulong because the native submesh count is unsigned.
            for (int i = 0; (ulong)i < OgreNative.OgreMesh.SubMeshCount(_pMesh); ++i)
            {
                // Each submesh gets this reader, the native mesh and its position, so it can reach
                // its owner.
                subMeshInterfaces.Add(new OgreSubMesh(this, _pMesh, i));
            }
            GC.KeepAlive(this);

            return subMeshInterfaces;
        }

        /// <summary>
        /// Gets the parent index of each bone, in preorder; empty when the mesh has no skeleton.
        /// </summary>
        public unsafe IEnumerable<UInt16> GetBoneHierarchy() {
            var hierarchy = new List<UInt16>();
            Ogre.Bone* pRootBone = OgreNative.OgreMesh.RootBone(_pMesh);
            if (pRootBone != null)
            {
                HarvestBoneHierarchy(-1, pRootBone, hierarchy);
            }
            GC.KeepAlive(this);

            return hierarchy;
        }

        /// <summary>
        /// Gets the bone names, in preorder; empty when the mesh has no skeleton.
        /// </summary>
        public unsafe IEnumerable<string> GetBoneNames() {
            var names = new List<string>();
            Ogre.Bone* pRootBone = OgreNative.OgreMesh.RootBone(_pMesh);
            if (pRootBone != null)
            {
                HarvestBoneNames(pRootBone, names);
            }
            GC.KeepAlive(this);

            return names;
        }

        /// <summary>
        /// Numbers bones in preorder through a shared counter, mapping each native bone handle to
        /// its position; e.g. a root with handle 3 and children with handles 0 and 5 gives {3→0,
        /// 0→1, 5→2}.
        /// </summary>
        internal unsafe void HarvestBoneIndexMap(int* currentIndex, Ogre.Bone* pBone)
        {
            var myBoneIndex = *currentIndex;
            var nMeshBoneIndex = OgreNative.OgreBone.Handle(pBone);
            // Indexer assignment means a repeated handle overwrites its earlier entry.
            _fileToMyBoneIndexMap[nMeshBoneIndex] = myBoneIndex;
            *currentIndex += 1;

            for (UInt16 childIndex = 0; childIndex < OgreNative.OgreBone.ChildCount(pBone); ++childIndex)
            {
                var pChild = (Ogre.Bone*)OgreNative.OgreBone.GetChild(pBone, childIndex);
                HarvestBoneIndexMap(currentIndex, pChild);
            }
        }

        /// <summary>
        /// Writes each bone's parent position at its own preorder position; the root's -1 casts to
        /// 65535. E.g. a root whose first child has one child, plus a second child, yields [65535,
        /// 0, 1, 0].
        /// </summary>
        public unsafe void HarvestBoneHierarchy(int parentIndex, Ogre.Bone* pBone, List<UInt16> list)
        {
            // The list length before adding is this bone's preorder position, which its children
            // record as their parent.
            var myBoneIndex = list.Count;
            list.Add((UInt16)parentIndex);

            for (UInt16 childIndex = 0; childIndex < OgreNative.OgreBone.ChildCount(pBone); ++childIndex) {
                var pChild = (Ogre.Bone*)OgreNative.OgreBone.GetChild(pBone, childIndex);
                HarvestBoneHierarchy(myBoneIndex, pChild, list);
            }
        }

        /// <summary>
        /// Uses the same preorder as HarvestBoneHierarchy, so name i belongs to hierarchy entry i.
        /// </summary>
        public unsafe void HarvestBoneNames(Ogre.Bone* pBone, List<string> list)
        {
            list.Add(OgreUtilities.ConvertString(OgreNative.OgreBone.Name(pBone)));
            for (UInt16 childIndex = 0; childIndex < OgreNative.OgreBone.ChildCount(pBone); ++childIndex)
            {
                var pChild = (Ogre.Bone*)OgreNative.OgreBone.GetChild(pBone, childIndex);
                HarvestBoneNames(pChild, list);
            }
        }

        #region IDisposable

        /// <summary>
        /// The native mesh is deleted only when disposing is true, and only once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && !_bDisposed)
            {
                OgreNative.OgreMeshReader.MeshDelete(this);
                _bDisposed = true;
            }
        } // end of Dispose(bool disposing)

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        #endregion

        /// <summary>
        /// These accessors let code in this assembly reach the mesh name and resource folder.
        /// </summary>
        internal string GetMeshName() => _meshName;
        internal string GetResourceLocation() => _resourceLocation;

        private unsafe Ogre.Mesh* _pMesh;
        private string _meshName;
        private string _resourceLocation;
        private IDictionary<int, int> _fileToMyBoneIndexMap;
        private bool _bDisposed;
        private static int NextObjectID;
    }
}
