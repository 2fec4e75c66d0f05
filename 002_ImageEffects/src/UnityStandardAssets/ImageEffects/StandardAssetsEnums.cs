/*
 * Declares enums for image-effect and water settings; every member has an explicit integer value,
 * so each name keeps its number whatever order the members are written in.
 */
namespace UnityStandardAssets.ImageEffects
{
    public enum AAMode
    {
        FXAA2 = 0,
        FXAA3Console = 1,
        FXAA1PresetA = 2,
        FXAA1PresetB = 3,
        NFAA = 4,
        SSAA = 5,
        DLAA = 6,
    }

    public enum BloomScreenBlendMode
    {
        Screen = 0,
        Add = 1,
    }

    public enum HDRBloomMode
    {
        Auto = 0,
        On = 1,
        Off = 2,
    }

    public enum LensflareStyle34
    {
        Ghosting = 0,
        Anamorphic = 1,
        Combined = 2,
    }

    public enum TweakMode34
    {
        Basic = 0,
        Complex = 1,
    }
}

namespace UnityStandardAssets.Water
{
    /// <summary>
    /// Members are listed from High down to Low, but the numbers rise with quality, so the default
    /// value 0 is Low.
    /// </summary>
    public enum WaterQuality
    {
        High = 2,
        Medium = 1,
        Low = 0,
    }
}
