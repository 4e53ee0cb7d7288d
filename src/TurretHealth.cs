/*
 * Takes damage until health reaches zero. Then, only once, it counts the kill for the running
 * level's task manager, spawns a pooled explosion and hides the turret.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TurretHealth : MonoBehaviour 
{
	public float health = 100f;

	bool destroyed;

	public void Damage(float amount)
	{
		health -= amount;

		if (health <= 0f && !destroyed)
		{
			OnDestroyed ();
		}
	}

	private void OnDestroyed()
	{
		destroyed = true;

		int levelIndex = SceneManager.GetActiveScene().buildIndex;

		// Build indexes 1 and 2 are the getting-started levels.
		if (levelIndex == 1 || levelIndex == 2)
		{
			GSTaskManager.instance.turretsDestroyed++;
		}
		else
		{
			LevelTaskManager.instance.turretsDestroyed++;
		}

		ObjectsPooler.instance.InstantiateAndDeactivatePooledObject("TurretExplosion", transform.position, transform.rotation, 1);
		gameObject.SetActive (false);
	}
}
