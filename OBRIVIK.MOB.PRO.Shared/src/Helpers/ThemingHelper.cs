/*
 * Keeps the current maquila and its theme as static state that GetMaquilaTheme replaces, and
 * serves resource texts. The colour map holds functions rather than values, so each lookup reads
 * CurrentTheme when called; after GetMaquilaTheme swaps the theme, the map yields the new hex
 * values without being rebuilt. Its WHITE entry alone is fixed and ignores the theme.
 */
using System;
using System.Collections.Generic;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;

namespace OBRIVIK.MOB.PRO.Shared.Helpers
{
    /// <summary>
    /// The theme of the current maquila (white-label client) and its texts.
    /// </summary>
    public static class ThemingHelper
    {
        /// <summary>
        /// Starts as a default Theme, so readers such as the colour map and option cells have
        /// colours before GetMaquilaTheme runs; only GetMaquilaTheme replaces it.
        /// </summary>
        public static Theme CurrentTheme { get; private set; } = new Theme();

        /// <summary>
        /// Zero until GetMaquilaTheme is first called.
        /// </summary>
        public static int CurrentMaquila { get; private set; }

        /// <summary>
        /// Theme colour keys (ThemeColors constants) mapped to the current theme's hex values.
        /// </summary>
        public static IDictionary<string, Func<string>> OriginalColorsMap { get; } = new Dictionary<string, Func<string>>
        {
            { ThemeColors.HEXPRIMARYLIGHTERCOLOR, () => CurrentTheme.Colors.HexPrimaryLighter },
            { ThemeColors.HEXPRIMARYLIGHTCOLOR, () => CurrentTheme.Colors.HexPrimaryLight },
            { ThemeColors.HEXPRIMARYCOLOR, () => CurrentTheme.Colors.HexPrimary },
            { ThemeColors.HEXPRIMARYDARKCOLOR, () => CurrentTheme.Colors.HexPrimaryDark },
            { ThemeColors.HEXPRIMARYDARKERCOLOR, () => CurrentTheme.Colors.HexPrimaryDarker },
            { ThemeColors.HEXSECONDARYLIGHTERCOLOR, () => CurrentTheme.Colors.HexSecondaryLighter },
            { ThemeColors.HEXSECONDARYLIGHTCOLOR, () => CurrentTheme.Colors.HexSecondaryLight },
            { ThemeColors.HEXSECONDARYCOLOR, () => CurrentTheme.Colors.HexSecondary },
            { ThemeColors.HEXSECONDARYDARKCOLOR, () => CurrentTheme.Colors.HexSecondaryDark },
            { ThemeColors.HEXSECONDARYDARKERCOLOR, () => CurrentTheme.Colors.HexSecondaryDarker },
            { ThemeColors.COMPLEMENTARYLIGHTERCOLOR, () => CurrentTheme.Colors.ComplementaryLighter },
            { ThemeColors.COMPLEMENTARYLIGHTCOLOR, () => CurrentTheme.Colors.ComplementaryLight },
            { ThemeColors.COMPLEMENTARYCOLOR, () => CurrentTheme.Colors.Complementary },
            { ThemeColors.COMPLEMENTARYDARKCOLOR, () => CurrentTheme.Colors.ComplementaryDark },
            { ThemeColors.COMPLEMENTARYDARKERCOLOR, () => CurrentTheme.Colors.ComplementaryDarker },
            { ThemeColors.BASEAUXCOLOR, () => CurrentTheme.Colors.BaseLighterAux },
            { ThemeColors.BASELIGHTERCOLOR, () => CurrentTheme.Colors.BaseLighter },
            { ThemeColors.BASELIGHTCOLOR, () => CurrentTheme.Colors.BaseLight },
            { ThemeColors.BASECOLOR, () => CurrentTheme.Colors.Base },
            { ThemeColors.BASEDARKCOLOR, () => CurrentTheme.Colors.BaseDark },
            { ThemeColors.BASEDARKERCOLOR, () => CurrentTheme.Colors.BaseDarker },
            { ThemeColors.BACKGROUND, () => CurrentTheme.Colors.BackgroundDefault },
            { ThemeColors.WHITE, () => "#FFFFFF" }
        };

        /// <summary>
        /// Makes the maquila current. The app carries one theme, the default, for every maquila.
        /// </summary>
        public static Theme GetMaquilaTheme(int maquilaIdentifier)
        {
            CurrentMaquila = maquilaIdentifier;
            // Each call builds a new Theme stamped with the id, so code still holding the previous
            // Theme object keeps its old values.
            CurrentTheme = new Theme { MaquilaIdentifier = maquilaIdentifier };
            return CurrentTheme;
        }

        /// <summary>
        /// The text the resources hold under that key.
        /// </summary>
        public static string GetText(string key)
        {
            // ResourceManager returns null for a key it lacks; a null AppResources.Culture makes
            // it use the current UI culture.
            return AppResources.ResourceManager.GetString(key, AppResources.Culture);
        }
    }
}
