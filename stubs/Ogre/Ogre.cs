// Stand-in for the OGRE renderer's native types. The empty structs are only pointed at: their
// pointers are opaque handles that the stand-in's OgreNative calls map to its own objects.
using System.Numerics;

namespace Ogre
{
    public struct Root { }
    public struct Mesh { }
    public struct Bone { }
    public struct Font { }
    public struct Light { }
    public struct SceneManager { }
    public struct CompositorInstance { }

    public struct AxisAlignedBox
    {
        public Vector3 Minimum;
        public Vector3 Maximum;
    }
}
