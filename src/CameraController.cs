/*
 * Places the camera at a fixed local pose on start, then slides it along local x and z each frame
 * while the cached coordinates stay inside set ranges.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    float vX, vY, vZ;
     bool isMove = true;

	void Start ()
    {
        transform.localPosition = new Vector3(-11.95285f, 1f, -7.734857f);
        transform.localEulerAngles = new Vector3(20f, 80, 0f);
        transform.localScale = new Vector3(0.80913f, 0.80913f, 0.80913f);
        vX = transform.localPosition.x;
        vY = transform.localPosition.y;
        vZ = transform.localPosition.z;
	}
	
	//Update is called once per frame
	void Update ()
	{
        if (vZ >= -7.734857f && vZ <= -5.7f)
        {
            vZ += 1f * Time.deltaTime;
            transform.localPosition = new Vector3(vX, vY, vZ);
        }
        // x rises at 2.5 units per second from -11.95 to past 4.21, a 16.16-unit run that takes
        // about 6.5 seconds.
        if (vX >= -11.95285f && vX <= 4.21f)
        {
            vX += 2.5f * Time.deltaTime;
            transform.localPosition = new Vector3(vX, vY, vZ);
        }
        // Carries z on from about -5.75 up to -1.34, roughly 4.4 seconds at 1 unit per second.
        if (vZ >= -5.749467f && vZ <= -1.336443)
        {
            vZ += 1f * Time.deltaTime;
            transform.localPosition = new Vector3(vX, vY, vZ);
        }
        if (vX >= 4.217855 && vX <= 4.21f)
        {
            vX += 2.5f * Time.deltaTime;
            transform.localPosition = new Vector3(vX, vY, vZ);
        }
	}
}
