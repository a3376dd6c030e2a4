/*
 * Drives the on-foot player character: each frame it sets the rigidbody velocity from the HUD's
 * left pad and picks a walk blend, while a small state machine runs one coroutine per state.
 * setState stops the coroutine named after the old state and starts the one named after the new
 * state. So Normal (aim at a looked-up target and fire), WeaponChange (animator setup, then Normal
 * after 1.2 s), Idle and Dead each live in a method of that name. Trigger contacts build and
 * remove road, spawn enemies and apply item pickups, while weapons are prefabs instantiated into a
 * hand and tracked as primary, secondary and current. PlayerManager hides the object with getOn
 * while a vehicle is in use and restores it with getOff.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

[RequireComponent (typeof(Rigidbody))]
[RequireComponent (typeof(CapsuleCollider))]
[RequireComponent(typeof (DamageEffect.DamageEffectScript))]
[AddComponentMenu("ChaosRoad/Player")]

public class Player : MonoBehaviour {
	/// <summary>
	/// setState passes curState.ToString() to StartCoroutine, so a member's name must match its
	/// coroutine method; renaming either one breaks that state's behaviour.
	/// </summary>
	public enum State {
		None,
		Idle,
		Normal,
        WeaponChange,
        Vehicle,
        Dead,
        Rebirth
    }
	
	[Header("stat")]
    public ObscuredString codename;
    public ObscuredInt price;
    /// <summary>
    /// When set, Update does nothing, readyCharacter and newWeaponEquip leave the HUD alone, and
    /// WeaponChange ends in Idle instead of Normal.
    /// </summary>
    public bool notPlay;
	public State curState;
    /// <summary>
    /// Copied into healthMax in Awake, so the inspector value is the full-health amount; takeDamage
    /// clamps it at 0 and the HP pickup clamps it at healthMax.
    /// </summary>
    public ObscuredFloat health;
    public ObscuredFloat healthMax;
    public ObscuredFloat speed;
    /// <summary>
    /// Set for the 2 s window opened by noDamageOn; takeDamage ignores every hit while it is true.
    /// </summary>
    public ObscuredBool noDamage;
    /// <summary>
    /// Weapon type equipped by readyCharacter when no weapon is held yet.
    /// </summary>
    public WeaponType primaryWeaon;
	
    [Header("target")]
    GameObject curTarget;
    /// <summary>
    /// Time of the last target refresh in Normal; once a target exists, refreshes happen at most
    /// every 0.2 s.
    /// </summary>
    float lastTargetCheck;

    [Header("weapon")]
    public bool attackEnable = true;
    public Transform rightHand;
    public Transform leftHand;
    /// <summary>
    /// Points at priWeapon or secWeapon; the slot not in use is deactivated rather than destroyed,
    /// so switching back is instant.
    /// </summary>
    public Weapon curWeapon;
    public Weapon priWeapon;
    public Weapon secWeapon;
    /// <summary>
    /// Grenade pickups raise it and immediateGrenade lowers it, and each change is pushed to the
    /// HUD.
    /// </summary>
    public ObscuredInt greCount;

    /// <summary>
    /// Only one helper is kept: a new Helper pickup, Dead and getOn each call bye on the old one.
    /// </summary>
    Helper curHelper;

    Animator ani; 
	Rigidbody _rigidBody;
    GameObject mesh;
    DamageEffect.DamageEffectScript damEf;
	
	// Use this for initialization
	void Awake () {
        healthMax = health;
        ani = GetComponentInChildren<Animator>();
        _rigidBody = GetComponent<Rigidbody>();
        // The first child is treated as the visual mesh; aiming rotates it rather than the root,
        // so facing is separate from the movement velocity.
        mesh = transform.GetChild(0).gameObject;
        damEf = GetComponent<DamageEffect.DamageEffectScript>();
        // No weapon pose until readyCharacter equips one.
        ani.SetInteger("WeaponType_int", (int)WeaponAni.None);
    }
	
	// Update is called once per frame
	void Update () {
        if (curState == State.Dead || notPlay) {
            return;
        }
        // Velocity is replaced every frame by the pad direction times speed, so releasing the pad
        // stops the body at once.
        _rigidBody.velocity = UIManager.instance.manHud.leftPadDir * speed;
        // Only the X and Z components pick the animation: 0 when standing, and a fixed 0.8 for any
        // movement whatever the pad magnitude.
        if (_rigidBody.velocity.x == 0 && _rigidBody.velocity.z == 0)
        {
            ani.SetFloat("Speed_f", 0);
        }
        else {
            ani.SetFloat("Speed_f", 0.8f);
        }
    }

    /// <summary>
    /// Called once after spawning (PlayerManager.createCharacter does this) to show the grenade
    /// count and equip primaryWeaon; if a weapon is already held, only the HUD is updated.
    /// </summary>
    public void readyCharacter() {
        if (!notPlay) {
            UIManager.instance.manHud.setGreCount(greCount);
        }
        if (curWeapon == null) {
            newWeaponEquip(primaryWeaon);
        }
    }

    /// <summary>
    /// Turns only the visual child around Y by r degrees; Normal overwrites this rotation whenever
    /// it has a target.
    /// </summary>
    public void rotateMesh(float r) {
        mesh.transform.Rotate(0, r, 0);
    }

    #region STATE
    /// <summary>
    /// Re-entering the current state is ignored, except for WeaponChange, which restarts so that a
    /// second switch gets a fresh 1.2 s wait. Stopping by string works here because this method
    /// also starts coroutines by string.
    /// </summary>
    public void setState(State s) {
        if (curState == s && curState != State.WeaponChange) {
            return;
        }

        StopCoroutine(curState.ToString());
        curState = s;
        StartCoroutine(curState.ToString());
    }

    #region WEAPON CHANGE
    /// <summary>
    /// Does nothing when there is no primary, the player is dead or the primary is already current;
    /// otherwise it hides the secondary, shows the primary and enters WeaponChange for the animator
    /// and HUD.
    /// </summary>
    public void changeToPrimary() {
        if (priWeapon == null || curState == State.Dead) {
            return;
        }
        if (curWeapon.weaponSlot == WeaponSlot.Primary)
        {
            return;
        }
        secWeapon.gameObject.SetActive(false);
        curWeapon = priWeapon;
        curWeapon.gameObject.SetActive(true);
        setState(State.WeaponChange);
    }

    /// <summary>
    /// Mirror of changeToPrimary; getNewWeapon also calls it after adding ammo to a held secondary
    /// of the same type.
    /// </summary>
    public void changeToSecondary()
    {
        if (secWeapon == null || curState == State.Dead)
        {
            return;
        }
        if (curWeapon.weaponSlot == WeaponSlot.Secondary)
        {
            return;
        }
        priWeapon.gameObject.SetActive(false);
        curWeapon = secWeapon;
        curWeapon.gameObject.SetActive(true);
        setState(State.WeaponChange);
    }
    #endregion

    #region IDLE
    /// <summary>
    /// Neutral pose used when notPlay is set: pistols keep a centred body, while other weapons keep
    /// the offset stance that WeaponChange uses. Runs for one frame and ends.
    /// </summary>
    IEnumerator Idle() {
        ani.SetFloat("Speed_f", 0);
        ani.SetBool("Shoot_b", false);
        ani.SetBool("FullAuto_b", false);
        if (curWeapon.weaponAni == WeaponAni.Pistol)
        {
            ani.SetFloat("Body_Horizontal_f", 0);
            ani.SetFloat("Body_Vertical_f", 0);
            ani.SetFloat("Head_Horizontal_f", 0);
        }
        else {
            ani.SetFloat("Body_Horizontal_f", 0.6f);
            ani.SetFloat("Body_Vertical_f", 0f);
            ani.SetFloat("Head_Horizontal_f", -0.6f);
        }
        yield return null;
    }
    #endregion

    #region NORMAL
    /// <summary>
    /// Loops while the state stays Normal. With no target it looks up again every frame and stops
    /// the weapon; with a target it refreshes at most every 0.2 s, so a nearer enemy takes over
    /// within that time, then aims the mesh and passes its forward direction to the weapon.
    /// </summary>
    IEnumerator Normal() {
        while (curState == State.Normal)
        {
            //TARGET
            if (curTarget == null)
            {
                curTarget = RoadManager.instance.getNearZom(transform.position);
                //idle
                curWeapon.stop();
            }
            else
            {
                if (lastTargetCheck + 0.2f < Time.time)
                {
                    curTarget = RoadManager.instance.getNearZom(transform.position);
                    lastTargetCheck = Time.time;
                }
                // The refresh above can return nothing, so the target is checked again before
                // aiming.
                if (curTarget)
                {
                    //look target
                    Vector3 shootDir = curTarget.transform.position - transform.position;
                    // Aim uses the full 3D offset, so a target above or below tilts the mesh.
                    mesh.transform.localRotation = Quaternion.LookRotation(shootDir);
                    //SHOT
                    if (curWeapon && attackEnable)
                    {
                        curWeapon._update(mesh.transform.forward);
                        if (secWeapon)
                        {
                            // Secondary ammo is sent to the HUD every frame while firing, even
                            // when the primary is current.
                            UIManager.instance.manHud.setSecBulletCount(secWeapon.bulletCount);
                        }
                        // An empty secondary is destroyed and the primary becomes current;
                        // switching the state to WeaponChange ends this loop.
                        if (curWeapon.bulletCount < 1 && curWeapon.weaponSlot == WeaponSlot.Secondary) {
                            Destroy(secWeapon.gameObject);
                            secWeapon = null;
                            curWeapon = priWeapon;
                            curWeapon.gameObject.SetActive(true);
                            setState(State.WeaponChange);
                        }
                    }
                }
            }
            yield return null;
        }
    }
    #endregion

    #region WEAPON CHANGE
    /// <summary>
    /// Shared by every equip and switch. Unless notPlay is set, it highlights the HUD slot and
    /// plays the equip sound. It then sets the animator's weapon type and pose, and after 1.2 s
    /// returns to Normal; with notPlay it goes straight to Idle.
    /// </summary>
    IEnumerator WeaponChange() {
        if (!notPlay) {
            if (curWeapon.weaponSlot == WeaponSlot.Primary)
            {
                UIManager.instance.manHud.selectPri();
            }
            else if (curWeapon.weaponSlot == WeaponSlot.Secondary)
            {
                UIManager.instance.manHud.selectSec();
            }
            SoundManager.instance.weaponEquip();
        }
        // Reload_b is cleared first, and only the bow branch sets it again.
        ani.SetInteger("WeaponType_int", (int) curWeapon.weaponAni);
        ani.SetBool("Reload_b", false);
        if (curWeapon.weaponAni == WeaponAni.Pistol)
        {
            //pistol
            ani.SetBool("Shoot_b", false);
            ani.SetBool("FullAuto_b", false);
            ani.SetFloat("Body_Horizontal_f", 0);
            ani.SetFloat("Body_Vertical_f", 0);
            ani.SetFloat("Head_Horizontal_f", 0);
        }
        else if (curWeapon.weaponAni == WeaponAni.Bow)
        {
            //bow
            ani.SetBool("Shoot_b", true);
            ani.SetBool("Reload_b", true);
            ani.SetBool("FullAuto_b", false);
            ani.SetFloat("Body_Horizontal_f", 0.6f);
            ani.SetFloat("Body_Vertical_f", 0.3f);
            ani.SetFloat("Head_Horizontal_f", -0.6f);
        }
        else
        {
            //others
            ani.SetBool("Shoot_b", false);
            ani.SetBool("FullAuto_b", false);
            ani.SetFloat("Body_Horizontal_f", 0.6f);
            ani.SetFloat("Body_Vertical_f", 0.3f);
            ani.SetFloat("Head_Horizontal_f", -0.6f);
        }
        if (notPlay)
        {
            setState(State.Idle);
        }
        else {
            yield return new WaitForSeconds(1.2f);
            setState(State.Normal);
        }
    }
    #endregion

    #region DEAD
    /// <summary>
    /// Entered from takeDamage when health reaches 0. Releases the helper, stops the weapon and
    /// makes the body heavy and high-drag so it settles instead of sliding; the result screen opens
    /// 2 s later.
    /// </summary>
    IEnumerator Dead() {
        if (curHelper) {
            curHelper.bye();
            curHelper = null;
        }
        curWeapon.stop();
        _rigidBody.velocity = Vector3.zero;
        _rigidBody.mass = 100;
        _rigidBody.drag = 5;
        _rigidBody.angularDrag = 5;
        ani.SetBool("Death_b", true);
        ani.SetInteger("DeathType_int", 2);
        yield return new WaitForSeconds(2);
        UIManager.instance.showResult();
        yield return null;
    }
    #endregion

    #region REBIRTH
    /// <summary>
    /// Called by PlayerManager.Continue2. Grants 2 s of invulnerability, refills health, restores
    /// the rigidbody values that Dead changed, snaps the animator to the Alive state and resumes
    /// Normal.
    /// </summary>
    public void Rebirth() {
        noDamageOn();
        health = healthMax;
        UIManager.instance.manHud.setHP(health, healthMax);
        _rigidBody.mass = 1;
        _rigidBody.drag = 1;
        _rigidBody.angularDrag = 1;
        ani.CrossFade("Alive", 0);
        ani.SetBool("Death_b", false);
        ani.SetInteger("Animation_int", 0);
        setState(State.Normal);
    }
    #endregion

    /// <summary>
    /// Each call schedules its own noDamageOff by name, so a second call within 2 s is cut short by
    /// the first call's timer.
    /// </summary>
    void noDamageOn() {
        noDamage = true;
        damEf.Blink(0, 2);
        Invoke("noDamageOff", 2);
    }

    void noDamageOff()
    {
        noDamage = false;
    }
    #endregion

    /// <summary>
    /// The collider's tag chooses the action: road creation or removal, enemy spawning on the
    /// parent Road, or an item pickup.
    /// </summary>
    void OnTriggerEnter(Collider coll) {
        if (coll.tag == "EventCreate")
        {
            RoadManager.instance.createRoad();
        }
        else if (coll.tag == "EventDestroy")
        {
            RoadManager.instance.destroyRoad(coll.gameObject);
        }
        else if (coll.tag == "EventZom")
        {
            Road r = coll.GetComponentInParent<Road>();
            RoadManager.instance.genZoms(r, transform.position, 120);
        }
        else if (coll.tag == "item")
        {
            Item item = coll.GetComponent<Item>();
            switch (item.type)
            {
                case Item.ItemType.Coin:
                    SoundManager.instance.audioFx.PlayOneShot(item.snd, 0.08f);
                    DataManager.instance.addCoin(1);
                    UIManager.instance.commonHud.updateCoin();
                    break;
                case Item.ItemType.Weapon:
                    WeaponType wType = item.weaponType;
                    // Grenades are counted, not equipped; other weapon types go through
                    // getNewWeapon, which may add ammo or replace the secondary.
                    if (wType == WeaponType.Grenade)
                    {
                        greCount += 1;
                        UIManager.instance.manHud.setGreCount(greCount);
                        SoundManager.instance.audioFx.PlayOneShot(item.snd, 0.1f);
                        Destroy(coll.gameObject);
                    }
                    else
                    {
                        getNewWeapon(wType);
                    }

                    // Pickup messages appear 10 units ahead of the player along Z.
                    Vector3 p0 = transform.position;
                    p0.z += 10;
                    EffectManager.instance.Msg3d(p0, item.itemName, 2);
                    break;
                case Item.ItemType.Vehicle:
                    // The vehicle is spawned at the player's position before getOn hides the
                    // player; createVehicle also clears PlayerManager.curCharacter.
                    PlayerManager.instance.createVehicle(item.vehicleType);
                    Vector3 p = transform.position;
                    p.z += 10;
                    EffectManager.instance.Msg3d(p, item.itemName, 2);
                    UIManager.instance.hudOnOff(false, true);
                    getOn();
                    SoundManager.instance.carStart();
                    break;
                case Item.ItemType.HP:
                    // Heals half of max health, capped: with healthMax 100 and health 70 the
                    // result of 120 is clamped to 100.
                    float hpAmount = healthMax / 2;
                    health = health + hpAmount;
                    if (health > healthMax)
                    {
                        health = healthMax;
                    }
                    UIManager.instance.manHud.setHP(health, healthMax);
                    Vector3 p2 = transform.position;
                    p2.z += 10;
                    EffectManager.instance.Msg3d(p2, item.itemName, 2);
                    break;
                case Item.ItemType.Missile:
                    Vector3 pos = transform.position;
                    // The strike spawns at a fixed x of 4, 40 up and 50 ahead;
                    // PlayerManager.Continue uses the same placement.
                    pos.x = 4; pos.y = 40; pos.z += 50;
                    Instantiate(WeaponManager.instance.getWeapon(WeaponType.MissileStrike), pos, Quaternion.identity).GetComponent<MissileStrike>().setTarget();
                    Vector3 p3 = transform.position;
                    p3.z += 10;
                    EffectManager.instance.Msg3d(p3, item.itemName, 2);
                    break;
                case Item.ItemType.Turret:
                    SoundManager.instance.audioFx.PlayOneShot(item.snd, 0.25f);
                    Instantiate(WeaponManager.instance.getWeapon(WeaponType.Turret), transform.position, Quaternion.identity);
                    Vector3 p4 = transform.position;
                    p4.z += 10;
                    EffectManager.instance.Msg3d(p4, item.itemName, 2);
                    break;
                case Item.ItemType.Helper:
                    // The old helper is told to leave before the new one is spawned.
                    if (curHelper) {
                        curHelper.bye();
                    }
                    curHelper = Instantiate(WeaponManager.instance.getWeapon(WeaponType.Helper), transform.position, Quaternion.identity).GetComponent<Helper>();
                    Vector3 p5 = transform.position;
                    p5.z += 10;
                    EffectManager.instance.Msg3d(p5, item.itemName, 2);
                    break;
            }
            // Every item is removed here after its effect.
            Destroy(coll.gameObject);
        }
    }

    #region OTHER
    /// <summary>
    /// Ignored while dead or invulnerable. Otherwise it spawns a 1.5 s blood effect 1.6 above the
    /// feet, subtracts d and blinks. At 0 or below, health is clamped to 0 and the state becomes
    /// Dead; for example, health 10 and d 15 give -5, stored as 0. The HUD is updated last in both
    /// cases.
    /// </summary>
    public void takeDamage(float d) {
        if (curState == State.Dead) {
            return;
        }
        if (noDamage) {
            return;
        }
        Vector3 tempPos = transform.position;
        tempPos.y += 1.6f;
        Destroy(Instantiate(EffectManager.instance.blood2, tempPos, Quaternion.identity), 1.5f);
        SoundManager.instance.carCrashZom();
        health = health - d;
        damEf.Blink(0, 0.15f);
        if (health <= 0)
        {
            health = 0;
            setState(State.Dead);
        }
        UIManager.instance.manHud.setHP(health, healthMax);
    }

    /// <summary>
    /// Instantiates the prefab under a hand (left for bows, right otherwise) and rotates it to fit.
    /// It is then assigned to the slot its Weapon component declares and made current. Both held
    /// weapons are hidden first, and the one in the other slot can be shown again by
    /// changeToPrimary or changeToSecondary. Ends in WeaponChange.
    /// </summary>
    public void newWeaponEquip(WeaponType type) {
        if (priWeapon) {
            priWeapon.gameObject.SetActive(false);
        }
        if (secWeapon)
        {
            secWeapon.gameObject.SetActive(false);
        }
        Transform tempTran = rightHand;
        if (type == WeaponType.Bow) {
            tempTran = leftHand;
        }
        GameObject tempOBJ = Instantiate(WeaponManager.instance.getWeapon(type), tempTran);
        if (type == WeaponType.Bow)
        {
            tempOBJ.transform.Rotate(0, -90, 0);
        }
        else {
            tempOBJ.transform.Rotate(180, -90, -90);
        }
        Weapon tempWeapon = tempOBJ.GetComponent<Weapon>();
        if (tempWeapon.weaponSlot == WeaponSlot.Primary)
        {
            priWeapon = tempWeapon;
            curWeapon = priWeapon;
        }
        else if (tempWeapon.weaponSlot == WeaponSlot.Secondary)
        {
            secWeapon = tempWeapon;
            curWeapon = secWeapon;
        }
        if (!notPlay) {
            // Empty slots show no icon.
            UIManager.instance.manHud.setPriSlotIcon(priWeapon ? priWeapon.icon : null);
            UIManager.instance.manHud.setSecSlotIcon(secWeapon ? secWeapon.icon : null);
        }
        setState(State.WeaponChange);
    }

    /// <summary>
    /// Reads the prefab's Weapon only to compare type and bullet count. If it matches the held
    /// secondary, that weapon's bulletCount grows by the prefab's (30 + 20 = 50) and it becomes
    /// current. Otherwise any held secondary is destroyed and the new weapon is equipped, whatever
    /// its slot.
    /// </summary>
    public void getNewWeapon(WeaponType type) {
        GameObject weapon = WeaponManager.instance.getWeapon(type);
        Weapon w = weapon.GetComponent<Weapon>();
        if (secWeapon)
        {
            if (secWeapon.weaponType == w.weaponType)
            {
                secWeapon.bulletCount += w.bulletCount;
                changeToSecondary();
            }
            else
            {
                Destroy(secWeapon.gameObject);
                secWeapon = null;
                newWeaponEquip(type);
            }
        }
        else
        {
            newWeaponEquip(type);
        }
    }

    /// <summary>
    /// Throws at the current target, or at a point 40 units ahead in Z when there is none; does
    /// nothing with no grenades or when dead.
    /// </summary>
    public void immediateGrenade() {
        if (greCount < 1 || curState == State.Dead) {
            return;
        }
        Vector3 pos = rightHand.position;
        GameObject tempOBJ = Instantiate(WeaponManager.instance.getWeapon(WeaponType.Grenade), pos, Quaternion.identity);
        Vector3 tarPos = Vector3.zero;
        if (curTarget)
        {
            tarPos = curTarget.transform.position;
        }
        else {
            tarPos = transform.position;
            tarPos.z += 40;
        }
        tempOBJ.GetComponent<Grenade>().setTargetPos(tarPos);
        greCount -= 1;
        UIManager.instance.manHud.setGreCount(greCount);
    }

    /// <summary>
    /// Hides the player while in a vehicle. It stops every state coroutine and sets State.None, so
    /// the later setState(Normal) in getOff is not skipped as a repeat, and it clears the pad
    /// direction so stale input does not carry over.
    /// </summary>
    public void getOn() {
        if (curHelper) {
            curHelper.bye();
            curHelper = null;
        }
        StopAllCoroutines();
        curState = State.None;
        gameObject.SetActive(false);
        UIManager.instance.manHud.leftPadDir = Vector3.zero;
    }

    /// <summary>
    /// Places the player on the ground 8 units behind the vehicle's position and grants 2 s of
    /// invulnerability. Reactivation must come before setState, because Unity cannot start a
    /// coroutine on an inactive object.
    /// </summary>
    public void getOff(Vector3 pos) {
        pos.y = 0;
        pos.z -= 8;
        gameObject.SetActive(true);
        transform.position = pos;
        noDamageOn();
        setState(State.Normal);
    }
    #endregion
}
