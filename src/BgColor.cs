/*
 * Drives a background material's three color properties and its middle value from a list of
 * gradient presets. Start applies entry 0 outright, and SetBgIndex fades to another entry in a
 * coroutine that writes the material each frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class BgColor : MonoBehaviour
{
    public Gradient[] gradients;
    private Renderer myRenderer;

    private void Awake()
    {
        myRenderer = GetComponent<Renderer>();
    }

    private void Start()
    {
        // An empty gradients array throws here, because entry 0 is always the starting look.
        myRenderer.material.SetColor("_ColorTop", gradients[0].colorTop);
        myRenderer.material.SetColor("_ColorMid", gradients[0].colorMid);
        myRenderer.material.SetColor("_ColorBot", gradients[0].colorBot);
        myRenderer.material.SetFloat("_Middle", gradients[0].middle);
    }

    public void SetBgIndex(int index)
    {
        // Stopping first keeps two fades from writing the same properties. The new fade starts
        // from whatever values the interrupted one left.
        StopAllCoroutines();
        StartCoroutine(fadeColors(index));
    }

    System.Collections.IEnumerator fadeColors(int index)
    {
        float t = 0.1f;

        Color topColor = myRenderer.material.GetColor("_ColorTop");
        Color midColor = myRenderer.material.GetColor("_ColorMid");
        Color bottomColor = myRenderer.material.GetColor("_ColorBot");
        float gradient = myRenderer.material.GetFloat("_Middle");

        // Each frame lerps from the previous frame's result, not from the fade's start, with a
        // growing t, so most of the change comes early. At 60 frames per second t is about 0.117
        // on the first frame, which moves each value about 12% of the way. The loop ends once t
        // passes 1, roughly 0.9 seconds in.
        while (t < 1)
        {
            t += Time.deltaTime;

            topColor = Color.Lerp(topColor, gradients[index].colorTop, t);
            midColor = Color.Lerp(midColor, gradients[index].colorMid, t);
            bottomColor = Color.Lerp(bottomColor, gradients[index].colorBot, t);
            gradient = Mathf.Lerp(gradient, gradients[index].middle, t);

            myRenderer.material.SetColor("_ColorTop", topColor);
            myRenderer.material.SetColor("_ColorMid", midColor);
            myRenderer.material.SetColor("_ColorBot", bottomColor);
            myRenderer.material.SetFloat("_Middle", gradient);

            yield return null;
        }

        myRenderer.material.SetColor("_ColorTop", gradients[index].colorTop);
        myRenderer.material.SetColor("_ColorMid", gradients[index].colorMid);
        myRenderer.material.SetColor("_ColorBot", gradients[index].colorBot);
        myRenderer.material.SetFloat("_Middle", gradients[index].middle);
    }

    /// <summary>
    /// Valid indices for SetBgIndex run from 0 to this count minus one.
    /// </summary>
    public int GetLength()
    {
        return gradients.Length;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
