using UnityEngine;

#pragma warning disable 0168
#pragma warning disable 0219
/// <summary>
/// Holds no logic; reading is done by UIMailPage's mReadPage.
/// </summary>
public class UIMailReadPage : MonoBehaviour {
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
