/*
 * ADS subclass whose overrides do nothing or report no ad loaded, while showInterstitial and
 * showRewardable return true without firing any listener. Two private handlers map an ad state of
 * "hide" or "failed" to the matching shown or fail listener; any other state is ignored.
 */
using UnityEngine;

public class PriretroADSProvider : ADS {
    


    public override void banner(bool show) {
    }

    public override void showAdminWall() { 
        
    }
    public override bool isInterstitialAvailable() {
        return false;
    }
    public override void init() {
    }

	private void rewardedEvent(string adstate, string tag){
		switch(adstate){
		case "hide":
			if(onRewardableShownListener != null){
					onRewardableShownListener();
			}
			
			break;
		case "failed":
			if(onRewardableFailListener != null){
					onRewardableFailListener();
			}
			break;
		}
	}
	private void interstitialEvent(string adstate, string tag){
		switch(adstate){
		case "hide":
			if(onInterstitialShowListener != null){
				onInterstitialShowListener();
			}
			break;
		case "failed":
			if(onInterstitialFailListener != null){
				onInterstitialFailListener();
			}
			break;
		}
	}

    public override bool showInterstitial() {

        return true;
    }

    public override bool showRewardable() {
        return true;
    }
    public override bool isRewardableLoaded() {
        return false;
    }

}
