/*
 * Builds a square ground plane, a ring of water strips around it and randomly placed rocks. Start
 * downloads three textures one after another and puts them on the prefabs' materials. Only then
 * does it run the three generators, so every instance they create starts from the textured
 * prefabs.
 */
using UnityEngine;
using System.Collections;

public class WorldCreator_net : MonoBehaviour
{
	public GameObject terrainPrefab;
	public GameObject waterPrefab;
	public GameObject stonePrefab;
	public int worldDimension = 60;
	public int waterRadius = 3;
	public int rocks = 5;

	private string terrainTexture = "http://assets.example/textures/grass_pattern.png";
	private string waterTexture = "http://assets.example/textures/water0hk.jpg";
	private string stoneTexture = "http://assets.example/textures/stone-texture-01.jpg";

	// Use this for initialization
	IEnumerator Start ()
	{
		// Each yield waits for its download to finish before the next request begins.
		WWW www = new WWW(terrainTexture);
		yield return www;
		WWW www2 = new WWW(waterTexture);
		yield return www2;
		WWW www3 = new WWW(stoneTexture);
		yield return www3;
		
		terrainPrefab.GetComponent<Renderer>().material.mainTexture = www.texture;
		waterPrefab.GetComponent<Renderer>().material.mainTexture = www2.texture;
		stonePrefab.GetComponent<Renderer>().material.mainTexture = www3.texture;

		// The same named shader is applied to all three prefabs.
		terrainPrefab.GetComponent<Renderer>().material.shader = Shader.Find("Self-Illumin/Diffuse");
		waterPrefab.GetComponent<Renderer>().material.shader = Shader.Find("Self-Illumin/Diffuse");
		stonePrefab.GetComponent<Renderer>().material.shader = Shader.Find("Self-Illumin/Diffuse");
	
		GenerateGround ();
		GenerateOcean ();
		AddDestroyables ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void GenerateGround ()
	{	
		//Instantiate terrain
		GameObject terrain = Instantiate (terrainPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			
		// The scale is one tenth of worldDimension, so 60 gives 6 on x and z and 0 on y.
		terrain.transform.localScale = new Vector3 (worldDimension / 10.0f, 0.0f, worldDimension / 10.0f);
		// The texture repeats worldDimension / 2 times per axis, so 60 gives 30 tiles each way.
		terrain.GetComponent<Renderer>().material.mainTextureScale = new Vector2 (worldDimension / 2f, worldDimension / 2f);
	}
	
	void GenerateOcean ()
	{
		if (waterRadius < 1)
			return;
	
		// The ground width plus a strip on each side: 60 + 2 * 3 = 66. The north and south strips
		// use this length, so they cover the corners.
		int arrayDimension = worldDimension + 2 * waterRadius;
	
		//Creating north horizontal plane
		GameObject plane = Instantiate (waterPrefab, 
			new Vector3 (0.0f, -0.5f, (float)worldDimension / 2 + (float)waterRadius / 2), Quaternion.identity) as GameObject;
		plane.transform.localScale = new Vector3 (arrayDimension, 1, waterRadius);
	
		//Creating south horizontal plane
		plane = Instantiate (waterPrefab, 
			new Vector3 (0.0f, -0.5f, -((float)worldDimension / 2 + (float)waterRadius / 2)), Quaternion.identity) as GameObject;
		plane.transform.localScale = new Vector3 (arrayDimension, 1, waterRadius);
	
		//Creating east vertical plane
		plane = Instantiate (waterPrefab, 
			new Vector3 ((float)worldDimension / 2 + (float)waterRadius / 2, -0.5f, 0.0f), Quaternion.identity) as GameObject;
		// The east and west strips only span worldDimension, so they fit between the north and
		// south strips without overlap.
		plane.transform.localScale = new Vector3 (waterRadius, 1, worldDimension);
	
		//Creating west vertical plane
		plane = Instantiate (waterPrefab, 				
			new Vector3 (-((float)worldDimension / 2 + (float)waterRadius / 2), -0.5f, 0.0f), Quaternion.identity) as GameObject;
		plane.transform.localScale = new Vector3 (waterRadius, 1, worldDimension);
	
	}
	
	void AddDestroyables ()
	{
		for (int i = 0; i < rocks; i++) {
			// The integer Random.Range excludes its maximum, so 60 gives -30..29. Adding 0.5
			// centres each rock in a grid cell, from -29.5 to 29.5.
			Instantiate (stonePrefab, 
				new Vector3 ((int)Random.Range (-worldDimension / 2, worldDimension / 2), 
				0.5f,
			(int)Random.Range (-worldDimension / 2, worldDimension / 2)) + new Vector3 (0.5f, 0, 0.5f), Quaternion.identity);
		}
	}
}
