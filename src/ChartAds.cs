using UnityEngine;

/// <summary>
/// Both lifecycle methods are empty, so the component adds no behaviour to its GameObject.
/// </summary>
public class ChartAds : MonoBehaviour {

    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
