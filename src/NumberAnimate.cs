using UnityEngine;

/// <summary>
/// Holds an Animator reference; both play and stop methods are empty, so calling them has no
/// effect.
/// </summary>
public class NumberAnimate: MonoBehaviour
{

	[SerializeField]
	private Animator _animate;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void PlayAnimationFX()
	{
	}

	public void StopAnimationFX()
	{
	}
}
