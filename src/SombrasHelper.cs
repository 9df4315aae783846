/*
 * Keeps the shadow setting in the PlayerPrefs key "Sombras" (1 means hard shadows, any other value
 * means none) and applies it to QualitySettings.
 */
using UnityEngine;

public class SombrasHelper
{
    public static void Setup()
    {
        if (PlayerPrefs.HasKey("Sombras"))
        {
            int s = PlayerPrefs.GetInt("Sombras");
            if (s == 1)
            {
                QualitySettings.shadows = ShadowQuality.HardOnly;
            }
            else
            {
                QualitySettings.shadows = ShadowQuality.Disable;
            }
        }
        else
        {
            // With no saved key it writes 0 but leaves the current shadow quality as it is.
            PlayerPrefs.SetInt("Sombras", 0);
        }
    }

    public static void LigarSombras()
    {
        PlayerPrefs.SetInt("Sombras", 1);
        QualitySettings.shadows = ShadowQuality.HardOnly;
    }

    public static void DesligarSombras()
    {
        PlayerPrefs.SetInt("Sombras", 0);
        QualitySettings.shadows = ShadowQuality.Disable;
    }

    public static bool GetSombrasOn() {
        bool b = false;

        // GetInt returns 0 for a missing key, so an unset preference reads as off.
        int s = PlayerPrefs.GetInt("Sombras");
        if (s == 1)
        {
            b = true;
        }

        return b;
    }


}
