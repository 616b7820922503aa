using UnityEngine;
public class ShadowController : MonoBehaviour {

    // Make the shadow show on the character

    // Update is called once per frame
    void Update()
    {
        // Locate the position and the rotation
        transform.position = transform.parent.position + Vector3.up * 3.5f;
        // Rotate around the local x-axis
        transform.localEulerAngles = new Vector3(90, 0, 0);
    }
}
