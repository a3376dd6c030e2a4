// The scenes Unity would load, built as plain objects: the fewest objects, components and
// inspector values the game needs, with their prefabs under an inactive holder. Art is blank:
// empty sprites and audio clips that carry only a name.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using DamageEffect;

public static class Scenes
{
  /// <summary>
  /// Holder of the current scene's prefabs. newPrefabs replaces it in every builder except splash,
  /// and the PREFABS helpers parent under whatever it holds.
  /// </summary>
  static Transform prefabs;

  public static void register()
  {
    // Keys are scene names; the menu builder answers to "Character", the scene
    // VehicleSelUI.backToMain asks for.
    Engine.scenes["Splash"] = splash;
    Engine.scenes["Character"] = menu;
    Engine.scenes["CharSel"] = charSel;
    Engine.scenes["VehicleSel"] = vehicleSel;
    Engine.scenes["Shop"] = shop;
    Engine.scenes["Play"] = play;
  }

  #region SCENES
  static void splash()
  {
    add<DataManager>(obj("DataManager"));
    SoundManager s = add<SoundManager>(obj("SoundManager"));
    // The AudioSource sits on SoundManager's own object and becomes audioFx, the source that
    // Grenade, Weapon and the car play one-shots through.
    s.audioFx = add<AudioSource>(s.gameObject);
    sounds(s);
    add<Watchman>(obj("Watchman"));
    add<FirstUI>(obj("FirstUI"));
  }

  static void menu()
  {
    newPrefabs();
    // Characters and vehicles here sit under the inactive holder, so CharacterSelect gets prefabs
    // to clone, not live objects.
    CharacterSelect cs = add<CharacterSelect>(GameObject.ui("CharacterSelect"));
    cs.textBS = text("bestScore");
    cs.textCoin = text("coin");
    cs.characters = characters(prefabs).Select(p => p.gameObject).ToArray();
    cs.vehicles = vehicles().Select(v => v.gameObject).ToArray();
    cs.vehiclePos = obj("vehiclePos", null, 6, 0, 0).transform;
    add<ObjRotate>(cs.vehiclePos.gameObject).yspeed = 30;
  }

  static void charSel()
  {
    newPrefabs();
    CharList cl = add<CharList>(obj("CharList"));
    // With a null parent these characters are live scene objects. display marks each notPlay and
    // turns gravity off so it does not fall.
    cl.cl = characters(null).Select(display).ToArray();
    CharSelUI ui = add<CharSelUI>(GameObject.ui("CharSelUI"));
    ui.cl = cl;
    // CharSelUI and VehicleSelUI share field names, so one selectUI fills both.
    selectUI(ui);
  }

  static void vehicleSel()
  {
    newPrefabs();
    VehicleSelUI ui = add<VehicleSelUI>(GameObject.ui("VehicleSelUI"));
    ui.vehicles = vehicles();
    // Unlike menu's, this vehiclePos is at the origin; VehicleSelUI instantiates its idle display
    // clone under it.
    ui.vehiclePos = obj("vehiclePos").transform;
    selectUI(ui);
  }

  static void shop()
  {
    newPrefabs();
    add<ShopUI>(GameObject.ui("ShopUI")).textCoin = text("coin");
    tiBilling b = add<tiBilling>(obj("tiBilling"));
    // The two arrays are parallel: tiBilling.buy(i) sells productIds[i] and credits coins[i]. For
    // example, buy3 is index 2, "coin_pack_3", worth 700.
    b.productIds = new[] { "coin_pack_1", "coin_pack_2", "coin_pack_3", "coin_pack_4", "coin_pack_5", "coin_pack_6" };
    b.coins = new[] { 100, 300, 700, 1500, 4000, 9000 };
    add<testList>(obj("testList")).cl = new[] { display(character("survivor01", 0, null)) };
  }

