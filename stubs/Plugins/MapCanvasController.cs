// Stands in for the minimap asset: the map canvas that follows the player, and the marker that
// shows an object on it. They only hold the values the scripts set.
using UnityEngine;

public class MapCanvasController : MonoBehaviour
{
	public Transform playerTransform;
}
