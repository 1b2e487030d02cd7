using UnityEngine;

/// <summary>
/// Marks the floor that blocks land on and the ball rests on.
/// </summary>
public class BottomLine : MonoBehaviour {
}
