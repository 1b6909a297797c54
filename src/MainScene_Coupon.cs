using UnityEngine;

public class MainScene_Coupon : MonoBehaviour {
    public  GameObject bt_Coupon;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetVisibleCouponIcon()
    {
        // The button is only ever switched on here. For other languages it keeps whatever state
        // the scene gave it.
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            bt_Coupon.SetActive(true);
        }
    }
}
