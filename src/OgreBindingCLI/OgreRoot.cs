using OgreBindingInterfaces;

namespace OgreBindingCLI
{
    /// <summary>
    /// Creates the renderer's root from the plug-in list file and the log file, and keeps the
    /// host's callback.
    /// </summary>
    internal class OgreRoot :
        IOgreRoot
    {
        internal unsafe OgreRoot(string pluginConfigPath, string logFilePath, IPostCallback postCallback)
        {
            _postCallback = postCallback;
            _pRoot = OgreNative.OgreRoot.Create(pluginConfigPath, logFilePath);
        }

        private unsafe Ogre.Root* _pRoot;
        private IPostCallback _postCallback;
    }
}
