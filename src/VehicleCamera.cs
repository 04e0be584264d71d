using UnityEngine;

/// <summary>
/// The camera of the vehicle selection menu. UIManager enables it when that menu opens.
/// </summary>
public class VehicleCamera : MonoBehaviour {
}
