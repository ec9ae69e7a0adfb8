using UnityEngine;

/// <summary>
/// Repeats the texture once per 32 screen pixels; for example, 1920 px wide gives 60.
/// </summary>
public class CalculduFond0 : MonoBehaviour {
    void Awake()
    {
        float scaleX = Screen.width / 32f;
        float scaleY = Screen.height / 32f;
        this.GetComponent<Renderer>().material.mainTextureScale = new Vector2(scaleX, scaleY);
    }
}
