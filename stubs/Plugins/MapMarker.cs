// Stands in for the minimap asset's marker, which shows its object on the map while isActive.
using UnityEngine;

public class MapMarker : MonoBehaviour
{
	public bool isActive = true;
}
