// Stand-in for the vehicle physics package (EVP): the components that the game switches on and off, and the
// vehicle manager's selection. No driving physics; the host moves the car.
using UnityEngine;

namespace EVP
{
    public class VehicleManager : MonoBehaviour
    {
        public GameObject[] vehicles;
        public GameObject selected;
        public void SelectVehicle(int index)
        {
            selected = vehicles[index];
            print("Vehicle selected: " + selected.name);
        }
    }

    public class VehicleController : MonoBehaviour { }
    public class VehicleAudio : MonoBehaviour { }
    public class VehicleStandardInput : MonoBehaviour { }
    public class TireMarksRenderer : MonoBehaviour { }
    public class TireParticleEmitter : MonoBehaviour { }
}
