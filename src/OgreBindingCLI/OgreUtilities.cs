using System;
using System.Runtime.InteropServices;
using DorvetecTypes;

namespace OgreBindingCLI
{
    internal static class OgreUtilities
    {
        /// <summary>
        /// The renderer's UTF-8 C string as a .NET string.
        /// </summary>
        internal static unsafe string ConvertString(sbyte* pString)
        {
            return Marshal.PtrToStringUTF8((IntPtr)pString);
        }

        internal static AxisAlignedBox ConvertAxisAlignedBox(Ogre.AxisAlignedBox box)
        {
            return new AxisAlignedBox(box.Minimum, box.Maximum);
        }
    }
}
