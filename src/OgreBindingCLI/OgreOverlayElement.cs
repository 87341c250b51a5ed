/*
 * Wraps a native overlay element pointer behind the element interface. Each member forwards one
 * call to native code and then calls GC.KeepAlive so the wrapper stays reachable until that call
 * returns. Width and Height can only be set, and position and size reads are limited to Left and
 * Top. Disposing clears the pointer without freeing the element; destruction is left to
 * OgreOverlayManager.DestroyOverlayElement, which reads the pointer through
 * GetNativeOverlayElement.
 */
using System;
using OgreBindingInterfaces;
using DorvetecTypes;
using System.Runtime.InteropServices;

namespace OgreBindingCLI
{
    /// <summary>
    /// Wrapper for Ogre::OverlayElement
    /// </summary>
    internal class OgreOverlayElement :
        IOgreOverlayElement
    {
        internal unsafe OgreOverlayElement(Ogre.OverlayElement* pOverlayElement)
        {
            _pOverlayElement = pOverlayElement;
        }

        internal unsafe Ogre.OverlayElement* GetNativeOverlayElement()
        {
            return _pOverlayElement;
        }

        #region IOgreOverlayElement Containment

        /// <summary>
        /// Releases the native OverlayElement that this object wraps.
        /// </summary>
        private unsafe void ReleaseNativeOverlayElement()
        {
            // Only clears the stored pointer; the native element is not destroyed here.
            _pOverlayElement = null;
        }

        #endregion

        #region IOgreOverlayElement Members

        public unsafe string Name
        {
            get
            {
                String name = OgreUtilities.ConvertString(OgreNative.OgreOverlayElement.GetName(_pOverlayElement));
                GC.KeepAlive(this);
                return name;
            }
        }

        /// <summary>
        /// Only the pixel mode maps to Pixels; any other native mode is reported as Relative.
        /// </summary>
        public unsafe OverlayMetricsMode MetricsMode
        {
            get
            {
                if (OgreNative.OgreOverlayElement.GetMetricsMode(_pOverlayElement) != Ogre.GuiMetricsMode.GMM_PIXELS)
                {
                    GC.KeepAlive(this);
                    return OverlayMetricsMode.Relative;
                }
                return OverlayMetricsMode.Pixels;
            }
        }

        /// <summary>
        /// Marshalled as a one-byte value so interop callers pass a single-byte boolean.
        /// </summary>
        public unsafe void SetEnabled([MarshalAs(UnmanagedType.I1)] bool bEnabled)
        {
            OgreNative.OgreOverlayElement.SetEnabled(_pOverlayElement, bEnabled);
            GC.KeepAlive(this);
        }

        public unsafe void Show()
        {
            OgreNative.OgreOverlayElement.Show(_pOverlayElement);
            GC.KeepAlive(this);
        }

        public unsafe void Hide()
        {
            OgreNative.OgreOverlayElement.Hide(_pOverlayElement);
            GC.KeepAlive(this);
        }

        public unsafe bool IsEnabled
        {
            get {
                Boolean isEnabled = OgreNative.OgreOverlayElement.IsEnabled(_pOverlayElement);
                GC.KeepAlive(this);
                return isEnabled;
            }
        }

        public unsafe Double Left
        {
            get
            {
                Double result = OgreNative.OgreOverlayElement.Left(_pOverlayElement);
                GC.KeepAlive(this);
                return result;
            }
        }

        public unsafe Double Top
        {
            get
            {
                Double result = OgreNative.OgreOverlayElement.Top(_pOverlayElement);
                GC.KeepAlive(this);
                return result;
            }
        }

        /// <summary>
        /// Setter only: the width can be set but not read back through this property.
        /// </summary>
        public unsafe Double Width
        {
            set
            {
                OgreNative.OgreOverlayElement.Width(_pOverlayElement, value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Setter only, like Width.
        /// </summary>
        public unsafe Double Height
        {
            set
            {
                OgreNative.OgreOverlayElement.Height(_pOverlayElement, value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Both values are passed unchanged; their units follow the element's metrics mode.
        /// </summary>
        public unsafe void SetPosition(Double x, Double y)
        {
            OgreNative.OgreOverlayElement.SetPosition(_pOverlayElement, x, y);
            GC.KeepAlive(this);
        }

        public unsafe void SetDimensions(Double w, Double h)
        {
            OgreNative.OgreOverlayElement.SetDimensions(_pOverlayElement, w, h);
            GC.KeepAlive(this);
        }

        #endregion

        #region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
            // The element is released only on the disposing path.
            if (disposing)
            {
                ReleaseNativeOverlayElement();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        #endregion

        private unsafe Ogre.OverlayElement* _pOverlayElement;
    }
}
