// Stand-in for the 2D Dynamic Lights asset's light: holds its intensity (there is no renderer here).
using UnityEngine;

namespace DynamicLight2D
{
    public class DynamicLight : Component
    {
        public float Intensity;
    }
}
