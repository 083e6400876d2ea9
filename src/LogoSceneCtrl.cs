/*
 * Fades the logo image to full opacity over 5 seconds with DOTween, then loads PreScene from the
 * completion callback.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

public class LogoSceneCtrl : MonoBehaviour
{
        [SerializeField]
        private Image logoObj;


        void Start()
        {
                logoObj.DOFade(1, 5).OnComplete(OnCompleteAnimateLogo);
        }

        void OnCompleteAnimateLogo()
        {
                Debug.Log("OnCompleteAnimateLogo");
                SceneManager.LoadScene("PreScene");
        }

        // Update is called once per frame
        void Update()
        {

        }
}
