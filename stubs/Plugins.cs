// Stand-ins for the two store packages the scripts use: the vehicle camera (EVP) and the waypoint
// mover (SWS). Neither is served by a registry; here each is a behaviour that can be switched on
// and off, and the mover can be stopped.
namespace EVP
{
    /// <summary>
    /// The camera that follows the bus.
    /// </summary>
    public class VehicleCameraController : UnityEngine.MonoBehaviour
    {
    }
}

namespace SWS
{
    /// <summary>
    /// Moves its object along a path while enabled; Stop halts it.
    /// </summary>
    public class splineMove : UnityEngine.MonoBehaviour
    {
        public bool stopped { get; private set; }

        public void Stop()
        {
            stopped = true;
        }
    }
}
