/*
 * Handles a mine that, when an object named "truck" collides with it or enters its trigger, plays
 * a particle blast at the mine's position, sets the static Drag2.truckblast flag, and calls
 * JControlledCar.LevelFail three seconds later. Only the collision path also hides the mine's
 * renderers.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Landmite : MonoBehaviour {

    public Transform blastEffect;
	
	void Start ()
    {
        // Resets the static flag each time the mine starts, since a static value carries over
        // between scene loads.
        Drag2.truckblast = false;
	}
    void OnCollisionEnter(Collision col)
    {
        print("col game"+col.gameObject.name);
        if (col.gameObject.name == "truck")
        {
            // The result includes the mine's own Transform as well as its descendants, so the
            // whole mine is hidden.
            Transform[]childObj = gameObject.GetComponentsInChildren<Transform>();
            foreach (Transform i in childObj)
            {
                i.transform.GetComponent<Renderer>().enabled = false;
                print(i.name + "...");
            }
            blastEffect.gameObject.SetActive(true);
            blastEffect.GetComponent<ParticleSystem>().Play();
            blastEffect.transform.position = transform.position;
            Drag2.truckblast = true;
            StartCoroutine(delay());
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "truck")
        {
            Debug.Log("blast here");
            blastEffect.gameObject.SetActive(true);
            blastEffect.GetComponent<ParticleSystem>().Play();
            blastEffect.transform.position = transform.position;
            Drag2.truckblast = true;
            StartCoroutine(delay());
        }
    }
    IEnumerator delay()
    {
        yield return new WaitForSeconds(3);
        JControlledCar.LevelFail();
    }
}