  static void play()
  {
    newPrefabs();
    PlayerManager pm = add<PlayerManager>(obj("PlayerManager"));
    pm.characters = characters(prefabs);
    pm.vehicles = vehicles();

    RoadManager rm = add<RoadManager>(obj("RoadManager"));
    rm.roadList = new[] { road() };
    // The first live road is a clone of the prefab. Its endPos and startZ are both 560, the length
    // the prefab's side walls span.
    Object.Instantiate(rm.roadList[0]).GetComponent<Road>().endPos = new Vector3(0, 0, 560);
    rm.startZ = 560;
    // This wall stands 15 behind the start and is tagged Wall so a car hitting it plays the crash
    // sound. Its 20-wide box fills the gap between the side walls at x −10 and 10.
    rm.backWall = obj("backWall", null, 0, 0, -15);
    rm.backWall.tag = "Wall";
    add<BoxCollider>(rm.backWall).size = new Vector3(20, 4, 1);

    ItemDropManager idm = add<ItemDropManager>(obj("ItemDropManager"));
    // Non-weapon items keep weaponType 0 (Pistol), and all but the two cars keep vehicleType No.
    idm.coin = item("Coin", Item.ItemType.Coin);
    idm.grenade = item("Grenade", Item.ItemType.Weapon, WeaponType.Grenade);
    idm.etcItem = new[] { item("HP", Item.ItemType.HP), item("Missile", Item.ItemType.Missile), item("Turret", Item.ItemType.Turret), item("Helper", Item.ItemType.Helper) };
    idm.weaponGroup1 = new[] { item("Rifle", Item.ItemType.Weapon, WeaponType.Rifle), item("Shotgun", Item.ItemType.Weapon, WeaponType.Shotgun) };
    GameObject car1 = item("Eastern", Item.ItemType.Vehicle, 0, VehicleType.Eastern);
    GameObject car2 = item("Muscle", Item.ItemType.Vehicle, 0, VehicleType.Muscle1);
    // Groups 1 and 3 share one array object, as do 2 and 4, so changing an element in one changes
    // its partner.
    idm.vehicleGroup1 = idm.vehicleGroup3 = new[] { car1 };
    idm.vehicleGroup2 = idm.vehicleGroup4 = new[] { car2 };

    EffectManager em = add<EffectManager>(obj("EffectManager"));
    em.blood1 = obj("blood1", prefabs);
    em.blood2 = obj("blood2", prefabs);
    em.crashBlood = obj("crashBlood", prefabs);
    // The floating-text prefab is a Text under the inactive holder; Msg3d clones it.
    em.msg3d = text("msg3d", prefabs.gameObject).gameObject;

    UIManager ui = add<UIManager>(GameObject.ui("UIManager"));
    ui.commonHud = add<CommonHud>(GameObject.ui("commonHud"));
    ui.commonHud.textDistance = text("distance", ui.commonHud.gameObject);
    ui.commonHud.textScore = text("score", ui.commonHud.gameObject, "0");
    ui.commonHud.textCoin = text("coin", ui.commonHud.gameObject);

    ManHud mh = ui.manHud = add<ManHud>(GameObject.ui("manHud"));
    GameObject m = mh.gameObject;
    // The health bar is 300 wide against image's default 100; show prints this as "hp width 300".
    mh.imgHP = image("hp", m, 300);
    mh.textGreCount = text("grenades", m);
    mh.imgPri = image("primarySlot", m);
    mh.imgSec = image("secondarySlot", m);
    mh.textSecBulletCount = text("ammo", m);
    mh.imgSelectPri = image("primarySelected", m);
    mh.imgSelectSec = image("secondarySelected", m);
    mh.textPri = text("primary", m, "primary");
    mh.textSec = text("secondary", m, "secondary");
    mh.buttonCarEnable = button("carButton", m);
    mh.iconEmpty = new Sprite { name = "empty" };
    mh.imgLeftPadBG = image("leftPad", m);
    mh.imgLeftPadBG.transform.position = new Vector3(200, 200, 0);
    // Each knob is a child of its pad, so it sits relative to the pad's position.
    mh.imgLeftPad = image("leftKnob", mh.imgLeftPadBG.gameObject);
    mh.imgRightPadBG = image("rightPad", m);
    mh.imgRightPadBG.transform.position = new Vector3(1080, 200, 0);
    mh.imgRightPad = image("rightKnob", mh.imgRightPadBG.gameObject);

    ui.carHud = add<CarHud>(GameObject.ui("carHud"));
    ui.carHud.imgHP = image("carHp", ui.carHud.gameObject, 300);

    ResultWindow rw = ui.resultWindow = add<ResultWindow>(GameObject.ui("resultWindow"));
    // This text is kept in no field; it only labels the window.
    text("result", rw.gameObject, "Game over");
    rw.continuePanel = text("continue", rw.gameObject, "Continue: 500 coins or an ad").gameObject;
    rw.freeCoinPanel = text("freeCoin", rw.gameObject, "Free coins: watch an ad").gameObject;
    rw.resultFreeCoinPanel = GameObject.ui("freeCoinResult");
    rw.resultFreeCoinPanel.transform.SetParent(rw.transform);
    rw.textResultFreeCoin = text("freeCoinReward", rw.resultFreeCoinPanel);
    // The window and the pause text are deactivated only after they are built.
    rw.gameObject.SetActive(false);
    ui.pauseWindow = text("pause", null, "Paused").gameObject;
    ui.pauseWindow.SetActive(false);

    add<tiUnityAds>(obj("tiUnityAds"));
  }
  #endregion

