/*
 * Four trigger objects, named trigger1 to trigger4, each raise a matching static flag when an
 * object named COLLIDER enters them, then deactivate themselves. Start clears all four flags, so
 * each instance that starts resets them all.
 */
using UnityEngine;

public class moveCarNow : MonoBehaviour {

    public static bool startnow1 = false;
    public static bool startnow2 = false;
    public static bool startnow3 = false;
    public static bool startnow4 = false;

    void Start()
    {
        startnow1 = false;
        startnow2 = false;
        startnow3 = false;
        startnow4 = false;
    }

	void Update () {
	
	}


    void OnTriggerEnter(Collider col)
    {
        
        print("truck name" + (col.gameObject.name));
        // Both names must match; any other collider or trigger name falls through to the empty
        // else and leaves every flag unchanged.
        if (col.gameObject.name == "COLLIDER" && gameObject.name == "trigger1")
        {
            startnow1 = true;

            // A deactivated object gets no further trigger events, so each flag is raised once per
            // scene run.
            gameObject.SetActive(false);
        }
        else if (col.gameObject.name == "COLLIDER" && gameObject.name == "trigger2")
        {
            startnow2 = true;

            gameObject.SetActive(false);
        }
        else if (col.gameObject.name == "COLLIDER" && gameObject.name == "trigger3")
        {
            startnow3 = true;

            gameObject.SetActive(false);
        }
        else if (col.gameObject.name == "COLLIDER" && gameObject.name == "trigger4")
        {
            startnow4 = true;

            gameObject.SetActive(false);
        }
        else
        {

        }
    }

}
