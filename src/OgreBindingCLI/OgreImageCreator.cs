/*
 * Holds a native scene manager pointer behind the image-creator interface; the pointer is stored
 * as given at construction.
 */
using OgreBindingInterfaces;
using DorvetecTypes;
using System.Runtime.CompilerServices;

namespace OgreBindingCLI
{
    internal class OgreImageCreator :
        IOgreImageCreator
    {
        /// <summary>
        /// Shared by every instance of the class, starting at zero.
        /// </summary>
        static int NextThumbnailIndex = 0;

        /// <summary>
        /// The caller keeps ownership of the scene manager; the wrapper only stores the pointer and
        /// never frees it.
        /// </summary>
        internal unsafe OgreImageCreator(Ogre.SceneManager* pSceneManager)
        {
            _pSceneManager = pSceneManager;
        }

        private unsafe Ogre.SceneManager* _pSceneManager;
    } // end of class OgreImageCreator
} // end of namespace OgreBindingCLI
