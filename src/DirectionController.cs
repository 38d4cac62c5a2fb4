/*
 * Turns a held left mouse button into an on-screen stick while GameRuntime is PLAYING. On the
 * first frame of a press this object moves to the cursor, which becomes the centre; on later
 * frames the cursor's offset from the centre, capped at length 20, is placed on Pointer and passed
 * to PlayerController.SetDir. Releasing the button, or leaving PLAYING, hides VisualObj and clears
 * isShow, so the next press picks a new centre.
 */
using UnityEngine;

public class DirectionController : MonoBehaviour
{
    bool isShow = false;

    public Transform Pointer;
    public GameObject VisualObj;

    Vector2 centerPos;

    // Use this for initialization
    void Start ()
    {
        isShow = false;
        VisualObj.SetActive(false);
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(GameRuntime.Instance.state == GameRuntime.State.PLAYING && Input.GetMouseButton(0))
        {
            Vector3 mousePos = Input.mousePosition;
            if (!isShow)
            {
                SetCenterPosition(mousePos.x, mousePos.y);
            }
            VisualObj.SetActive(true);
            isShow = true;

            Vector2 delta = new Vector2(mousePos.x - centerPos.x, mousePos.y - centerPos.y);
            float len = delta.magnitude;
            // An offset of (30, 40) has length 50 and shrinks to (12, 16); one shorter than 1
            // leaves Pointer and the direction unchanged.
            if (len > 20)
            {
                delta *= 20.0f / len;
            }
            else if (len < 1)
            {
                return;
            }

            Vector3 ptr = Pointer.localPosition;
            ptr.x = delta.x;
            ptr.y = delta.y;
            Pointer.localPosition = ptr;

            PlayerController.Instance.SetDir(delta);
        }
        else
        {
            VisualObj.SetActive(false);
            isShow = false;
        }
	}

    void SetCenterPosition(float x, float y)
    {
        Vector3 center = transform.position;
        center.x = x;
        center.y = y;
        transform.position = center;
        centerPos = new Vector2(x, y);
    }
}