  #region PREFABS
  /// <summary>Prefabs sit under an inactive holder, so they get no messages; their clones do.</summary>
  static void newPrefabs()
  {
    // The holder is deactivated before anything is parented under it.
    prefabs = obj("prefabs").transform;
    prefabs.gameObject.SetActive(false);
    // This must follow the new holder, since the weapon prefabs parent under it. The WeaponManager
    // object itself stays at the root and active, so its Awake sets the instance.
    weaponManager();
  }

  static Player[] characters(Transform parent)
  {
    return new[] { character("survivor01", 0, parent), character("doctor", 100, parent), character("soldier", 250, parent) };
  }

  static Player character(string codename, int price, Transform parent)
  {
    GameObject g = obj(codename, parent);
    g.tag = "Player";
    GameObject mesh = obj("mesh", g.transform);
    add<Animator>(mesh);
    Player p = add<Player>(g);
    p.rightHand = obj("rightHand", mesh.transform, 0.4f, 1.2f, 0.3f).transform;
    p.leftHand = obj("leftHand", mesh.transform, -0.4f, 1.2f, 0.3f).transform;
    p.codename = codename;
    p.price = price;
    p.health = 100;
    p.speed = 6;
    p.greCount = 2;
    p.primaryWeaon = WeaponType.Pistol;
    // No CapsuleCollider is added in this method; this reads the one expected on g once Player is
    // added. Its center moves 1 up.
    p.GetComponent<CapsuleCollider>().center = new Vector3(0, 1, 0);
    return p;
  }

  static GameObject display(Player p)
  {
    p.notPlay = true;
    p.GetComponent<Rigidbody>().useGravity = false;
    return p.gameObject;
  }

  static HoverCarControl[] vehicles()
  {
    return new[] { vehicle("eastern", VehicleType.Eastern, 100), vehicle("muscle1", VehicleType.Muscle1, 300) };
  }

  static HoverCarControl vehicle(string codeName, VehicleType type, int price)
  {
    // Vehicles always go under the prefab holder, whichever scene builds them.
    HoverCarControl h = add<HoverCarControl>(obj(codeName, prefabs));
    h.codeName = codeName;
    h.type = type;
    h.price = price;
    BoxCollider c = add<BoxCollider>(h.gameObject);
    // A center of 0.75 with height 1.5 puts the box's bottom at y 0. It is 4 long along z, the
    // axis the car drives.
    c.center = new Vector3(0, 0.75f, 0);
    c.size = new Vector3(2, 1.5f, 4);
    return h;
  }

  static void weaponManager()
  {
    GameObject bullet = obj("bullet", prefabs);
    add<Bullet>(bullet).damage = new Damage { type = DamageType.Normal, power = 25 };
    Rigidbody r = add<Rigidbody>(bullet);
    // No gravity plus a trigger collider means Weapon's AddForce carries it straight, and Bullet
    // acts in OnTriggerEnter instead of bouncing.
    r.useGravity = false;
    r.mass = 0.2f;
    BoxCollider c = add<BoxCollider>(bullet);
    c.isTrigger = true;
    c.size = new Vector3(0.5f, 0.5f, 0.5f);

    GameObject helper = obj("helper", prefabs);
    GameObject mesh = obj("mesh", helper.transform);
    add<Animator>(mesh);
    Helper h = add<Helper>(helper);
    // The gun is made under prefabs, then moved under the helper's mesh. That way a clone's Weapon
    // finds the mesh's Animator through GetComponentInParent in Awake.
    h.weapon = weapon("helperGun", WeaponType.Rifle, WeaponSlot.Primary, WeaponAni.Rifle, 0, 0.3f, bullet).GetComponent<Weapon>();
    h.weapon.transform.SetParent(mesh.transform);

    GameObject turret = obj("turret", prefabs);
    Turret t = add<Turret>(turret);
    // The head sits 1 up and firePos 0.6 ahead of it, so the muzzle turns with rotateObj.
    t.rotateObj = obj("head", turret.transform, 0, 1, 0);
    t.firePos = obj("firePos", t.rotateObj.transform, 0, 0, 0.6f).transform;
    t.bullet = bullet;
    t.life = 15;
    t.power = 20;
    t.fireRate = 0.3f;
    t.bulletLife = 1.5f;
    t.vol = 0.2f;
    t.rotateToTarget = true;
    sounds(t);

    // Indexed by WeaponType's integer value: Pistol 0 through Helper 7. The null holds Bow's slot
    // so later entries keep their indices, and getWeapon(Bow) returns null.
    add<WeaponManager>(obj("WeaponManager")).weapons = new[] {
      weapon("pistol", WeaponType.Pistol, WeaponSlot.Primary, WeaponAni.Pistol, 0, 0.4f, bullet),
      weapon("rifle", WeaponType.Rifle, WeaponSlot.Secondary, WeaponAni.Rifle, 60, 0.12f, bullet),
      weapon("shotgun", WeaponType.Shotgun, WeaponSlot.Secondary, WeaponAni.Rifle, 20, 0.6f, bullet),
      null,
      explosive<Grenade>("grenade", 100, 6),
      explosive<MissileStrike>("missileStrike", 200, 8),
      turret,
      helper };
  }

