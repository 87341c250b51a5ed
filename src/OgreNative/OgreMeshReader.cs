namespace OgreNative
{
    internal static class OgreMeshReader
    {
        /// <summary>
        /// Removes the reader's mesh from the renderer, and its folder from the resource locations.
        /// </summary>
        internal static void MeshDelete(OgreBindingCLI.OgreMeshReader reader)
        {
            OgreMeshManager.Remove(reader.GetMeshName());
            OgreResourceGroupManager.RemoveResourceLocation(reader.GetResourceLocation());
        }
    }
}
