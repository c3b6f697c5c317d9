/*
 * Lists named palette colors by family: secondary, neutral, accent, and the special info, warning,
 * danger, success and intermediate shades.
 */
namespace zalrorel.product.ui.shared.zalrorelUI;

public enum ZalrorelColorStyles
{
    SecondarySecondary,
    SecondarySecondaryLighter,
    SecondarySecondaryLight,
    SecondarySecondaryDark,

    /// <summary>
    /// Values follow position, so White falls between NeutralNeutral300 and NeutralNeutral500, and
    /// moving or inserting a member renumbers everything after it.
    /// </summary>
    NeutralNeutral50,
    NeutralNeutral100,
    NeutralNeutral200,
    NeutralNeutral300,
    White,
    NeutralNeutral500,
    NeutralNeutral400,
    NeutralNeutral900,
    NeutralNeutral800,
    NeutralNeutral700,
    NeutralNeutral600,

    AccentPrimaryDark,
    AccentPrimary,
    AccentPrimaryLight,
    AccentPrimaryLighter,

    SpecialInfoInfoLighter,
    SpecialInfoInfo,
    SpecialInfoInfoLight,
    SpecialInfoInfoDark,

    /// <summary>
    /// Warning shades appear in three separate places, and each takes its number from where it
    /// stands.
    /// </summary>
    SpecialWarningWarningLighter,
    SpecialWarningWarningLight,

    SpecialDangerDangerLighter,
    SpecialDangerDanger,
    SpecialDangerDangerLight,
    SpecialDangerDangerDark,

    SpecialWarningWarningDark,

    SpecialSuccessSuccess,
    SpecialSuccessSuccessDark,
    SpecialSuccessSuccessLighter,
    SpecialSuccessSuccessLight,

    SpecialWarningWarning,

    SpecialSuccessIntermediateIntermediateLighter,
    SpecialSuccessIntermediateIntermediateLight,
    SpecialSuccessIntermediateIntermediate,
    SpecialSuccessIntermediateIntermediateDark,
}
