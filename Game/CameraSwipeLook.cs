/*
 * Turns the view from mouse and touch input: vertical motion pitches this object, horizontal
 * motion yaws the object named Player, so looking is split between camera and body.
 */
using UnityEngine;

public class CameraSwipeLook : MonoBehaviour {

    private Vector2 startPos;
    private GameObject playerCharacter;
    private float minLeftRight = -150f;
    private float maxLeftRight = -70f;

	// Use this for initialization
	void Start () {
        playerCharacter = GameObject.Find("Player");
	}
	
	// Update is called once per frame
	void Update () {
        Debug.Log(transform.rotation.x);
        transform.Rotate(-Input.GetAxis("Mouse Y") * 2, 0,0);
        playerCharacter.transform.Rotate(0, Input.GetAxis("Mouse X") * 2, 0);
        if (Input.touchCount == 2)
        {
            Quaternion curRot = transform.rotation;
            curRot.x = 0;
            curRot.y = 0;
            curRot.z = 0;
            transform.rotation = curRot;
        }
        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                if(touch.phase == TouchPhase.Began)
                {
                    startPos = touch.position;
                }
                else if(touch.phase == TouchPhase.Ended)
                {
                    // Removes the roll only; pitch and yaw stay.
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0);
                }
                else if(touch.phase == TouchPhase.Moved)
                {
                    // Offsets are measured from where the touch began, not from the last frame, so
                    // a held drag keeps turning: a finger 100 px left of its start yaws Player by
                    // 0.5 degrees every frame.
                    float dx = startPos.x - touch.position.x;
                    float dy = startPos.y - touch.position.y;
                    transform.Rotate(dy * 0.005f, 0,0);
                    playerCharacter.transform.Rotate(0, dx * 0.005f, 0);
                }
            }
        }
	}
}
