// Stand-in for the AdMob interstitial plug-in: no ad network; it prints each request and counts them.
using UnityEngine;

public class AdmobVNTIS_Interstitial : MonoBehaviour
{
    public int count;

    public void showInterstitial()
    {
        count++;
        Debug.Log("interstitial asked for");
    }
}
