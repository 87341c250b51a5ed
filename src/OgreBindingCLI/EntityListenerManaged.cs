/*
 * Holds a native entity-listener pointer in a managed object and returns it unchanged through
 * GetListener.
 */
using OgreBindingInterfaces;

namespace OgreBindingCLI
{
    internal unsafe class EntityListenerManaged
    {
        /// <summary>
        /// Kept exactly as passed, null included; this class never checks or frees it.
        /// </summary>
        private OgreEntityListener* _pListener;

        public EntityListenerManaged(OgreEntityListener* pListener)
        {
            _pListener = pListener;
        }

        public OgreEntityListener* GetListener()
        {
            return _pListener;
        }
    }
}
