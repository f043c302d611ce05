/*
 * Runs a loading screen: Awake fades one object out, fades another in after two seconds and starts
 * a timer that adds dots to the label, while Update spins this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class BribeviaLoading : MonoBehaviour
{
    public GameObject timuzlogo;
    public GameObject plystore;
    public TextMesh loadingTxt;

    // Use this for initialization
    void Awake()
    {
            loadingTxt.text = "Loading.";
        iTween.FadeTo(plystore, iTween.Hash("a", 0, "time", 1.5, "delay", 0));
        iTween.FadeFrom(timuzlogo, iTween.Hash("a", 0, "time", 2, "delay", 2));
        // Calls loadingprogress by name every 0.5 s after a 1 s wait, so the string must match the
        // method name.
        InvokeRepeating("loadingprogress", 1.0f, 0.5f);

    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.back * 3);
    }

    void loadingprogress()
    {
        loadingTxt.text = loadingTxt.text + ".";
        // From "Loading." (8 characters), the third added dot makes 11 characters and resets it,
        // so one to three dots cycle.
        if (loadingTxt.text.Length > 10)
        {
            loadingTxt.text = "Loading.";
        }
    }
}
