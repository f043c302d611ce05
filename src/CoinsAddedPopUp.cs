using UnityEngine;

/// <summary>
/// The popup that tells how many coins were added; a tap on it closes it.
/// </summary>
public class CoinsAddedPopUp : MonoBehaviour
{
    public static CoinsAddedPopUp instance;
    string message;

    void Awake()
    {
        instance = this;
    }

    public void Open(int coins, AdManager.RewardDescType rewardDescType)
    {
        message = coins + " coins added";
    }

    void OnGUI()
    {
        if (message != null && GUI.Button(new Rect(Screen.width / 3, Screen.height / 3, Screen.width / 3, Screen.height / 4), message, null))
        {
            message = null;
        }
    }
}
