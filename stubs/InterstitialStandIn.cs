// Stand-in for the ad service: the host puts it on the "ok" object, where Prebacaj's
// SendMessage("CallInterstitialShow") and ("CallRequestInterstitial") reach it. It shows no ad;
// it counts the calls.
using UnityEngine;

public class InterstitialStandIn : MonoBehaviour
{
	public int shown;
	public int requested;

	public void CallInterstitialShow ()
	{
		shown++;
	}

	public void CallRequestInterstitial ()
	{
		requested++;
	}
}
