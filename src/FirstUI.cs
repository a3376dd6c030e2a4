/*
 * Waits two seconds, writes default save data to ObscuredPrefs on first run, then switches to the
 * "Character" scene. Start launches the coroutine, which treats the absence of the "curcharac" key
 * as the sign of a first run. On that run it stores a current character, a "curvehicle" value and
 * yes/no flags for characters and vehicles, with only survivor01 set to "yes".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public class FirstUI : MonoBehaviour
{
    void Awake()
    {
    }

	// Use this for initialization
	void Start ()
	{
	    // The string must match the coroutine's method name exactly, since Unity looks the method
	    // up by name.
	    StartCoroutine("done");
	}

    IEnumerator done()
    {
        // The wait uses scaled time, so the pause lasts two seconds only while Time.timeScale is
        // 1.
        yield return new WaitForSeconds(2.0f);

        // Only "curcharac" is checked, so once it exists the whole block is skipped, and any key
        // added here later never reaches saves that already have it.
        if (!ObscuredPrefs.HasKey("curcharac"))
        {
            // survivor01 is the starting pick and the only character flag set to "yes" below, so
            // the current character is also owned.
            ObscuredPrefs.SetString("curcharac", "survivor01");
            ObscuredPrefs.SetString("biohazard", "no");
            ObscuredPrefs.SetString("business", "no");
            ObscuredPrefs.SetString("commando", "no");
            ObscuredPrefs.SetString("doctor", "no");
            ObscuredPrefs.SetString("farmer", "no");
            ObscuredPrefs.SetString("fcoat", "no");
            ObscuredPrefs.SetString("fpyro", "no");
            ObscuredPrefs.SetString("fhero", "no");
            ObscuredPrefs.SetString("fsoldier", "no");
            ObscuredPrefs.SetString("general", "no");
            ObscuredPrefs.SetString("hazard", "no");
            ObscuredPrefs.SetString("hunter", "no");
            ObscuredPrefs.SetString("injured", "no");
            ObscuredPrefs.SetString("coat", "no");
            ObscuredPrefs.SetString("medic", "no");
            ObscuredPrefs.SetString("oldman", "no");
            ObscuredPrefs.SetString("prisoner", "no");
            ObscuredPrefs.SetString("roadworker", "no");
            ObscuredPrefs.SetString("scout", "no");
            ObscuredPrefs.SetString("sheriff", "no");
            ObscuredPrefs.SetString("soldier", "no");
            ObscuredPrefs.SetString("sforce01", "no");
            ObscuredPrefs.SetString("sforce02", "no");
            ObscuredPrefs.SetString("sforce03", "no");
            ObscuredPrefs.SetString("survivor01", "yes");
            ObscuredPrefs.SetString("survivor02", "no");
            ObscuredPrefs.SetString("survivor03", "no");

            ObscuredPrefs.SetString("eastern", "no");
            // "curvehicle" gets "no" rather than a vehicle key, so a new save starts with no
            // vehicle chosen.
            ObscuredPrefs.SetString("curvehicle", "no");
            ObscuredPrefs.SetString("classic", "no");
            ObscuredPrefs.SetString("family", "no");
            ObscuredPrefs.SetString("garbage", "no");
            ObscuredPrefs.SetString("van", "no");
            ObscuredPrefs.SetString("water", "no");
            ObscuredPrefs.SetString("ambulance", "no");
            ObscuredPrefs.SetString("tanker", "no");
            ObscuredPrefs.SetString("army", "no");

            ObscuredPrefs.SetString("muscle1", "no");
            ObscuredPrefs.SetString("muscle2", "no");
            ObscuredPrefs.SetString("muscle3", "no");
            ObscuredPrefs.SetString("rv", "no");
            ObscuredPrefs.SetString("bigute1", "no");
            ObscuredPrefs.SetString("bigute2", "no");
            ObscuredPrefs.SetString("buggy1", "no");
            ObscuredPrefs.SetString("buggy2", "no");
            ObscuredPrefs.SetString("dbuggy", "no");
            ObscuredPrefs.SetString("fire", "no");
            ObscuredPrefs.SetString("monster", "no");
            ObscuredPrefs.SetString("mute", "no");
            ObscuredPrefs.SetString("school", "no");
            ObscuredPrefs.SetString("sheriffcar", "no");
            ObscuredPrefs.SetString("war", "no");
            ObscuredPrefs.SetString("bigmonster", "no");
        }

        // This runs whether or not defaults were written; Single mode unloads the current scene,
        // which destroys this object along with it.
        SceneManager.LoadScene("Character", LoadSceneMode.Single);
    }
}
