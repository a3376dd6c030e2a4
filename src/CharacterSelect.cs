/*
 * Runs the main menu scene. On start it restores normal time and audio, shows the best score and
 * coins, and spawns display copies of the saved character and vehicle. The button handlers load
 * the other scenes or open the leaderboard, and holding Escape quits the application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AppAdvisory.social;

public class CharacterSelect : MonoBehaviour
{
  public Text textBS;
  public Text textCoin;
  public GameObject[] characters;
  public GameObject[] vehicles;
  public Transform vehiclePos;

  void Start()
  {
    // Resets the time scale and the audio pause, since another scene may have left them changed.
    Time.timeScale = 1;
    AudioListener.pause = false;
    textBS.text = DataManager.instance.getBestScore().ToString();
    textCoin.text = DataManager.instance.getCurCoin().ToString();
    createChar();
    createVehicle();
  }

  private void Update()
  {
    if (Input.GetKey(KeyCode.Escape))
    {
      Application.Quit();

      return;
    }
  }

  public void gameStart()
  {
    SceneManager.LoadScene("Play");
  }

  public void charSel()
  {
    SceneManager.LoadScene("CharSel");
  }

  public void vehicleSel()
  {
    SceneManager.LoadScene("VehicleSel");
  }

  public void shop()
  {
    SceneManager.LoadScene("Shop");
  }

  public void leaderboard()
  {
    LeaderboardManager.ShowLeaderboardUI();
  }

  public void createChar()
  {
    string curChar = DataManager.instance.getCurSelChar();
    for (int i = 0; i < characters.Length; i++)
    {
      if (characters[i].GetComponent<Player>().codename == curChar)
      {
        GameObject b = Instantiate(characters[i], Vector3.zero, Quaternion.identity);
        // The spawned copy is flagged notPlay and has gravity turned off, so it stays in place as
        // a static display.
        b.GetComponent<Player>().notPlay = true;
        b.GetComponent<Rigidbody>().useGravity = false;
        b.GetComponent<Player>().readyCharacter();
        break;
      }
    }
  }

  public void createVehicle()
  {
    string curV = DataManager.instance.getCurSelVehicle();
    for (int i = 0; i < vehicles.Length; i++)
    {
      if (vehicles[i].GetComponent<HoverCarControl>().codeName == curV)
      {
        GameObject cc = Instantiate(vehicles[i], vehiclePos);
        cc.GetComponent<HoverCarControl>().isIdle = true;
        // Records the shown vehicle's type in DataManager, which holds it only in memory.
        DataManager.instance.setCurSelVehicleType(cc.GetComponent<HoverCarControl>().type);
        break;
      }
    }
  }
}
