/*
 * Holds static values any script can read without an instance: a flag, one leaderboard identifier
 * and ten achievement identifiers.
 */
using UnityEngine;

public class GSConfig : MonoBehaviour
{
    /// <summary>
    /// Static, so one value is shared by every script; it starts false and nothing in this class
    /// sets it.
    /// </summary>
    public static bool isSignG;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnDisable()
    {

    }

    // for leaderboard
    public static string LB_1 = "LEADERBOARD_ID_PLACEHOLDER";

    /// <summary>
    /// Numbered one to ten; public static fields that are not readonly, so other scripts can
    /// reassign them at runtime.
    /// </summary>
    public static string ACH_1 = "ACHIEVEMENT_1_ID_PLACEHOLDER";
    public static string ACH_2 = "ACHIEVEMENT_2_ID_PLACEHOLDER";
    public static string ACH_3 = "ACHIEVEMENT_3_ID_PLACEHOLDER";
    public static string ACH_4 = "ACHIEVEMENT_4_ID_PLACEHOLDER";
    public static string ACH_5 = "ACHIEVEMENT_5_ID_PLACEHOLDER";

    public static string ACH_6 = "ACHIEVEMENT_6_ID_PLACEHOLDER";
    public static string ACH_7 = "ACHIEVEMENT_7_ID_PLACEHOLDER";
    public static string ACH_8 = "ACHIEVEMENT_8_ID_PLACEHOLDER";
    public static string ACH_9 = "ACHIEVEMENT_9_ID_PLACEHOLDER";

    public static string ACH_10 = "ACHIEVEMENT_10_ID_PLACEHOLDER";
}
