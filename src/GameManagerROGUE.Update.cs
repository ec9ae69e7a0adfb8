/*
 * Runs every frame: unless a question is open or input is blocked, it handles keys, location and
 * UI refresh, then loads a point or opens inventory on their buttons, and spins rolling dice.
 */
using UnityEngine;

public partial class GameManagerROGUE : MonoBehaviour {
    public void Update()
    {
        if (!GlobalData.questionAsk &
           !cantClick &
           !cantHitKey)
        {
            KeysTest();
            detectLocation();
            myUI.refreshInfo();
        }

        if (Input.GetButton("LoadPoint") && !cantHitKey)
        {
            LoadPoint();
            StartCoroutine(WaitForKeyUp("LoadPoint"));
        }

        if (isRolling)
        {
            for (int k = 0; k < 4; k++)
            {
                dice[k].transform.Rotate(new Vector3(Random.value * 360, Random.value * 360, Random.value * 360) * Time.deltaTime * 2);
                // Die k follows die k+5 (0 to 5, 3 to 8), so dice needs at least nine entries.
                dice[k].transform.position = dice[k + 5].transform.position;
            }
        }

        if (Input.GetButton("Inventory") && !cantHitKey)
        {
            CallInv();
            StartCoroutine(WaitForKeyUp("Inventory"));
        }
    }
}
