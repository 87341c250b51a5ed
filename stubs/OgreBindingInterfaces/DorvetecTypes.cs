// Stand-in for the host engine's value types: the bounding box that the binding hands back.
using System.Numerics;

namespace DorvetecTypes
{
    public struct AxisAlignedBox
    {
        public AxisAlignedBox(Vector3 minimum, Vector3 maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        public Vector3 Minimum { get; }
        public Vector3 Maximum { get; }
    }
}
