// Stand-in for NGUI 2.x (Tasharen): UIDraggablePanel (the game only enables, disables or destroys it).
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
}
