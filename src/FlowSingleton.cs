using UnityEngine;

/// <summary>
/// Contain Game Information with: games played,
/// splash screen, opening scene.
/// </summary>
public class FlowSingleton : MonoBehaviour
{
	public static FlowSingleton flowInstance;

	public int NumberOfGamePlayed; 	//number of game the play had played.
    public bool HasClickedOnVideo;
	bool playOpeningScene;		    //choose to play opening scene or not
    public bool hasShownSplashScreen;

    //To show game over scene intervally
    public int numberOfGameOverSceneSkipped; 
    public int intervalOfShowingGameOverScene;
	
	void Awake(){

        //To make a singleton
		if (flowInstance == null)
		{
			// The first instance lives across scene loads.
			DontDestroyOnLoad (gameObject);
			flowInstance = this;
		}
		else if (flowInstance != this)
		{
			Destroy (gameObject);
			print ("duplicate Music Manager. self destruct");
		}

		DontDestroyOnLoad (gameObject);

		intervalOfShowingGameOverScene = 2;
        numberOfGameOverSceneSkipped = intervalOfShowingGameOverScene;

        playOpeningScene = true;
	}


	/// <summary>
	/// Connect to the game center, called once
	/// coz it is an singleton.
	/// </summary>
	void Start ()
	{
        Debug.Log("connect to game center");
		// Connecting to GameServices
		UM_GameServiceManager.Instance.Connect();
        SetDPI();

	}

    void SetDPI ()
    {
        //Mobile dpi = Retina display Ipod touch = 443.294
        //Mobile dpi = Ipad = 297
        float dpiIpodTouch = 445f;
        // Only displays denser than 445 dpi are reduced; a Screen.dpi of 0 (unknown) leaves the
        // resolution alone.
        if (Screen.dpi > dpiIpodTouch)
        {
            // Scales both sides by the same ratio so the aspect is kept; the cast truncates.
            // Example: 489 dpi and width 1242 give 445 / 489 * 1242 ≈ 1130.
            int width = (int)(dpiIpodTouch / Screen.dpi * Screen.width);
            int height = (int)(dpiIpodTouch / Screen.dpi * Screen.height);
            Screen.SetResolution(width, height, true, 60);
        }
    }

	/// <summary>
	/// get Play_Opening_Scene value to know if
	/// any one skip opening scene or not
	/// </summary>
	/// <returns><c>true</c>, if opening scene was skipped/played, <c>false</c> otherwise.</returns>
	public bool GetPlayOpeningScene(){

		// Reads through flowInstance, so any copy reports the surviving instance's flag.
		return flowInstance.playOpeningScene;
	}

	/// <summary>
	/// Skips opening scene.
	/// if user press on skip intro
	/// </summary>
	public void SkipOpeningScene(){

		flowInstance.playOpeningScene = false;
	}
    

}
