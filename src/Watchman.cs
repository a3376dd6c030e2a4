using UnityEngine;

/// <summary>
/// Survives scene loads because Awake marks its object DontDestroyOnLoad.
/// </summary>
public class Watchman : MonoBehaviour {

	// Use this for initialization
	void Awake () 
	{
		DontDestroyOnLoad(gameObject);

	}
	public void shutup()
	{
		Application.Quit();
	}
}
