using OgreBindingInterfaces;

namespace OgreBindingCLI
{
    /// <summary>
    /// Wrapper for one submesh: the reader that owns the mesh, the mesh and the zero-based index.
    /// </summary>
    internal class OgreSubMesh :
        IOgreSubMesh
    {
        internal unsafe OgreSubMesh(OgreMeshReader reader, Ogre.Mesh* pMesh, int index)
        {
            _reader = reader;
            _pMesh = pMesh;
            _index = index;
        }

        private OgreMeshReader _reader;
        private unsafe Ogre.Mesh* _pMesh;
        private int _index;
    }
}
