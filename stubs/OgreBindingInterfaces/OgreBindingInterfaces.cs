// Stand-in for the host engine's interface assembly: the interfaces that the binding implements,
// with only the members that the binding and the example call.
using System;
using System.Collections.Generic;
using DorvetecTypes;

namespace OgreBindingInterfaces
{
    public interface IOgrePlugin
    {
        IOgreRoot CreateRoot(string pluginConfigPath, string logFilePath, IPostCallback postCallback);
        IOgreMeshReader CreateMeshReader(string fileName);
    }

    public interface IOgreRoot { }

    public interface IOgreMeshReader : IDisposable
    {
        AxisAlignedBox BoundingBox { get; }
        IEnumerable<IOgreSubMesh> GetSubMeshes();
        IEnumerable<UInt16> GetBoneHierarchy();
        IEnumerable<string> GetBoneNames();
    }

    public interface IOgreSubMesh { }
    public interface IPostCallback { }
    public interface IOgreRayQuery { }
    public interface IOgreRenderQueueIDs { }
    public interface IOgreFont { }
    public interface IOgreFontManager { }
    public interface IOgreLight { }
    public interface IOgreImageCreator { }
}
