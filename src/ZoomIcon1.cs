/*
 * Grows this object and fades it and its child sprites. Every frame schedules ChangeTransp 0.025
 * seconds later, which adds speed times frame time to the x and y scale and lowers alpha by 0.01.
 * The new color goes to this object's sprite and to the first three sprites found in its
 * hierarchy.
 */
using UnityEngine;

public class ZoomIcon1 : MonoBehaviour {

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

        lerpedColor = new Color(1f, 1f, 1f, 1-transpAdd);
        GetComponent<tk2dSprite>().color = lerpedColor;

		// At least three tk2dSprite results are needed here, or the indexing throws.
		script = GetComponentsInChildren<tk2dSprite>();
		script[0].color = lerpedColor;
		script[1].color = lerpedColor;
		script[2].color = lerpedColor;

    }
}
