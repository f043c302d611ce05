using UnityEngine;

/// <summary>
/// The on-screen steering wheel. A touch that begins on the wheel and moves sideways turns it, up to
/// 100 either way at half the wheel's width; letting go brings it back to 0.
/// </summary>
public class steerworking : MonoBehaviour
{
    public static float wheelAngle;
    bool turning;
    float startx;

    void Update()
    {
        GUITexture wheel = GetComponent<GUITexture>();
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began && wheel.HitTest(touch.position))
            {
                turning = true;
                startx = touch.position.x;
            }
            if (turning && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled))
            {
                turning = false;
            }
            if (turning)
            {
                wheelAngle = Mathf.Clamp((touch.position.x - startx) / (wheel.pixelInset.width / 2) * 100, -100, 100);
            }
        }
        if (!turning || Input.touchCount == 0)
        {
            turning = false;
            wheelAngle = 0;
        }
    }
}
