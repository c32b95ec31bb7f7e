using UnityEngine;

/// <summary>
/// How many humvees and helicopters each level sends, indexed by GameManager.level_no.
/// </summary>
public class enemy_spawner : MonoBehaviour {
	public int[] number_of_humvees;
	public int[] number_of_helis;
}
