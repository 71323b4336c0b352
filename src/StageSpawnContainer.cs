using UnityEngine;

/// <summary>
/// Spawns its prefab as a child when its stage loads and removes the spawn when the stage unloads.
/// </summary>
public class StageSpawnContainer : MonoBehaviour
{
	public GameObject m_prefab;
	private GameObject m_spawned;

	public void Load()
	{
		m_spawned = Instantiate(m_prefab);
		m_spawned.transform.parent = transform;
		m_spawned.transform.position = transform.position;
	}

	public void Unload()
	{
		if (m_spawned)
		{
			Destroy(m_spawned);
		}
	}
}
