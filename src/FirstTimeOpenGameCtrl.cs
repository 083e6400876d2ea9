/*
 * Hides the first-time layer when the player picks Later or when LoginCallback runs; the Facebook
 * connect handler only logs its call.
 */
using UnityEngine;

public class FirstTimeOpenGameCtrl : MonoBehaviour {


    [SerializeField]
    GameObject layerFirstTimeOpenGame;
    
    // -- Event handler

    private void OnClicked_FirstTimeOpen_ConnectFB()
    {
        Debug.Log("OnClicked_FirstTimeOpen_ConnectFB");
    }

    private void OnClicked_FirstTimeOpen_Later()
    {
        layerFirstTimeOpenGame.SetActive(false);
    }

    // -- callbacks

    private void LoginCallback()
    {
        layerFirstTimeOpenGame.SetActive(false); 
    }
}
