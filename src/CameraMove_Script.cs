using UnityEngine;

public class CameraMove_Script : MonoBehaviour
{
    public GameManager_Script Manager;
    public GameObject Ship;

    private Transform AT;
    public Vector3 ShakeCameraPos;
    public float ShakePower = 3f;
    


    

    void Start ()
    {
        AT = Ship.transform;
	}

    // Update is called once per frame
    void Update()
    {


    }

    /// <summary>
    /// LateUpdate runs after this frame's Update calls, so the camera follows the ship's latest
    /// position.
    /// </summary>
    void LateUpdate()
    {
        if (Manager.StartCheck == true)
        {
            ResetAT();
            if (Manager.CrashCoverCheck == true)
            {

                // Shake power drops by 3 per second, so starting from 3 it lasts about one second.
                // Then the flag clears and the power resets for the next crash.
                if (ShakePower > 0)
                {
                    ShakePower -= 3 * Time.deltaTime;
                }
                else
                {
                    Manager.CrashCoverCheck = false;
                    ShakePower = 3f;
                }
                // The offset radius is ShakePower / 10, so at most 0.3 units at first, shrinking
                // toward zero.
                ShakeCameraPos = Random.insideUnitCircle * ShakePower / 10;
                gameObject.transform.position = new Vector3(ShakeCameraPos.x + AT.position.x, ShakeCameraPos.y + AT.position.y, transform.position.z);
                transform.position = new Vector3(ShakeCameraPos.x + AT.position.x, ShakeCameraPos.y + AT.position.y, transform.position.z);
            }
            else
            {
                transform.position = new Vector3(AT.position.x, AT.position.y, transform.position.z);
            }
        }
        else
        {
            // Until the countdown ends, the camera holds 5 units above the warp gate at z = -10.
            gameObject.transform.position = new Vector3(GameObject.Find("Warp_Gate").transform.position.x, GameObject.Find("Warp_Gate").transform.position.y + 5, -10);
        }
    }

    public void ResetAT()
    {
        AT = Ship.transform;

    }
}
