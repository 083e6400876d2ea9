/*
 * Holds two inspector-assigned prefabs and exposes each read-only through prefebFiveKindPopUp and
 * prefebCongrat.
 */
using UnityEngine;

public class SceneContainer : MonoBehaviour {

	[SerializeField]
	private GameObject _prefebFiveKindPopUp;
	public GameObject prefebFiveKindPopUp{ get{ return _prefebFiveKindPopUp; } }

	[SerializeField]
	private GameObject _prefebCongrat;
	public GameObject prefebCongrat{ get{ return _prefebCongrat; } }
}
