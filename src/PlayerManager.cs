/*
 * Singleton that owns the player's current form: it spawns the selected character, swaps it for a
 * vehicle and back, and forwards HUD button input to whichever form is active. While a vehicle is
 * in use curCharacter is null, and oriCharacter keeps the hidden character for getOff. Each frame
 * it tracks the furthest Z reached and moves the road's back wall up behind it.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PlayerManager : MonoBehaviour {
    public static PlayerManager instance;

    [Header("character")]
    public Player[] characters;
    public Player curCharacter;
    /// <summary>
    /// Holds the spawned character while curCharacter is null during driving.
    /// </summary>
    Player oriCharacter;
    [Header("vehicle")]
    public HoverCarControl[] vehicles;
    public HoverCarControl curVehicle;

    [Header("stat")]
    public int distance;
    int bestDistance;
    /// <summary>
    /// Limits useCar to one use until Continue2 resets it.
    /// </summary>
    ObscuredBool carUsed = false;

    void Awake() {
        instance = this;
    }

    // Use this for initialization
    void Start () {
        createCharacter();
    }
	
	// Update is called once per frame
	void Update () {
        // Distance is the player's Z truncated to an int, and the wall only moves forward: at a
        // best of 100 it sits at Z 85, and walking back does not move it.
        distance = (int)getPlayerPosition().z;
        if (bestDistance < distance)
        {
            bestDistance = distance;
            Vector3 p = RoadManager.instance.backWall.transform.position;
            p.z = bestDistance - 15;
            RoadManager.instance.backWall.transform.position = p;
        }
    }

    #region CREATE CHARACTER/VEHICLE
    /// <summary>
    /// Spawns the prefab whose codename matches the saved selection; with no match nothing is
    /// spawned and curCharacter stays null.
    /// </summary>
    public void createCharacter() {
        ObscuredString name = DataManager.instance.getCurSelChar();
        for (int i = 0; i < characters.Length; i++) {
            if (characters[i].codename == name) {
                oriCharacter = Instantiate(characters[i], Vector3.zero, Quaternion.identity);
                curCharacter = oriCharacter;
                curCharacter.readyCharacter();
                break;
            }
        }
    }

    /// <summary>
    /// Spawns the matching vehicle 2 units above the character, so curCharacter must still be set
    /// when this is called; it is cleared only after its position is read.
    /// </summary>
    public void createVehicle(VehicleType type) {
        for (int i = 0; i < vehicles.Length; i++) {
            if (vehicles[i].type == type) {
                Vector3 tempPos = curCharacter.transform.position;
                tempPos.y += 2;
                curVehicle = Instantiate(vehicles[i], tempPos, Quaternion.identity);
                curCharacter = null;
                break;
            }
        }
    }

    /// <summary>
    /// Puts the character back next to the vehicle and removes the vehicle one second later.
    /// </summary>
    public void destroyVehicle() {
        if (curVehicle) {
            oriCharacter.getOff(curVehicle.transform.position);
            curCharacter = oriCharacter;
            Destroy(curVehicle.gameObject, 1);
            curVehicle = null;
            UIManager.instance.hudOnOff(true, false);
        }
    }
    #endregion

    #region VEHICLE LR DOWN & UP
    public void leftDown() {
        if (curVehicle) {
            curVehicle.leftDown();
        }
    }

    public void leftUp() {
        if (curVehicle) {
            curVehicle.leftUp();
        }
    }

    public void rightDown() {
        if (curVehicle) {
            curVehicle.rightDown();
        }
    }

    public void rightUp() {
        if (curVehicle) {
            curVehicle.rightUp();
        }
    }
    #endregion

    /// <summary>
    /// Returns the character's position first, then the vehicle's, and the origin when neither
    /// exists.
    /// </summary>
    public Vector3 getPlayerPosition() {
        if (curCharacter) {
            return curCharacter.transform.position;
        }
        if (curVehicle) {
            return curVehicle.transform.position;
        }
        return Vector3.zero;
    }

    public void greande() {
        if (curCharacter) {
            curCharacter.immediateGrenade();
        }
    }

    public void changeToPri() {
        if (curCharacter)
        {
            curCharacter.changeToPrimary();
        }
    }

    public void changeToSec() {
        if (curCharacter) {
            curCharacter.changeToSecondary();
        }
    }

    /// <summary>
    /// Allowed once per life and not while dead.
    /// </summary>
    public void useCar() {
        if (carUsed) {
            return;
        }
        if (curCharacter.curState == Player.State.Dead) {
            return;
        }
        curCharacter.getOn();
        createVehicle(DataManager.instance.getCurSelVehicleType());
        UIManager.instance.hudOnOff(false, true);
        SoundManager.instance.carStart();
        carUsed = true;
    }

    /// <summary>
    /// Drops a missile strike ahead of the character, then revives it 2.4 s later in Continue2,
    /// which also re-enables the car.
    /// </summary>
    public void Continue() {
        if (curCharacter) {
            Vector3 pos = curCharacter.transform.position;
            pos.x = 4; pos.y = 40; pos.z += 50;
            Instantiate(WeaponManager.instance.getWeapon(WeaponType.MissileStrike), pos, Quaternion.identity).GetComponent<MissileStrike>().setTarget();
            Invoke("Continue2", 2.4f);
        }
    }

    void Continue2()
    {
        if (curCharacter)
        {
            curCharacter.Rebirth();
            carUsed = false;
            UIManager.instance.manHud.checkCarButton();
        }
    }
}
