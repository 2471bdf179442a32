using UnityEngine;

public class FPS : MonoBehaviour {

    #region Private variables

    float					accum					= 0; // FPS accumulated over the interval
    int 					frames					= 0; // Frames drawn over the interval
    float					timeleft				= 0; // Left time for current interval

	#endregion

	#region Public variables

    public bool destroyFPSText;
	
	#endregion
	
	#region Private methods

	void Awake()
	{
		if (destroyFPSText)
		{
			Destroy(gameObject);
		}
	}

    // Use this for initialization
    void Start () 
	{
		// Without a GUIText there is nothing to write to, so the component turns itself off.
		if(!(bool)GetComponent<GUIText>())
		{
			enabled = false;
			return;
		}
		
		transform.position = new Vector3(0.8f, 1, 0);
		timeleft = updateInterval;
	}
	
	// Update is called once per frame
	void Update () 
	{
		timeleft -= Time.deltaTime;
        // Summing timeScale/deltaTime per frame and then dividing by frames gives the average
        // frame rate over the interval. For example, 30 frames of 1/60 s give 1800 / 30 = 60.00.
        accum += Time.timeScale / Time.deltaTime;
		frames += 1;

        if (timeleft <= 0.0)
        {
            GetComponent<GUIText>().text = "" + (accum / frames).ToString("f2");
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }
	#endregion

	#region Public variables

	public float				updateInterval			= 0.5f;

	#endregion

}
