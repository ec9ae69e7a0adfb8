/*
 * On start, plays the Money sound and punches the object 16 units downward for one second.
 */
using UnityEngine;
using DG.Tweening;

public class DropGiggle : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		Bruit();
	}

	public void Giggle () {
	}

	void Bruit () {
		AudioObject activeSound = AudioController.Play("Money");
		transform.DOPunchPosition (new Vector3(0, -16, 0), 1, 10);
	}
}
