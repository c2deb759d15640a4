/*
 * Controls the player's vehicle, which is one of several bodies in conteiners; only activeObj is
 * enabled at a time. The buttons wired in Start swap bodies and set state. Update uses state and
 * the static speed to drain oil, refresh the sliders, drive the robot horizontally and switch the
 * plane's gravity. Damage, drowning or an empty tank end the run: die hides the player, and two
 * seconds later Game.Complete(false, 0) shows the loss.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {

    public const int CAR_STATE = 0;
    public const int ROBOT_STATE = 1;
    public const int ROBOTRUN_STATE = 2;
    public const int ROBOTJUMP_STATE = 3;
    public const int PLANE_STATE = 4;
    /// <summary>
    /// Both use a 0..100 scale, and the sliders show them divided by 100.
    /// </summary>
    public float hp = 100;
    public float oil = 100;
    public MButton transformToCar;
    public MButton transformToPlane;
    public MButton transformToRobot;
    public MButton JumpRobotBtn;
    public MSlider hpSlider;
    public MSlider oilSlider;
    public GameObject vsplesk;
    public GameObject boom;
    /// <summary>
    /// True for 0.5 s after a hit; while it is set, further damage is ignored.
    /// </summary>
    private bool flagTakeDmg;
    public GameObject activeObj;
    public GameObject[] conteiners;
    public int state;
    /// <summary>
    /// Not assigned in this class; Update reads it as the drive input, with 300 as the threshold
    /// between modes.
    /// </summary>
    public static float speed = 0;
	void Start () {
        transformToRobot.onClick = delegate(MButton a)
        {
            transformRobot();
            transformToRobot.enableBtnOnSec(5);
        };
        transformToCar.onClick = delegate(MButton a)
        {
            transformCar();
            transformToCar.enableBtnOnSec(5);
        };
        transformToPlane.onClick = delegate(MButton a)
        {
            transformToPlane.enableBtnOnSec(5);
            transformPlane();
        };
        JumpRobotBtn.onClick = delegate(MButton a)
        {
            jump();
        };
        // The player starts as the car with the jump button disabled; only the robot form enables
        // it.
        JumpRobotBtn.enable = false;
        activeObj = conteiners[CAR_STATE];
        state = CAR_STATE;
	}
    private void transformPlane()
    {
        // The old body's position is read before every body is deactivated. The new body appears
        // where the old one was, 2 units higher for the plane and 1.5 for the car and robot, with
        // its rotation reset.
        Vector3 pos = activeObj.transform.position;
        foreach (GameObject i in conteiners)
        {
            i.SetActive(false);
        }
        // The plane body is conteiners[2], while state records PLANE_STATE (4); oil then drains at
        // 4 + 1 = 5 units a second.
        activeObj = conteiners[2];
        activeObj.SetActive(true);
        pos.y += 2;
        activeObj.GetComponent<MSprite>().rotation = 0;
        activeObj.transform.position = pos;
        state = PLANE_STATE;
        JumpRobotBtn.enable = false;
    }
    private void transformCar()
    {
        Vector3 pos = activeObj.transform.position;
        foreach (GameObject i in conteiners)
        {
            i.SetActive(false);
        }
        activeObj = conteiners[CAR_STATE];
        activeObj.SetActive(true);
        pos.y += 1.5f;
        activeObj.GetComponent<MSprite>().rotation = 0;
        activeObj.transform.position = pos;
        state = CAR_STATE;
        JumpRobotBtn.enable = false;
    }
    private void transformRobot()
    {
        Vector3 pos = activeObj.transform.position;
        foreach (GameObject i in conteiners)
        {
            i.SetActive(false);
        }
        activeObj = conteiners[ROBOT_STATE];
        activeObj.SetActive(true);
        pos.y += 1.5f;
        activeObj.GetComponent<MSprite>().rotation = 0;
        activeObj.transform.position = pos;
        state = ROBOT_STATE;
        JumpRobotBtn.enable = true;
    }
    public void drown()
    {
        Vector3 pos = activeObj.transform.position;
        pos.z = -2;
        GameObject exp = Instantiate(vsplesk, pos, Quaternion.identity) as GameObject;
        exp.GetComponent<MyCfxScrip>().play();
        die();
    }
    /// <summary>
    /// With hp at 100, 40-point hits take it to 60, then 20, then -20, so the third hit kills. Hits
    /// that land within 0.5 s of the last counted one do nothing.
    /// </summary>
    public void dmg(float dmg)
    {
        if (!flagTakeDmg)
        {
            flagTakeDmg = true;
            Invoke("returnFlagtoFalse", 0.5f);
            hp -= dmg;
            if (hp <= 0)
            {
                // The explosion spawns at the body's position at z = -2 before the player is
                // hidden.
                Vector3 pos = activeObj.transform.position;
                pos.z = -2;
                GameObject exp = Instantiate(boom, pos, Quaternion.identity) as GameObject;
                exp.GetComponent<MyCfxScrip>().play();
                hpSlider.value = 0;
                die();
            }
        }
    }
    private void returnFlagtoFalse()
    {
        flagTakeDmg = false;
    }
    private void die()
    {
        gameObject.SetActive(false);
        Invoke("delayFinish", 2);
    }
    private void jump()
    {
        // Adds 8 to the vertical velocity and sets animator state 2. Update never overwrites state
        // 2, so it holds until returnAfterJump runs 1.4 s later.
        activeObj.rigidbody2D.velocity = new Vector2(activeObj.rigidbody2D.velocity.x, activeObj.rigidbody2D.velocity.y + 8);
        activeObj.GetComponent<Animator>().SetInteger("state", 2);
        Invoke("returnAfterJump",1.4f);
        JumpRobotBtn.enable = false;
    }
    private void returnAfterJump()
    {
        // If the player changed form during the jump, the animator and button are left as the new
        // form set them.
        if (state == ROBOT_STATE)
        {
            activeObj.GetComponent<Animator>().SetInteger("state", 0);
            JumpRobotBtn.enable = true;
        }
    }
    private void delayFinish()
    {
        Camera.main.GetComponent<Game>().Complete(false, 0);
    }
	void Update () {
            if (Time.timeScale != 0)
            {
                if (finishScript.finish == false)
                {
                    // The drain per second is state + 1: 1 for the car, 2 for the robot and 5 for
                    // the plane. It stops once finishScript.finish is set.
                    oil -= Time.deltaTime * (state + 1);
                    if (oil <= 0)
                    {
                        Camera.main.GetComponent<Game>().Complete(false, 0);
                    }
                    oilSlider.value = oil / 100;
                }
                if (hp > 0)
                {
                    hpSlider.value = hp / 100;
                }
                else
                {
                    hpSlider.value = 0;
                }
                // At exactly 300 neither branch runs, so velocity and gravity stay as they were.
                if (speed > 300)
                {
                    switch (state)
                    {
                        case ROBOT_STATE:
                            if (activeObj.GetComponent<Animator>().GetInteger("state") != 2)
                            {
                                activeObj.GetComponent<Animator>().SetInteger("state", 1);
                            }
                            // Horizontal velocity is speed divided by 100, so 450 gives 4.5
                            // units/s; vertical velocity is kept.
                            activeObj.rigidbody2D.velocity = new Vector2(speed / 100, activeObj.rigidbody2D.velocity.y);
                            break;
                        case PLANE_STATE:
                            // Above 300 the plane loses gravity and holds its height; below 300
                            // gravity goes back to 1.
                            activeObj.rigidbody2D.gravityScale = 0;
                            break;
                    }
                }
                if (speed < 300)
                {
                    if (state == ROBOT_STATE)
                    {
                        // Animator state 1 is set beyond ±300 and state 0 inside that range, never
                        // over an active jump (state 2). At speed 0 neither branch runs and the
                        // robot's velocity is not touched.
                        if (speed > 0)
                        {
                            if (activeObj.GetComponent<Animator>().GetInteger("state") != 2)
                            {
                                activeObj.GetComponent<Animator>().SetInteger("state", 0);
                            }
                            activeObj.rigidbody2D.velocity = new Vector2(speed / 100, activeObj.rigidbody2D.velocity.y);
                        }
                        if (speed < 0)
                        {
                            if (speed > -300)
                            {
                                if (activeObj.GetComponent<Animator>().GetInteger("state") != 2)
                                {
                                    activeObj.GetComponent<Animator>().SetInteger("state", 0);
                                }
                            }
                            if (speed < -300)
                            {
                                if (activeObj.GetComponent<Animator>().GetInteger("state") != 2)
                                {
                                    activeObj.GetComponent<Animator>().SetInteger("state", 1);
                                }
                            }
                            activeObj.rigidbody2D.velocity = new Vector2(speed / 100, activeObj.rigidbody2D.velocity.y);
                        }
                    }
                    if (state == PLANE_STATE)
                    {
                        activeObj.rigidbody2D.gravityScale = 1;
                    }
                }
            }
	}
}
