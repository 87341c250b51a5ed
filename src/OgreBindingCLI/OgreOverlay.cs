/*
 * Wraps a native overlay pointer behind the overlay interface, forwarding name, visibility and
 * scroll calls to native code. The wrapper never frees the overlay: disposing only clears its
 * pointer, and destruction goes through OgreOverlayManager.DestroyOverlay, which reads the pointer
 * via GetNativeOverlay.
 */
using System;
using OgreBindingInterfaces;
using DorvetecTypes;

namespace OgreBindingCLI
{
    /// <summary>
    /// Wrapper class for Ogre::Overlay
    /// </summary>
    internal class OgreOverlay :
        IOgreOverlay
    {
        /// <summary>
        /// The pointer is stored as given; its lifetime is governed by the native overlay manager.
        /// </summary>
        internal unsafe OgreOverlay(Ogre.Overlay* pOverlay)
        {
            _pOverlay = pOverlay;
        }

        internal unsafe Ogre.Overlay* GetNativeOverlay()
        {
            return _pOverlay;
        }

        #region IOgreOverlay Containment

        /// <summary>
        /// Releases the native overlay that this object wraps.
        /// </summary>
        private unsafe void ReleaseNativeOverlay()
        {
            _pOverlay = null;
        }

        #endregion

        #region IOgreOverlay Members

        public unsafe string Name
        {
            get {
                // The native name is converted to a managed string before the wrapper is allowed
                // to be collected.
                String name = OgreUtilities.ConvertString(OgreNative.OgreOverlay.GetName(_pOverlay));
                GC.KeepAlive(this);
                return name;
            }
        }

        public  unsafe void Show()
        {
            OgreNative.OgreOverlay.Show(_pOverlay);
            // KeepAlive holds the wrapper reachable until the native call returns.
            GC.KeepAlive(this);
        }

        public unsafe void Hide()
        {
            OgreNative.OgreOverlay.Hide(_pOverlay);
            GC.KeepAlive(this);
        }

        public unsafe void SetScroll(Double x, Double y)
        {
            OgreNative.OgreOverlay.SetScroll(_pOverlay, x, y);
            GC.KeepAlive(this);
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Only the disposing path clears the pointer.
        /// </summary>
        protected virtual unsafe void Dispose(bool disposing)
        {
            if (disposing)
            {
                // pOverlayManager should take care of this
                _pOverlay = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        #endregion

        private unsafe Ogre.Overlay* _pOverlay;
    }
}
