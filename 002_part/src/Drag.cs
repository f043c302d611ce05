using UnityEngine;

public class Drag : MonoBehaviour
{

    Vector3 point;
    Vector3 offsetval;
    GameObject obj;
    /// <summary>
    /// Static, so every Drag instance shares one flag; whichever object collided last decides it.
    /// Starts true before any collision.
    /// </summary>
    public static bool ishit = true;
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
        Vector3 cursorPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, point.z);
        Vector3 cursorPosition = Camera.main.ScreenToWorldPoint(cursorPoint);
        // The offset is not applied, so the object's centre jumps to the cursor.
        gameObject.transform.position = cursorPosition;
    }

    void OnCollisionEnter(Collision col1)
    {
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
