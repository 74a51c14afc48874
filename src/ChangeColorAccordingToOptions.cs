/*
 * Colors this object from the three player-chosen colors held by the ColorOptions singleton each
 * time it is enabled. It writes either its renderer's material color or, when isParticle is set,
 * its ParticleSystem start color.
 */
using UnityEngine;

public class ChangeColorAccordingToOptions : MonoBehaviour
{
    /// <summary>
    /// Picks the ColorOptions slot: Red reads color 1, Blue reads color 2 and Green reads color 3.
    /// </summary>
    public enum colorType
    {
        Red,
        Blue,
        Green
    }

    public colorType myColorType;
    private Material myMaterial;
    public bool isParticle;

    // Use this for initialization
    void OnEnable()
    {
        // Colors are read only in OnEnable, so a later change in ColorOptions reaches this object
        // on its next enable.
        if (!isParticle)
        {
            myMaterial = GetComponent<Renderer>().material;

            switch (myColorType)
            {
                case colorType.Red:
                    myMaterial.color = ColorOptions.GetInstance().GetColor1();
                    break;
                case colorType.Blue:
                    myMaterial.color = ColorOptions.GetInstance().GetColor2();
                    break;
                case colorType.Green:
                    myMaterial.color = ColorOptions.GetInstance().GetColor3();
                    break;
            }
        }
        else
        {
            switch (myColorType)
            {
                case colorType.Red:
                    GetComponent<ParticleSystem>().startColor = ColorOptions.GetInstance().GetColor1();
                    break;
                case colorType.Blue:
                    GetComponent<ParticleSystem>().startColor = ColorOptions.GetInstance().GetColor2();
                    break;
                case colorType.Green:
                    GetComponent<ParticleSystem>().startColor = ColorOptions.GetInstance().GetColor3();
                    break;
            }
        }
    }
}
