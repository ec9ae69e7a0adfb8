/*
 * Grows this object and fades its sprite. Every frame schedules ChangeTransp 0.025 seconds later,
 * which adds speed times frame time to the x and y scale and lowers alpha by 0.01.
 */
using UnityEngine;

public class ZoomIcon : MonoBehaviour {

    tk2dSprite[] script;

    public float speed = 0.5f;
    public float duration = 5.0f;

    private bool toGo = true;

    public Color lerpedColor = Color.white;
    public Color transparentColor = new Color(1f, 1f, 1f, 0f);

    private float alpha;

    private float transpAdd;

    private GameObject toColor;


    void Update()
    {
        Invoke("ChangeTransp",0.025f);
    }

    void ChangeTransp()
    {
		transform.localScale += new Vector3(speed*Time.deltaTime, speed*Time.deltaTime, 1);

		transpAdd += 0.01f;
		if(transpAdd == 1.025f){
			transpAdd = 1f;
		}

        // Alpha is 1 minus the running total, so it reaches about 0 after roughly 100 calls.
        lerpedColor = new Color(1f, 1f, 1f, 1-transpAdd);
        GetComponent<tk2dSprite>().color = lerpedColor;

		script = GetComponentsInChildren<tk2dSprite>();
		script[0].color = lerpedColor;

    }
}
