/*
 * Moves an on-screen pointer image each frame and hides the system cursor when it starts. With a
 * gamepad connected, the stick axes move the pointer, and its local position is clamped to the
 * parent rect's bounds. Otherwise the pointer follows the mouse. Holding Submit or the left mouse
 * button swaps in the pressed sprite. After 3 seconds without movement the image fades out, and
 * any movement restores full opacity.
 */
using UnityEngine;
using UnityEngine.UI;

public class VirtualPointer : MonoBehaviour {
    public RectTransform ParentRT;
    public Image mImage;

    /// <summary>
    /// lastPos and lastMoveTime record the most recent position change and drive the idle fade-out.
    /// </summary>
    private Vector3 lastPos;
    private float lastMoveTime;

    private bool isMousePressed;
    public Sprite pressedSprite;
    public Sprite defaultSprite;
    void Start () {
        Cursor.visible = false;
        lastMoveTime = Time.time;
        lastPos = transform.position;
    }
	
	// Update is called once per frame
	void Update () {
        if(MultiplatformSupport.GetInstance().isGamePadConnected())
        {
            float movex = Input.GetAxis("ControllerX");
            float movey = Input.GetAxis("ControllerY");
            // Speed is 500 units per second at full deflection, so an axis value of 1 over a 0.02
            // s frame moves 10 units.
            transform.position = new Vector3(transform.position.x + movex * Time.deltaTime * 500, transform.position.y + movey * Time.deltaTime * 500, transform.position.z);
            bool needMoveX=false;
            bool needMoveY=false;
            // The allowed range is half the parent rect's size on each side of local zero, so a
            // width of 800 allows x from -400 to 400.
            if(transform.localPosition.x < -ParentRT.rect.width/2||transform.localPosition.x>ParentRT.rect.width/2)
            {
                needMoveX = true;
            }
            else
            {
                needMoveX = false;
            }

            if (transform.localPosition.y < -ParentRT.rect.height / 2 || transform.localPosition.y > ParentRT.rect.height / 2 )
            {
                needMoveY = true;
            }
            else
            {
                needMoveY = false;
            }
            if(needMoveX)
            {
                float dest;
                // The sign picks which edge was overshot, so the pointer snaps back onto the
                // nearest edge.
                if(transform.localPosition.x<0)
                {
                    dest = -ParentRT.rect.width / 2;
                }
                else
                {
                    dest = ParentRT.rect.width / 2 ;
                }
                // Clamping also resets local z to 0.
                Vector3 cp = new Vector3(dest, transform.localPosition.y, 0);
                transform.localPosition = cp;
            }
            if (needMoveY)
            {
                
                float dest;
                if (transform.localPosition.y < 0)
                {
                    dest = -ParentRT.rect.height / 2;
                }
                else
                {
                    dest = ParentRT.rect.height / 2;
                }
                Vector3 cp = new Vector3(transform.localPosition.x, dest, 0);
                transform.localPosition = cp;
            }

            if (Input.GetButton("Submit"))
            {
                
                isMousePressed = true;
                Debug.Log("down");
            }
            else
            {
                isMousePressed = false;
            }
        }
        else
        {
            transform.position = Input.mousePosition;

            if (Input.GetMouseButton(0))
            {
                isMousePressed = true;
            }
            else
            {
                isMousePressed = false;
            }
        }
        if (isMousePressed)
        {
            mImage.sprite = pressedSprite;
        }
        else
        {
            mImage.sprite = defaultSprite;
        }
        // Any position change, from stick or mouse, counts as activity and makes the image fully
        // opaque again.
        if (transform.position != lastPos)
        {
            lastMoveTime = Time.time;
            mImage.color = new Color(mImage.color.r, mImage.color.g, mImage.color.b, 1);
            lastPos = transform.position;
        }
        else if (Time.time - lastMoveTime > 3)
        {
            // Each frame moves alpha a fraction Time.deltaTime*3 of the way toward 0, so at 60 fps
            // an alpha of 1 becomes 0.95, and the fade slows as alpha nears zero.
            mImage.color = Color.Lerp(mImage.color, new Color(mImage.color.r, mImage.color.g, mImage.color.b, 0), Time.deltaTime * 3);
        }
        
    }
}
