/*
 * Makes two dice react to the mouse. Each frame a ray from a camera is tested against this
 * object's collider. On entering, both dice start a random spin; on leaving, they slide back to
 * their starting positions. A click calls ChooseDice on the game manager that matches
 * GlobalData.DUNGEON_MODE.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class TurnDice : MonoBehaviour 
{
	[HideInInspector] public bool mouseOnObject;
	public Camera viewCamera;

	public GameObject dice1;
	public GameObject dice2;
	public GameObject GAMEM;
	
	/// <summary>
	/// Stays true from a click until Fire1 is released, so ChooseDice fires once per press rather
	/// than every frame the button is held.
	/// </summary>
	private bool cantClick;
	/// <summary>
	/// Tracks hover so the spin starts only on entry and the return move only on exit.
	/// </summary>
	private bool isBouncing;
	private Vector3 posi1;
	private Vector3 posi2;
	
	public bool snap = true;
	
	void Start () 
	{
		posi1 = new Vector3 (dice1.transform.localPosition.x, dice1.transform.localPosition.y, dice1.transform.localPosition.z);
		posi2 = new Vector3 (dice2.transform.localPosition.x, dice2.transform.localPosition.y, dice2.transform.localPosition.z);
		
		// Camera fallback order: the nearest ancestor with a Camera (this object included), then
		// the tk2dCamera instance, then Camera.main.
		if (viewCamera == null) 
		{
			Transform t = this.transform;
			while (t && t.GetComponent<Camera>() == null) 
			{
				t = t.parent;
			}
			if (t && t.GetComponent<Camera>() != null) 
			{
				viewCamera = t.GetComponent<Camera>();
			}
			if (viewCamera == null && tk2dCamera.Instance) 
			{
				viewCamera = tk2dCamera.Instance.GetComponent<Camera>();
			}
			if (viewCamera == null) 
			{
				viewCamera = Camera.main;
			}
		}
	}
	
	void Update () 
	{
		Ray ray = viewCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if ( GetComponent<Collider>().Raycast(ray, out hit, 1000000)) 
		{
			mouseOnObject = true;
		} 
		else 
		{
			mouseOnObject = false;
		}
		
		testBounce ();
	}

	void testBounce()
	{
		if (mouseOnObject && Input.GetButton("Fire1") && !cantClick) 
		{
			// Modes other than 2, 3 or 4 call no manager but still lock clicks until release.
			if (GlobalData.DUNGEON_MODE == 2) 
			{
				GAMEM.GetComponent<GameManagerRPG>().ChooseDice();
			}
			else if (GlobalData.DUNGEON_MODE == 3) 
			{
				GAMEM.GetComponent<GameManagerROGUE>().ChooseDice();
			}
			else if (GlobalData.DUNGEON_MODE == 4) 
			{
				GAMEM.GetComponent<GameManagerCAMPAIGN>().ChooseDice();
			}

			StartCoroutine(WaitForButtonUp ());
		}
		
		if (mouseOnObject && !isBouncing) 
		{
			// Finishing all "bounce" tweens first snaps any unfinished return move to its end.
			// Making the bodies kinematic stops physics from fighting the tweens.
			DOTween.Complete ("bounce", false);
			dice1.GetComponent<Rigidbody>().isKinematic = true; 
			dice2.GetComponent<Rigidbody>().isKinematic = true;
			
			dice1.transform.DOLocalRotate (new Vector3 (Random.value*360f, Random.value*360f, Random.value*360f), 1, RotateMode.Fast).SetId("bounce");
			dice2.transform.DOLocalRotate (new Vector3 (Random.value*360f, Random.value*360f, Random.value*360f), 1, RotateMode.Fast).SetId("bounce");
			isBouncing = true;
		} 
		else if (!mouseOnObject && isBouncing) 
		{
			isBouncing = false;
			// Only position is restored; rotation stays where the spin left it.
			dice1.transform.DOLocalMove(posi1, 0.4f , snap).SetId("bounce");
			dice2.transform.DOLocalMove(posi2, 0.4f , snap).SetId("bounce");
		}
	}

	void Stopkin()
	{
		dice1.GetComponent<Rigidbody>().isKinematic = true;
		dice2.GetComponent<Rigidbody>().isKinematic = true; 
		
		dice1.GetComponent<Rigidbody>().Sleep();
		dice2.GetComponent<Rigidbody>().Sleep();
	}
	
	IEnumerator WaitForButtonUp()
	{
		cantClick = true;
		
		do 
		{
			yield return null;
		} while(!Input.GetButtonUp("Fire1"));
		
		cantClick = false;
	}

}
