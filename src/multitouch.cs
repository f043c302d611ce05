using UnityEngine;

/// <summary>
/// The on-screen pedals. Each frame the flags tell whether a touch is held on the accelerator or on
/// the brake. The controls object is hidden until the Start button shows it.
/// </summary>
public class multitouch : MonoBehaviour
{
    public static bool accelG;
    public static bool deAccelG;
    public static bool gearG;
    public static GameObject controls;
    public GUITexture accelerator;
    public GUITexture brake;

    void Awake()
    {
        controls = gameObject;
        gameObject.SetActive(false);
    }

    void Update()
    {
        accelG = held(accelerator);
        deAccelG = held(brake);
        // Reverse is chosen on the gear control.
        gearG = changetexture.swipegear;
    }

    bool held(GUITexture pedal)
    {
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled && pedal.HitTest(touch.position))
            {
                return true;
            }
        }
        return false;
    }

    void OnDisable()
    {
        accelG = false;
        deAccelG = false;
    }
}
