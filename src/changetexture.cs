/*
 * Draws a two-position gear knob (gear) on a base image (gearset) and moves it by vertical swipes.
 * Update checks each touch that lands inside gearset and remembers where it began. A later move of
 * 2 or more pixels down swaps in the Down texture, lowers the knob and sets the static swipegear.
 * A move of 2 or more pixels up restores the Up texture and position and clears swipegear. Start
 * resets both static flags, so they are readable from other classes without a reference.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class changetexture : MonoBehaviour {
	public GameObject gear;
	public GUITexture gearset;
	bool isclicked;

	/// <summary>
	/// Position of gear1 on clicking
	/// </summary>
	Vector2 pos1 = new Vector2(0.0f,0.0f);
	Vector2 pos2 = new Vector2(0.0f,0.0f);


	bool isdown;
	bool isright;
	bool isup;
	public static bool park;
    private static bool yesornot;
    void Start()
    {

        Input.multiTouchEnabled = true;
        // Adds the GUITexture that Update later fetches with GetComponent; the knob starts on the
        // Up texture from a Resources folder.
        gear.AddComponent<GUITexture>().texture = Resources.Load("Up") as Texture2D;



        gearset.GetComponent<GUITexture>().pixelInset = new Rect(4.51f, 0, Screen.width / 8, Screen.width / 6);

        // Places the knob relative to the base inset. At 1280 wide the base is 160 by 213 (integer
        // division 1280/6), so the knob sits at x≈69.6, y≈142, with side 1280/12=106.
        gear.GetComponent<GUITexture>().pixelInset = new Rect(gearset.pixelInset.width/2.3f, gearset.pixelInset.height/1.5f, Screen.width / 12, Screen.width / 12);

        swipegear = false;
        park = false;

    }

    void Update()
    {
        if (Input.touches.Length == 0)
        {

        }
        else
        {

            for (int i = 0; i < Input.touchCount; i++)
            {
                // Touches outside the gear base are ignored, and each touch is handled on its own.
                if (gearset.GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position))
                {
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        // Start point of the swipe; each Moved phase compares against it rather
                        // than against the previous frame.
                        pos1 = Input.GetTouch(i).position;
                    }
                    if (Input.GetTouch(i).phase == TouchPhase.Stationary)
                    {
                        pos2 = Input.GetTouch(i).position;
                    }
                    if (Input.GetTouch(i).phase == TouchPhase.Moved)
                    {
                        // Screen y grows upward, so a positive difference means the finger went
                        // down. The lowered knob sits at -height/8, for example -26.6 for a
                        // 213-high base.
                        if (pos1.y - Input.GetTouch(i).position.y >= 2)
                        {
                            gear.GetComponent<GUITexture>().texture = Resources.Load("Down") as Texture2D;
                            gear.GetComponent<GUITexture>().pixelInset = new Rect(gear.GetComponent<GUITexture>().pixelInset.x, -gearset.GetComponent<GUITexture>().pixelInset.height / 8, Screen.width / 12, Screen.width / 12);
                            isdown = true;
                            isup = false;
                            swipegear = true;
                        }

                        // Same y as in Start, so an upward swipe returns the knob exactly to its
                        // starting spot.
                        if (pos1.y - Input.GetTouch(i).position.y <= -2)
                        {
                            gear.GetComponent<GUITexture>().texture = Resources.Load("Up") as Texture2D;
                            gear.GetComponent<GUITexture>().pixelInset = new Rect(gear.GetComponent<GUITexture>().pixelInset.x, gearset.GetComponent<GUITexture>().pixelInset.height / 1.5f, Screen.width / 12, Screen.width / 12);
                            isup = true;
                            isdown = false;
                            swipegear = false;
                        }

                    }
                   
                }
            }

        }
    }
    void OnMouseDown()
    {

    }

    void OnMouseUp()
    {
        
    }
    
    void OnGUI()
    {
    
    }
    /// <summary>
    /// True after a downward swipe, false after an upward one; Start resets it to false.
    /// </summary>
    public static bool swipegear = false;
    
}
