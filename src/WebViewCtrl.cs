using UnityEngine;

#if UNITY_IOS
using UnityEngine.Advertisements;
#endif

public class WebViewCtrl : MonoBehaviour {

	
}
