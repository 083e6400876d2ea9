// Stand-in for the Opencoding console demo's ball game: its controller, restarted by the game-over screen.
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Opencoding.Console.Demo
{
	public class BallGameController : MonoBehaviour
	{
		// Starts the demo again by reloading its scene.
		public void Restart()
		{
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		}
	}
}
