/*
 * Shows a spinning wheel while the scene named in levelName streams in, then loads it. Update
 * polls the scene's stream progress each frame, and once it reads 1 it starts wait, which pauses
 * one second before Application.LoadLevel.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {
    /// <summary>
    /// Static, so whatever loads this scene can set the target first; Update and wait both read it.
    /// </summary>
    static public string levelName=string.Empty;
    private float angle = 10F;
    GUITexture loadTexture;
    public Texture2D wheelTexture;
    private Rect wheelPosition;
    private Vector2 wheelCenter;
    private Vector2 deltaPivot = Vector2.zero;
    GUITexture loadingtext;
    float min;
    void Start () {
        // Square wheel with side Screen.width/8, centred horizontally. At 1280 wide, x is
        // 640-80=560 and the side is 160.
        wheelPosition = new Rect(Screen.width/2 - Screen.width/16, Screen.height/2.5f, Screen.width/8f, Screen.width/8f);
        wheelCenter = new Vector2(wheelPosition.x + wheelPosition.width * 0.5f, Screen.height - wheelPosition.y - wheelPosition.height * 0.5f);

        loadingtext = GameObject.Find("loading").GetComponent<GUITexture>();
        loadingtext.GetComponent<GUITexture>().pixelInset = new Rect(0,0,Screen.width/4,Screen.width/10);

    }

    void Update () {
        // Spins at 100 degrees per second, whatever the frame rate.
        angle += 100 * Time.deltaTime;

        float delta= Application.GetStreamProgressForLevel(levelName);
        if (min <= delta)
        {
            min++;  
        }
        if (Application.GetStreamProgressForLevel(levelName) == 1)
        {
            StartCoroutine(wait());
        }
        print("min"+min);
	}

    void OnGUI()
    {
        Matrix4x4 matrixBackup = GUI.matrix;

        GUIUtility.RotateAroundPivot(angle, wheelPosition.center);
        GUI.DrawTexture(wheelPosition, wheelTexture);

        // Restores the saved matrix so that later GUI drawing is not rotated.
        GUI.matrix = matrixBackup;
    }
    IEnumerator wait()
    {
        yield return new WaitForSeconds(1f);
        Application.LoadLevel(levelName);
    }
}