  /// <summary>
  /// rate is the minimum gap between shots: rifle 0.12 allows at most about 8 a second. bullets
  /// only counts down on a Secondary, so the pistol's 0 is never spent.
  /// </summary>
  static GameObject weapon(string name, WeaponType type, WeaponSlot slot, WeaponAni ani, int bullets, float rate, GameObject bullet)
  {
    Weapon w = add<Weapon>(obj(name, prefabs));
    w.weaponType = type;
    w.weaponSlot = slot;
    w.weaponAni = ani;
    w.bulletCount = bullets;
    w.fireRate = rate;
    w.spread = 0.05f;
    w.bulletLife = 1.5f;
    w.vol = 0.2f;
    w.bullet = bullet;
    w.firePos = obj("firePos", w.transform, 0, 0, 0.5f).transform;
    w.icon = new Sprite { name = name };
    // Weapon's snd gets a clip named after the object, for example "rifle".
    sounds(w);
    return w.gameObject;
  }

  /// <summary>
  /// No Bullet is added here: Grenade and MissileStrike declare RequireComponent(Bullet), and this
  /// reads that Bullet to give it Explosion damage.
  /// </summary>
  static GameObject explosive<T>(string name, float power, float radius) where T : MonoBehaviour, new()
  {
    T e = add<T>(obj(name, prefabs));
    // grenade hits within 6 at 100 power; missileStrike hits within 8 at 200, once per zombie it
    // moves onto.
    e.GetComponent<Bullet>().damage = new Damage { type = DamageType.Explosion, power = power, explosionRadius = radius };
    sounds(e);
    return e.gameObject;
  }

  static GameObject road()
  {
    GameObject g = obj("road", prefabs);
    Road r = add<Road>(g);
    r.zl = new[] { zombie() };
    // Both zombie triggers and the create trigger lie inside the road's 560 length;
    // HoverCarControl matches these tag names.
    trigger("EventZom", g, 10);
    trigger("EventZom", g, 280);
    trigger("EventCreate", g, 300);
    // This road's own destroy trigger lies 40 into the next road.
    trigger("EventDestroy", g, 600);
    // Side walls are 560 long and centred at z 280, so each spans z 0 to 560. The 20-wide triggers
    // reach from wall to wall.
    foreach (float x in new[] { -10f, 10f })
    {
      GameObject w = obj("wall", g.transform, x, 0, 280);
      w.tag = "Wall";
      add<BoxCollider>(w).size = new Vector3(1, 4, 560);
    }
    return g;
  }

  static void trigger(string tag, GameObject road, float z)
  {
    // The name and the tag are both the event name; the car compares coll.tag.
    GameObject t = obj(tag, road.transform, 0, 0, z);
    t.tag = tag;
    BoxCollider c = add<BoxCollider>(t);
    c.isTrigger = true;
    c.size = new Vector3(20, 4, 1);
  }

