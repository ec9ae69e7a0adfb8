/*
 * Per-frame input: gated exploration and UI refresh, load and inventory buttons, and spinning dice
 * during a roll.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public partial class GameManagerRPG : MonoBehaviour
{
    public void Update()
    {
        // Exploration input runs only while no question is pending and neither clicks nor keys are
        // blocked.
        if (!GlobalData.questionAsk & !cantClick & !cantHitKey)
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
            for (int i = 0; i < 4; i++)
            {
                dice[i].transform.Rotate(new Vector3(Random.value * 360, Random.value * 360, Random.value * 360) * Time.deltaTime * 2f);
                // Each spinning die follows the object five slots later, so dice needs at least
                // nine entries.
                dice[i].transform.position = dice[i + 5].transform.position;
            }
        }
        if (Input.GetButton("Inventory") && !cantHitKey)
        {
            CallInv();
            StartCoroutine(WaitForKeyUp("Inventory"));
        }
    }
}
