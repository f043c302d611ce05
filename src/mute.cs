using UnityEngine;

/// <summary>
/// The settings screen's mute button: a tap turns the sound off, the next one on again.
/// </summary>
public class mute : MonoBehaviour
{
    public static bool mute1;

    void Update()
    {
        if (Input.GetMouseButtonDown(0) && GetComponent<GUITexture>().HitTest(Input.mousePosition))
        {
            mute1 = !mute1;
            AudioListener.volume = mute1 ? 0 : 1;
        }
    }
}
