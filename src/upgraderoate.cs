using UnityEngine;

public class upgraderoate : MonoBehaviour {

	GUITexture buttonleft;
	float increment;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// OnGUI draws nothing, so this component puts no controls on screen.
	/// </summary>
	void OnGUI()
	{
	}
}
