/*
 * Self-contained auto turret: it expires after life seconds, or once the player is more than 25
 * units ahead in Z. Meanwhile it aims rotateObj at a looked-up target and fires at most once per
 * fireRate seconds. fire applies random spread, chooses a single shot or a burst, and adds a
 * muzzle effect and a shell. createBullet spawns each bullet, sets its damage, pushes it along the
 * aim and schedules its removal.
 */
using UnityEngine;

public class Turret : MonoBehaviour {
    [Header("obj")]
    public GameObject rotateObj;
    public GameObject bullet;
    public Transform firePos;
    public GameObject fireEffect;
    public Transform fireEffectPos;
    public GameObject bulletShell;
    public Transform bulletShellPos;
    public AudioClip snd;
    public float vol;

    [Header("stat")]
    public float life;
    public DamageType damageType;
    public float power;
    public float fireRate;
    public int bulletCount;
    public int burst;
    public float spread;
    public float bulletLife;
    public bool rotateToTarget;

    float lastFire;
    GameObject curTarget;
    float lastTargetCheck;

	// Use this for initialization
	void Start () {
        Destroy(gameObject, life);
    }
	
	// Update is called once per frame
	void Update () {
        // z is how far the player is ahead of the turret; beyond 25 the turret is removed.
        float z = PlayerManager.instance.getPlayerPosition().z - transform.position.z;
        if (z > 25) {
            Destroy(gameObject);return;
        }
        // The first lookup frame only acquires a target, and firing starts on the next frame;
        // after that the target refreshes at most every 0.2 s.
        if (curTarget == null) {
            curTarget = RoadManager.instance.getNearZom(transform.position);
            return;
        } else {
            if (lastTargetCheck + 0.2f < Time.time) {
                curTarget = RoadManager.instance.getNearZom(transform.position);
                lastTargetCheck = Time.time;
            }
        }
        if (curTarget) {
            Vector3 shootDir = curTarget.transform.position - transform.position;
            rotateObj.transform.localRotation = Quaternion.LookRotation(shootDir);
            if (lastFire + fireRate < Time.time) {
                fire(rotateObj.transform.forward);
                lastFire = Time.time;
            }
        }
    }

    void fire(Vector3 shootDir)
    {
        Vector3 newShootDir = shootDir;

        // Spread offsets only the X and Z of the direction, by up to ±spread each.
        if (spread > 0)
        {
            newShootDir.x = newShootDir.x + Random.Range(-spread, spread);
            newShootDir.z = newShootDir.z + Random.Range(-spread, spread);
        }

        // A burst fires burst + 1 bullets, each with its own spread and a 0.4 s life, so burst 3
        // gives 4 bullets; single shots use bulletLife instead. Each call plays one sound.
        if (burst > 1)
        {
            createBullet(newShootDir, 0.4f);
            for (int i = 0; i < burst; i++) {
                Vector3 newShootDir2 = shootDir;
                if (spread > 0)
                {
                    newShootDir2.x = newShootDir2.x + Random.Range(-spread, spread);
                    newShootDir2.z = newShootDir2.z + Random.Range(-spread, spread);
                }
                createBullet(newShootDir2, 0.4f);
            }
            SoundManager.instance.audioFx.PlayOneShot(snd, vol);
        }
        else {
            createBullet(newShootDir, bulletLife);
            SoundManager.instance.audioFx.PlayOneShot(snd, vol);
        }

        if (fireEffect) {
            Destroy(Instantiate(fireEffect, fireEffectPos), 1);
        }

        if (bulletShell)
        {
            GameObject shell = Instantiate(bulletShell, bulletShellPos.position, Quaternion.identity);
            // Shells get a fixed push and spin and are removed after 1 s.
            shell.GetComponent<Rigidbody>().AddForce(new Vector3(1, 1, 0) * 100);
            shell.GetComponent<Rigidbody>().AddRelativeTorque(new Vector3(1, 0, 1) * 1000);
            Destroy(shell, 1);
        }
    }

    void createBullet(Vector3 shootDir, float destroyTime) {
        GameObject tempOBJ = Instantiate(bullet, firePos.position, Quaternion.identity);
        if (rotateToTarget) {
            tempOBJ.transform.localRotation = Quaternion.LookRotation(shootDir);
        }
        tempOBJ.GetComponent<Bullet>().damage.type = damageType;
        tempOBJ.GetComponent<Bullet>().damage.power = power;
        // Every turret bullet has an explosion radius of 5.
        tempOBJ.GetComponent<Bullet>().damage.explosionRadius = 5;
        // The force uses the direction without normalising it, so spread also changes the bullet's
        // speed slightly.
        tempOBJ.GetComponent<Rigidbody>().AddForce(shootDir * 400);
        Destroy(tempOBJ, destroyTime);
    }
}
