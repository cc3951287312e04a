/*
 * Fires a wingman's bullet volleys in bursts. Update does nothing while time is stopped. A wingman
 * set up by initPreview fires from the strengthen entry for its own id and level. Any other
 * wingman fires only while the player exists, is in control, uses the FLY_STB type, and is not in
 * super bullet, skill or stop-fire mode. Both paths share the count, delay and rate timers, and
 * each volley spawns one prefab per bullet-node entry and registers it in GameManager.bulletList.
 */
using UnityEngine;

public class WingMan : MonoBehaviour
{
    public Transform rocketTransform;
    /// <summary>
    /// Seconds accumulated in the pause after a burst; reset together with count when it reaches
    /// the strengthen rate.
    /// </summary>
    private float rate;
    /// <summary>
    /// Volleys fired in the current burst, kept as a float and compared with bulletTimes.
    /// </summary>
    private float count;

    /// <summary>
    /// Seconds since the last volley; zeroed after each one, so the first volley after a pause
    /// waits a full bulletDelay.
    /// </summary>
    private float delay;
    /// <summary>
    /// Only initPreview sets this, so other wingmen go through the live player checks.
    /// </summary>
    private bool isPreview;
    private int wLevel;
    private string id;
    // Use this for initialization
    public void initPreview(string id, int wLevel)
    {
        // id and wLevel select the strengthen entry that firePreview reads each frame.
        this.id = id;
        isPreview = true;
        this.wLevel = wLevel;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.getInstance().timeStop)
            return;
        
        if (isPreview)
        {
            firePreview();
        }
        else if (GameManager.getInstance().playerControl != null && !GameManager.getInstance().playerControl.outOfcontrol && GameManager.getInstance().playerControl.FLY_TYPE == PlayerControl.FLY_STB && !GameManager.getInstance().playerControl.isSuperBullet && !GameManager.getInstance().playerControl.isSkill && !PlayerControl.stopFire)
        {
            fire();
        }
    }

    public void firePreview()
    {
        // With bulletTimes 3, bulletDelay 0.1 and rate 1, there are three volleys 0.1 s apart, a
        // one-second pause, and then the next burst after another 0.1 s.
        if (count < GameManager.getInstance().getWStrengthen(id, wLevel).bulletTimes)
        {
            delay += Time.deltaTime;
            if (delay >= GameManager.getInstance().getWStrengthen(id, wLevel).bulletDelay)
            {
                string bulletId = GameManager.getInstance().getWStrengthen(id, wLevel).bulletId;
                GameManager.BulletNode bulletRes = GameManager.getInstance().bulletRes[bulletId];
                for (int i = 0; i < bulletRes.bullets.Length; i++)
                {
                    float angle = bulletRes.rotations[i];
                    if (name.Equals("Wingman2"))
                    {
                        angle = -bulletRes.rotations[i];
                    }
                    // The spawn rotation is this entry's rotation from the bullet node, around the
                    // z axis.
                    Quaternion q = Quaternion.AngleAxis(bulletRes.rotations[i], new Vector3(0, 0, 1));
                    GameObject go =Instantiate(Resources.Load("Prefabs/Bullets/" + bulletRes.bullets[i]), transform.position, q) as GameObject;
                    MonsterBullet bullet = go.GetComponent<MonsterBullet>();
                    GameManager.getInstance().bulletList.Add(go);
                    // The object named Wingman2 passes the mirrored index Length - i - 1, so with
                    // three bullets, entry 0 is set up as index 2.
                    if (name.Equals("Wingman2"))
                    {
                        // Preview bullets are flagged before initBullet runs.
                        bullet.isPreview = isPreview;
                        bullet.initBullet(bulletRes.bullets.Length - i - 1, bulletRes.speeds[i], bulletRes.curves[i], bulletRes.angles[i],bulletRes.range, bulletRes.damage[i], transform, "winmanbullet", bulletRes.bullets.Length,bulletRes.off, Vector2.zero);
                    }
                    else
                    {
                        bullet.isPreview = isPreview;
                        bullet.initBullet(i, bulletRes.speeds[i],bulletRes.curves[i],bulletRes.angles[i],bulletRes.range, bulletRes.damage[i], transform, "winmanbullet", bulletRes.bullets.Length,bulletRes.off, Vector2.zero);
                    }
                }
                count++;
                delay = 0;
            }
        }
        else
        {
            rate += Time.deltaTime;
            if (rate >= GameManager.getInstance().getWStrengthen(id, wLevel).rate)
            {
                count = 0f;
                rate = 0f;
            }
        }
    }

    public void fire()
    {
        if (count < GameManager.getInstance().playerControl.getWstg().bulletTimes)
        {
            delay += Time.deltaTime;
            if (delay >= GameManager.getInstance().playerControl.getWstg().bulletDelay)
            {
                // Live fire reads the bullet id from the current strengthen entry for the player's
                // wingman level, while the timing values come from playerControl.getWstg.
                int wlevel = GameManager.getInstance().playerControl.getWStgLevel();
                string id = GameManager.getInstance().getCurrentWStrengthen(wlevel).bulletId;
                GameManager.BulletNode bulletRes = GameManager.getInstance().bulletRes[id];
                for (int i = 0; i < bulletRes.bullets.Length; i++)
                {
                    float angle = bulletRes.rotations[i];
                    if (name.Equals("Wingman2"))
                    {
                        angle = -bulletRes.rotations[i];
                    }
                    float ownAngle;Vector3 axis;
                    transform.rotation.ToAngleAxis(out ownAngle, out axis);
                    // Adds the angle that ToAngleAxis returns for the wingman's own rotation to
                    // the bullet node's rotation.
                    Quaternion q = Quaternion.AngleAxis(bulletRes.rotations[i] + ownAngle, new Vector3(0, 0, 1));
                    GameObject go =Instantiate(Resources.Load("Prefabs/Bullets/" + bulletRes.bullets[i]), transform.position, q) as GameObject;
                    MonsterBullet bullet = go.GetComponent<MonsterBullet>();
                    GameManager.getInstance().bulletList.Add(go);
                    if (name.Equals("Wingman2"))
                    {
                        bullet.initBullet(bulletRes.bullets.Length - i - 1, bulletRes.speeds[i], bulletRes.curves[i], bulletRes.angles[i],bulletRes.range, bulletRes.damage[i], transform, "winmanbullet", bulletRes.bullets.Length,bulletRes.off, Vector2.zero);
                    }
                    else
                    {
                        bullet.initBullet(i, bulletRes.speeds[i],bulletRes.curves[i],bulletRes.angles[i],bulletRes.range, bulletRes.damage[i], transform, "winmanbullet", bulletRes.bullets.Length,bulletRes.off, Vector2.zero);
                    }
                }
                count++;
                delay = 0;
            }
        }
        else
        {
            rate += Time.deltaTime;
            // The timing values are read again each frame, so a changed strengthen entry takes
            // effect at the next comparison.
            if (rate >= GameManager.getInstance().playerControl.getWstg().rate)
            {
                count = 0f;
                rate = 0f;
            }
        }
    }
}
