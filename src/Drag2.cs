using UnityEngine;

public class Drag2 : MonoBehaviour
{

    Vector3 point;
    Vector3 offsetval;
    GameObject obj;
    /// <summary>
    /// Static, so every Drag instance shares one flag; whichever object collided last decides it.
    /// Starts true before any collision.
    /// </summary>
    public static bool ishit = true;
    // Shared by every load: set and reset by the truck and the mines when it blows up.
    public static bool truckblast;
    // True once the dragged load is let go, false while it is dragged.
    public static bool dragStops;
    // True while the load touches the base; false once it lands on the truck or the platform.
    public static bool onbase;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDown()
    {
        point = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        // Keeps the press depth so the drag stays in the same plane.
        offsetval = gameObject.transform.position - Camera.main.WorldToScreenPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, point.z));

    }

    void OnMouseDrag()
    {
        if (JControlledCar.disableLoadDrag)
        {
            return;
        }
        dragStops = false;
        Vector3 cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, point.z);
        Vector3 cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint);
        // The offset is not applied, so the object's centre jumps to the cursor.
        gameObject.transform.position = cursorPosition;
    }

    void OnMouseUp()
    {
        dragStops = true;
    }

    void OnCollisionEnter(Collision col1)
    {
        if (col1.gameObject.name == "base")
        {
            onbase = true;
        }
        if (col1.gameObject.name == "truck" || col1.gameObject.name == "platform")
        {
            onbase = false;
        }

        // Matched by exact object name; other names leave the flag unchanged.
        if (col1.gameObject.name == "truck" || col1.gameObject.name == "base")
        {
            ishit = true;
        }

        if (col1.gameObject.name == "platform")
        {
            ishit = false;
        }
    }
}
