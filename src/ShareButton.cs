/*
 * Passes a fixed share message and title to EasySDK.CallShare.
 */
using UnityEngine;

public class ShareButton : MonoBehaviour {
	void Button_share(){
		EasySDK.CallShare("面对这世界的偏心与苛刻，凭借风骨与坚持去炫舞。","Dark Sea");

	}

}
