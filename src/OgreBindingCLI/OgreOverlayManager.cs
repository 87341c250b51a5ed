/*
 * Destroys overlays and overlay elements through the native overlay manager singleton. Each method
 * unwraps the interface argument to its concrete wrapper to get the native pointer.
 */
using OgreBindingInterfaces;
using DorvetecTypes;
using System.Runtime.CompilerServices;
using static OgreBindingInterfaces.IOgreRayQuery;

namespace OgreBindingCLI
{
    /// <summary>
    /// Wrapper for Ogre::OverlayManager
    /// </summary>
    internal class OgreOverlayManager :
        IOgreOverlayManager
    {
        #region IOgreOverlayManager Members

        public unsafe void DestroyOverlay(IOgreOverlay overlay)
        {
            // The as cast yields null for any other IOgreOverlay implementation, and the next line
            // then throws NullReferenceException.
            var ogreOverlay = overlay as OgreOverlay;
            Ogre.Overlay* pOverlay = ogreOverlay.GetNativeOverlay();
            // The wrapper keeps its pointer after destruction; it is not cleared here.
            OgreNative.OgreOverlayManager.DestroyOverlay(OgreNative.OgreOverlayManager.GetInstance(), pOverlay);
        }

        public unsafe void DestroyOverlayElement(IOgreOverlayElement element)
        {
            // As with overlays, an element not of type OgreOverlayElement makes the next line
            // throw.
            var ogreOverlayElement = element as OgreOverlayElement;
            Ogre.OverlayElement* pOverlayElement = ogreOverlayElement.GetNativeOverlayElement();
            OgreNative.OgreOverlayManager.DestroyOverlayElement(OgreNative.OgreOverlayManager.GetInstance(), pOverlayElement, false);
        }

        #endregion
    }
}
