/*
 * Makes the camera follow the ship once the game has started and shakes it around the ship after a
 * crash. Before the start it parks the camera 5 units above the object named Warp_Gate.
 */
using UnityEngine;

public class CameraMove_Script : MonoBehaviour
{
    public GameManager_Script Manager;
    public GameObject Ship;

    private Transform Target;
    public Vector3 ShakeCameraPos;
    public float ShakePower = 3f;
    


    

    void Start ()
    {
        Target = Ship.transform;
	}

    // Update is called once per frame
    void Update()
    {


    }

    void LateUpdate()
    {
        if (Manager.StartCheck == true)
        {
            ResetTarget();
            if (Manager.CrashCoverCheck == true)
            {

                // Shake power falls by 3 per second, so a shake that starts at 3 lasts about one
                // second. When it reaches zero, the crash flag is cleared and the power is reset
                // for the next crash.
                if (ShakePower > 0)
                {
                    ShakePower -= 3 * Time.deltaTime;
                }
                else
                {
                    Manager.CrashCoverCheck = false;
                    ShakePower = 3f;
                }
                // The offset is a random point inside a circle of radius ShakePower/10, for
                // example at most 0.3 units at full power.
                ShakeCameraPos = Random.insideUnitCircle * ShakePower / 10;
                gameObject.transform.position = new Vector3(ShakeCameraPos.x + Target.position.x, ShakeCameraPos.y + Target.position.y, transform.position.z);
                transform.position = new Vector3(ShakeCameraPos.x + Target.position.x, ShakeCameraPos.y + Target.position.y, transform.position.z);
            }
            else
            {
                transform.position = new Vector3(Target.position.x, Target.position.y, transform.position.z);
            }
        }
        else
        {
            gameObject.transform.position = new Vector3(GameObject.Find("Warp_Gate").transform.position.x, GameObject.Find("Warp_Gate").transform.position.y + 5, -10);
        }
    }

    public void ResetTarget()
    {
        Target = Ship.transform;

    }
}
