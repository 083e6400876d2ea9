using UnityEngine;
using UnityEngine.UI;

namespace Opencoding.Console.Demo
{
    /// <summary>
    /// Game-over panel that starts hidden and is shown through Show. Restart hides the panel and
    /// asks the controller to restart. Setup must be called before the button is pressed, because
    /// it supplies the controller and hooks up the button.
    /// </summary>
    class BallGameGameOverUI : MonoBehaviour
    {
        [SerializeField]
        Button _restartButton;

        BallGameController _ballGameController;

        void Awake()
        {
            gameObject.SetActive(false);
        }

        public void Setup(BallGameController ballGameController)
        {
            _ballGameController = ballGameController;
            // Every call to Setup adds one more listener, so calling it twice makes one press call
            // Restart twice.
            _restartButton.onClick.AddListener(OnRestartPressed);
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        void OnRestartPressed()
        {
            gameObject.SetActive(false);
            _ballGameController.Restart();
        }
    }
}
