/*
 * Calls Show_Interstial on Ad_Manager._instance, which must exist.
 */
using UnityEngine;
public class solvatiaAdsSDK : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
	}


    static public void ShowAds()
    {
        Ad_Manager._instance.Show_Interstial();
    }
}