  static GameObject zombie()
  {
    GameObject g = obj("zombie", prefabs);
    add<Animator>(obj("mesh", g.transform));
    Zombie z = add<Zombie>(g);
    add<Rigidbody>(g);
    add<DamageEffectScript>(g);
    BoxCollider c = add<BoxCollider>(g);
    c.center = new Vector3(0, 1, 0);
    c.size = new Vector3(1, 2, 1);
    // center sits 1 up, the middle of the 2-tall box whose center is also at y 1.
    z.center = obj("center", g.transform, 0, 1, 0).transform;
    z.health = 50;
    z.power = 10;
    z.velocity = 2;
    z.trace = true;
    z.traceUpdateTerm = 0.5f;
    z.point = 1;
    return g;
  }

  static GameObject item(string name, Item.ItemType type, WeaponType weaponType = 0, VehicleType vehicleType = VehicleType.No)
  {
    GameObject g = obj(name, prefabs);
    // Lowercase "item" is the tag the car checks when picking up coins.
    g.tag = "item";
    if (type == Item.ItemType.Helper)
    {
      add<Animator>(obj("mesh", g.transform));
    }
    Item it = add<Item>(g);
    it.type = type;
    it.weaponType = weaponType;
    it.vehicleType = vehicleType;
    it.itemName = name;
    it.life = 20;
    // No BoxCollider is added here; this reads the one expected once Item is added and turns it
    // into a trigger 0.5 up.
    BoxCollider c = it.GetComponent<BoxCollider>();
    c.isTrigger = true;
    c.center = new Vector3(0, 0.5f, 0);
    // Item's snd gets a clip named after the item, such as "Coin", the one the car plays on
    // pickup.
    sounds(it);
    return g;
  }
  #endregion

  #region PARTS
  static GameObject obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
  {
    GameObject g = new GameObject(name);
    // The parent is set first so the offsets are local; with a null parent they are world
    // coordinates.
    g.transform.SetParent(parent);
    g.transform.localPosition = new Vector3(x, y, z);
    return g;
  }

  static T add<T>(GameObject g) where T : Component, new()
  {
    return g.AddComponent<T>();
  }

  static Text text(string name, GameObject parent = null, string value = "")
  {
    GameObject g = GameObject.ui(name);
    // A null parent leaves the text at the root.
    g.transform.SetParent(parent?.transform);
    Text t = add<Text>(g);
    t.text = value;
    return t;
  }

  static Image image(string name, GameObject parent, float width = 100)
  {
    GameObject g = GameObject.ui(name);
    // parent is dereferenced without a null check, so image needs one. width sets sizeDelta.x, and
    // the height is fixed at 30.
    g.transform.SetParent(parent.transform);
    Image i = add<Image>(g);
    i.rectTransform.sizeDelta = new Vector2(width, 30);
    return i;
  }

  static GameObject button(string name, GameObject parent = null)
  {
    // A button is a Text labelled with its own name, with a Button on the same object.
    Text t = text(name, parent, name);
    add<Button>(t.gameObject);
    return t.gameObject;
  }

  /// <summary>The texts, buttons, buy panel, unlock text and particle the two select screens share.</summary>
  static void selectUI(dynamic ui)
  {
    // ui is dynamic, so field names resolve at run time. A name missing from either screen class
    // throws RuntimeBinderException while the scene builds.
    ui.textIndex = text("index");
    ui.textCoin = text("coin");
    ui.buttonSelect = button("select").GetComponent<Button>();
    ui.buttonBuy = button("buy").GetComponent<Button>();
    // textPrice is a child of the buy button and textBuyPrice of the buyAsk panel, so each hides
    // with its parent.
    ui.textPrice = text("price", ui.buttonBuy.gameObject);
    ui.panelBuyAsk = GameObject.ui("buyAsk");
    ui.textBuyPrice = text("buyPrice", ui.panelBuyAsk);
    // The panel starts hidden; showBuyAsk opens it.
    ui.panelBuyAsk.SetActive(false);
    ui.textUnlock = text("unlock", null, "Unlocked!");
    ui.unlockParticle = add<ParticleSystem>(obj("unlockParticle"));
  }

  /// <summary>Blank clips, named after the field, or after the object for a plain snd field.</summary>
  static void sounds(Component c)
  {
    // GetFields() returns only public fields, matched on exact type AudioClip.
    foreach (FieldInfo f in c.GetType().GetFields().Where(f => f.FieldType == typeof(AudioClip)))
    {
      // Example: Grenade's snd becomes a clip named "grenade", while any other AudioClip field
      // keeps its own field name.
      f.SetValue(c, new AudioClip { name = f.Name == "snd" ? c.name : f.Name });
    }
  }
  #endregion
}
