using UnityEngine;

/// <summary>
/// Empty component with no behaviour (PlantBase only declares a field of this type).
/// </summary>
public class FighterCrazy : MonoBehaviour {
}
