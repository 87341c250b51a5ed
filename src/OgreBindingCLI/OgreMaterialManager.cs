/*
 * Exposes native material-manager state through the material-manager interface: a memory-usage
 * report read from the native singleton, plus a hardware skeletal animation flag held only in
 * managed memory.
 */
using System;
using System.Runtime.InteropServices;
using OgreBindingInterfaces;
using DorvetecTypes;

namespace OgreBindingCLI
{
    internal class OgreMaterialManager :
        IOgreMaterialManager
    {
        public unsafe string MemorySize
        {
            get
            {
                ulong nSize = 0;
                // The singleton can be absent, for example before the native system has created
                // it; the report then reads "0 bytes".
                Ogre.MaterialManager* pManager = OgreNative.OgreMaterialManager.Singleton;
                if (pManager != null)
                {
                    // The material manager pointer is cast to its resource-manager base so the
                    // shared memory-usage query can be used.
                    nSize = OgreNative.OgreResourceManager.GetMemoryUsage((Ogre.ResourceManager*)pManager);
                }
                string bytes = string.Format("{0} bytes", nSize);
                GC.KeepAlive(this);
                return bytes;
            }
        }

        /// <summary>
        /// Marshalled as a one-byte value, so interop callers see a single-byte boolean.
        /// </summary>
        public bool UseHWSkeletalAnimation
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => _bUseHWSkeletalAnimation;
            [param: MarshalAs(UnmanagedType.U1)]
            set => _bUseHWSkeletalAnimation = value;
        }

        private unsafe FallbackSchemeListener* _pListener;
        private bool _bRTShaderSystem;
        private bool _bUseHWSkeletalAnimation;
    }
}
