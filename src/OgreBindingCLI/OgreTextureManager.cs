/*
 * Removes textures and refreshes dynamic ones through opaque handles. A handle is built either
 * from a dynamic environment map or from a manual resource loader and an unload listener; the
 * pointers of the other form are null. The manager's methods accept any object and do nothing when
 * it is null or not a TextureHandle.
 */
using OgreBindingInterfaces;
using DorvetecTypes;

namespace OgreBindingCLI
{
    internal class OgreTextureManager : IOgreTextureManager
    {
        public class TextureHandle
        {
            /// <summary>
            /// Environment-map form: the loader and listener pointers stay null.
            /// </summary>
            internal unsafe TextureHandle(string name, DynamicEnvironmentMap* pDynamicEnvMap)
            {
                _name = name;
                _pLoader = null;
                _pListener = null;
                _pDynamicEnvMap = pDynamicEnvMap;
            }

            /// <summary>
            /// Loader form: the environment map pointer stays null.
            /// </summary>
            internal unsafe TextureHandle(string name, Ogre.ManualResourceLoader* pLoader, ResourceUnloadedListener* pListener)
            {
                _name = name;
                _pLoader = pLoader;
                _pListener = pListener;
                _pDynamicEnvMap = null;
            }

            string _name;
            private unsafe Ogre.ManualResourceLoader* _pLoader;
            private unsafe ResourceUnloadedListener* _pListener;
            private unsafe DynamicEnvironmentMap* _pDynamicEnvMap;
        }

        public void RemoveTexture(object handle)
        {
            // A null or foreign handle is silently ignored.
            TextureHandle textureHandle = handle as TextureHandle;
            if (textureHandle != null)
            {
                textureHandle.RemoveTexture();
            }
        }

        public void UpdateDynamicTexture(object handle)
        {
            // Same silent ignore as RemoveTexture.
            TextureHandle textureHandle = handle as TextureHandle;
            if (textureHandle != null)
            {
                textureHandle.UpdateTexture();
            }
        }

    }
}
