/*
 * Picks one random index at start and puts that emission texture on every child mesh renderer's
 * first material, then gives material slots named "WallCubeHL (Instance)" the matching texture
 * from the second array instead.
 */
using UnityEngine;

public class RandomEmissionMap : MonoBehaviour 
{
	public static RandomEmissionMap instance;
		
	public Texture[] emissionMaps;
	public Texture[] emissionMaps2;

	public int mapIndex;

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () 
	{
		// The index comes from emissionMaps alone, so emissionMaps2 needs at least as many
		// entries.
		mapIndex = Random.Range (0, emissionMaps.Length);

		MeshRenderer[] rend = GetComponentsInChildren<MeshRenderer> ();

		for (int i = 0; i < rend.Length; i++) 
		{
			rend [i].material.SetTexture ("_EmissionMap", emissionMaps [mapIndex]);

			for (int j = 0; j < rend[i].materials.Length; j++) 
			{
				if (rend [i].materials [j].name == "WallCubeHL (Instance)")  	
					rend [i].materials [j].SetTexture ("_EmissionMap", emissionMaps2 [mapIndex]);
			}
		}
	}
}
