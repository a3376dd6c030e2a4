/*
 * Keeps a single persistent object that wraps ObscuredPrefs for coins, best score, the chosen
 * character and vehicle, and unlock flags. The chosen vehicle type lives only in a field and is
 * not saved to prefs.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class DataManager : MonoBehaviour
{
  public static DataManager instance = null;

  private VehicleType vt;

  /// <summary>
  /// The first instance becomes the shared one and survives scene loads; any later copy destroys
  /// its own object.
  /// </summary>
  void Awake()
  {
    if (instance == null)
    {
      instance = this;
    }
    else if (instance != this)
    {
      Destroy(gameObject);
    }

    vt = VehicleType.No;

    DontDestroyOnLoad(gameObject);
  }

  public ObscuredInt getCurCoin()
  {
    return ObscuredPrefs.GetInt("mycoin");
  }

  public void addCoin(ObscuredInt c)
  {
    // Reads the total, adds c and writes it back, so a negative c spends coins: 200 plus -150
    // stores 50.
    ObscuredInt mc = getCurCoin();
    mc += c;
    ObscuredPrefs.SetInt("mycoin", mc);
  }

  public ObscuredInt getBestScore()
  {
    return ObscuredPrefs.GetInt("bestscore");
  }

  public void setBestScore(ObscuredInt s)
  {
    ObscuredPrefs.SetInt("bestscore", s);
  }

  public ObscuredString getCurSelChar()
  {
    return ObscuredPrefs.GetString("curcharac");
  }

  public void setCurSelChar(ObscuredString cn)
  {
    ObscuredPrefs.SetString("curcharac", cn);
  }

  public void buyChar(ObscuredString cn)
  {
    // The codename itself is the pref key, and "yes" marks it owned; CharSelUI reads this same
    // key.
    ObscuredPrefs.SetString(cn, "yes");
  }

  public ObscuredString getCurSelVehicle()
  {
    return ObscuredPrefs.GetString("curvehicle");
  }

  public void setCurSelVehicle(ObscuredString cn)
  {
    ObscuredPrefs.SetString("curvehicle", cn);
  }

  public void setCurSelVehicleType(VehicleType type)
  {
    vt = type;
  }

  public VehicleType getCurSelVehicleType()
  {
    return vt;
  }

  public void buyVehicle(ObscuredString cn)
  {
    // Uses the same codename-keyed "yes" flag as buyChar.
    ObscuredPrefs.SetString(cn, "yes");
  }
}
