/*
 * Runs the campaign manager's per-frame input: gated key, location and UI updates, the LoadPoint
 * and Inventory buttons, and the dice spin during a roll.
 */
using UnityEngine;

/// <summary>
/// Global game manager.
/// </summary>
public partial class GameManagerCAMPAIGN : MonoBehaviour
{
    public void Update()
    {
        if (!GlobalData.questionAsk && !cantClick && !cantHitKey)
        {
            KeysTest();
            this.detectLocation();
            this.myUI.refreshInfo();
        }
        //Global test input
        if (Input.GetButton("LoadPoint") && !cantHitKey)
        {
            LoadPoint();
            StartCoroutine(WaitForKeyUp("LoadPoint"));
        }

		if (isRolling) {
			//Special effect for dice rolling
			for(int i = 0;i<4;i++)
			{
				// A fresh random rotation is drawn every frame and scaled by deltaTime.
				dice[i].transform.Rotate(new Vector3(Random.value*360,Random.value*360,Random.value*360)*Time.deltaTime*2);
				// Dice 0 to 3 follow dice 5 to 8, so the array needs at least nine entries.
				dice[i].transform.position = dice[i+5].transform.position;
			}
		}

        if (Input.GetButton("Inventory") && !cantHitKey)
        {
            CallInv();
            StartCoroutine(WaitForKeyUp("Inventory"));
        }
    }
}
