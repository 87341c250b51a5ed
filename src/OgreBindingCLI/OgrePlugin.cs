/*
 * Public entry point that creates the engine root and mesh readers, passing the arguments straight
 * to their constructors.
 */
using OgreBindingInterfaces;
using DorvetecTypes;
using static OgreBindingInterfaces.IOgreRayQuery;

namespace OgreBindingCLI
{
    public class OgrePlugin :
        IOgrePlugin
    {
        #region IOgrePlugin Members

        public IOgreRoot CreateRoot(string pluginConfigPath, string logFilePath, IPostCallback postCallback)
        {
            return new OgreRoot(pluginConfigPath, logFilePath, postCallback);
        }

        public IOgreMeshReader CreateMeshReader(string fileName) {
            // The mesh is imported during construction, so a failed import surfaces here.
            return new OgreMeshReader(fileName);
        }

        #endregion
    }
}
