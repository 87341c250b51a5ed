using OgreBindingInterfaces;
using DorvetecTypes;

namespace OgreBindingCLI
{
    /// <summary>
    /// Provides the Ogre render queue group IDs
    /// </summary>
    internal class OgreRenderQueueIDs :
        IOgreRenderQueueIDs
    {
       /// <summary>
       /// Fixed numbers matching the engine's render queue groups; lower groups render first.
       /// </summary>
       public int RENDER_QUEUE_OVERLAY { get { return 100; } }
       public int RENDER_QUEUE_WORLD_GEOMETRY_1 { get { return 25; } }
       public int RENDER_QUEUE_MAIN { get { return 50; } }
    }
}
