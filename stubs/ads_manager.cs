// A plain stand-in for the ad and billing service on the object tagged "ads_obj": it shows no ad and
// sells nothing; each call prints what it would do, and the purchase answers unpaid.
using UnityEngine;

public class ads_manager : MonoBehaviour
{
	void start_ad () {
		print ("ads: interstitial shown");
	}

	void hide_banner () {
		print ("ads: banner hidden");
	}

	void buy_remove_ads () {
		print ("billing: remove ads unpaid, ads stay");
	}
}
