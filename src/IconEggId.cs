using UnityEngine;

/// <summary>
/// The egg that an icon of the bottom strip opens.
/// </summary>
public class IconEggId : MonoBehaviour {
	public Enums.EggType m_eggType;
}
