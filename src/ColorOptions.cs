/*
 * Holds the three player-chosen colors as a scene singleton. Each color is an index into its own
 * array of swatch Images, saved in PlayerPrefs and restored in Awake. Start marks the saved
 * choices on either the PC or the mobile toggle set, picked by MultiplatformSupport's landscape
 * flag. The SetColor methods save a new index and update the color.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorOptions : MonoBehaviour
{


    public Image[] color1Options;
    public Image[] color2Options;
    public Image[] color3Options;

    public CustomToggle color1ToggleMobile;
    public CustomToggle color2ToggleMobile;
    public CustomToggle color3ToggleMobile;

    public CustomToggle color1TogglePC;
    public CustomToggle color2TogglePC;
    public CustomToggle color3TogglePC;

    public Color color1;
    public Color color2;
    public Color color3;

    /// <summary>
    /// This is set in Awake, so GetInstance returns null until this object has awoken, and
    /// afterwards it returns the last instance to wake.
    /// </summary>
    private static ColorOptions mInstance = null;

    private int index1, index2, index3;

    void Awake()
    {
        mInstance = this;

        // A saved index must still be within its option array. With no saved key, entry 0 is used,
        // but nothing is written until a SetColor call.
        if (PlayerPrefs.HasKey("color1Index"))
        {
            index1 = PlayerPrefs.GetInt("color1Index");
            color1 = color1Options[index1].color;
        }
        else
        {
            index1 = 0;
            color1 = color1Options[0].color;
        }

        if (PlayerPrefs.HasKey("color2Index"))
        {
            index2 = PlayerPrefs.GetInt("color2Index");
            color2 = color2Options[index2].color;
        }
        else
        {
            index2 = 0;
            color2 = color2Options[0].color;
        }

        if (PlayerPrefs.HasKey("color3Index"))
        {
            index3 = PlayerPrefs.GetInt("color3Index");
            color3 = color3Options[index3].color;
        }
        else
        {
            index3 = 0;
            color3 = color3Options[0].color;
        }
    }

    public static ColorOptions GetInstance()
    {
        return mInstance;
    }

    void Start()
    {
        if (MultiplatformSupport.GetInstance().GetIsLandscape())
        {
            color1TogglePC.SetStartingOptions(index1);
            color2TogglePC.SetStartingOptions(index2);
            color3TogglePC.SetStartingOptions(index3);
        }
        else
        {
            color1ToggleMobile.SetStartingOptions(index1);
            color2ToggleMobile.SetStartingOptions(index2);
            color3ToggleMobile.SetStartingOptions(index3);
        }
    }

    public Color GetColor1()
    {
        return color1;
    }

    public Color GetColor2()
    {
        return color2;
    }

    public Color GetColor3()
    {
        return color3;
    }

    /// <summary>
    /// The index must be within color1Options. The choice is saved at once, and
    /// ChangeColorAccordingToOptions reads the new color only on its next enable.
    /// </summary>
    public void SetColor1(int index)
    {
        PlayerPrefs.SetInt("color1Index", index);
        color1 = color1Options[index].color;
    }

    public void SetColor2(int index)
    {
        PlayerPrefs.SetInt("color2Index", index);
        color2 = color2Options[index].color;
    }

    public void SetColor3(int index)
    {
        PlayerPrefs.SetInt("color3Index", index);
        color3 = color3Options[index].color;
    }
}
