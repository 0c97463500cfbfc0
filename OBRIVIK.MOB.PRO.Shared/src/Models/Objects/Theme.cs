/*
 * Holds the appearance settings for one theme: colors, images, Lottie animation names, font names
 * and feature flags. Each group lives in its own class with built-in defaults, so a new Theme is
 * usable before any values are applied. Theme itself only gathers the five sections and adds a
 * name and an identifier. In ThemeColors, most component colors default to a short palette key
 * instead of a hex value, so code that reads a component color may get either a key such as "P" or
 * a literal such as "#00bc61". None of these classes contain logic.
 */
namespace OBRIVIK.MOB.PRO.Shared.Models.Objects
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Main Wrapper class to allow retrieving the theme settings
    /// </summary>
    public class Theme
    {
        /// <summary>
        /// Stays 0 until it is assigned; nothing in this class derives it.
        /// </summary>
        public int MaquilaIdentifier { get; set; }

        /// <summary>
        /// Null until it is assigned; no default name is given.
        /// </summary>
        public string ThemeName { get; set; }
        /// <summary>
        /// Each section starts as a fresh instance with its own defaults. Colors, Images,
        /// Animations, Settings and Fonts are therefore non-null on a new Theme and become null
        /// only if a caller assigns null. Any property not assigned after construction keeps the
        /// default below.
        /// </summary>
        public ThemeColors Colors { get; set; } = new ThemeColors();
        public ThemeImages Images { get; set; } = new ThemeImages();
        public ThemeAnimations Animations { get; set; } = new ThemeAnimations();

        /// <summary>
        /// Settings and Fonts follow the same pattern: a new instance whose values can be
        /// overwritten one at a time.
        /// </summary>
        public ThemeSettings Settings { get; set; } = new ThemeSettings();
        public ThemeFonts Fonts { get; set; } = new ThemeFonts();
    }

    /// <summary>
    /// Lottie animation names. Each default is "Lottie" followed by the property name; for example,
    /// Success defaults to "LottieSuccess". Replacing a value changes which asset name is used, so
    /// the new name has to match an existing animation asset.
    /// </summary>
    public class ThemeAnimations
    {
        /// <summary>
        /// Name of the lottie animation in Assets/Animations
        /// </summary>
        public string Splash { get; set; } = "LottieSplash";

        /// <summary>
        /// Name of the lottie animation in Assets/Animations
        /// </summary>
        public string Loader { get; set; } = "LottieLoader";

        /// <summary>
        /// Name of the lottie animation in Assets/Animations
        /// </summary>
        public string Mail { get; set; } = "LottieMail";

        /// <summary>
        /// Name of the lottie animation in Assets/Animations
        /// </summary>
        public string Phone { get; set; } = "LottiePhone";

        /// <summary>
        /// Name of the lottie animation in Assets/Animations
        /// </summary>
        public string Success { get; set; } = "LottieSuccess";
        
        /// <summary>
        /// Name of the lottie animation in Assets/Animations
        /// </summary>
        public string Switch { get; set; } = "LottieSwitch";
    }

    /// <summary>
    /// Holds two kinds of values. The first is hex ladders for the Primary, Secondary,
    /// Complementary and Base families, plus a few standalone hex colors. The second is component
    /// colors, which mostly default to a short palette key from the constants below. The constants
    /// are static, so they are initialized before any instance exists, and the property
    /// initializers that use them always see their values.
    /// </summary>
    public class ThemeColors
    {
        /// <summary>
        /// Twenty-three palette keys. Each family key is a letter plus an optional suffix that
        /// mirrors the five-step ladders. For example, "PLR", "PL", "P", "PD" and "PDR" line up
        /// with HexPrimaryLighter through HexPrimaryDarker. Changing a key string changes every
        /// component default below that refers to it.
        /// </summary>
        public static readonly string HEXPRIMARYLIGHTERCOLOR = "PLR";
        public static readonly string HEXPRIMARYLIGHTCOLOR = "PL";
        public static readonly string HEXPRIMARYCOLOR = "P";
        public static readonly string HEXPRIMARYDARKCOLOR = "PD";
        public static readonly string HEXPRIMARYDARKERCOLOR = "PDR";
        public static readonly string HEXSECONDARYLIGHTERCOLOR = "SLR";
        public static readonly string HEXSECONDARYLIGHTCOLOR = "SL";
        public static readonly string HEXSECONDARYCOLOR = "S";
        public static readonly string HEXSECONDARYDARKCOLOR = "SD";
        public static readonly string HEXSECONDARYDARKERCOLOR = "SDR";
        public static readonly string COMPLEMENTARYLIGHTERCOLOR = "CLR";
        public static readonly string COMPLEMENTARYLIGHTCOLOR = "CL";
        public static readonly string COMPLEMENTARYCOLOR = "C";
        public static readonly string COMPLEMENTARYDARKCOLOR = "CD";
        public static readonly string COMPLEMENTARYDARKERCOLOR = "CDR";
        /// <summary>
        /// Used by moreMenuBackground, cardListSearchBackgroundColor and
        /// orderByHeaderBackgroundColor.
        /// </summary>
        public static readonly string BASEAUXCOLOR = "BA";
        public static readonly string BASELIGHTERCOLOR = "BLR";
        public static readonly string BASELIGHTCOLOR = "BL";
        public static readonly string BASECOLOR = "B";
        public static readonly string BASEDARKCOLOR = "BD";
        public static readonly string BASEDARKERCOLOR = "BDR";
        /// <summary>
        /// BACKGROUND and WHITE have no matching hex property in this class, unlike the family
        /// keys.
        /// </summary>
        public static readonly string BACKGROUND = "BG";
        public static readonly string WHITE = "W";

        /// <summary>
        /// Primary hex colors
        /// </summary>
        public string HexPrimaryLighter { get; set; } = "#6A88BC";
        /// <summary>
        /// The ladder runs from HexPrimaryLighter through HexPrimary to HexPrimaryDarker. Each step
        /// is a separate literal, so recoloring the family means editing all five.
        /// </summary>
        public string HexPrimaryLight { get; set; } = "#3860A5";
        public string HexPrimary { get; set; } = "#06388F";
        public string HexPrimaryDark { get; set; } = "#052D72";
        public string HexPrimaryDarker { get; set; } = "#042256";

        /// <summary>
        /// Secondary hex colors
        /// </summary>
        public string HexSecondaryLighter { get; set; } = "#FFDD66";
        /// <summary>
        /// Same five-step layout for the secondary family; the keys "SLR" through "SDR" line up
        /// with these.
        /// </summary>
        public string HexSecondaryLight { get; set; } = "#FFD133";
        public string HexSecondary { get; set; } = "#FFC600";
        public string HexSecondaryDark { get; set; } = "#CC9E00";
        public string HexSecondaryDarker { get; set; } = "#997700";

        /// <summary>
        /// Complementary colors
        /// </summary>
        public string ComplementaryLighter { get; set; } = "#ED6F7A";
        /// <summary>
        /// Unlike the other families, these properties and their keys carry no Hex prefix, though
        /// the values are still hex strings.
        /// </summary>
        public string ComplementaryLight { get; set; } = "#E73F4D";
        public string Complementary { get; set; } = "#E10F21";
        public string ComplementaryDark { get; set; } = "#B40C1A";
        public string ComplementaryDarker { get; set; } = "#870914";

        /// <summary>
        /// Base colors
        /// </summary>
        #region baseColors

        public string BaseLighterAux { get; set; } = "#F8F8FA";

        /// <summary>
        /// Base ladder, lining up with the keys "BLR" through "BDR"; BaseLighterAux sits outside
        /// the ladder.
        /// </summary>
        public string BaseLighter { get; set; } = "#EAEBEF";
        public string BaseLight { get; set; } = "#C9CBD3";
        public string Base { get; set; } = "#9A9EA6";
        public string BaseDark { get; set; } = "#6A6D73";
        public string BaseDarker { get; set; } = "#3B3D40";

        /// <summary>
        /// Same literal as disabledButtonColor further down. The two are independent, so updating
        /// one leaves the other unchanged.
        /// </summary>
        public string Disabled { get; set; } = "#c4c4c5";

        public string AlertDescription { get; set; } = "#555555";

        public string EntryBalanceUnderLine { get; set; } = "#11204c";

        /// <summary>
        /// Same value as BaseLighterAux, but held as its own literal, so editing one does not
        /// change the other.
        /// </summary>
        public string BackgroundDefault { get; set; } = "#F8F8FA";
        #endregion

        /// <summary>
        /// Component specific colors
        /// </summary>
        #region ComponentColors

        #region NavigationComponentColors

        /// <summary>
        /// Color navigation TopBar Theme Values
        /// </summary>
        public string topBarBackgroundColor { get; set; } = WHITE;
        /// <summary>
        /// From here on, component colors mostly default to palette keys. The title text uses the
        /// primary key "P" and the back arrow the complementary key "C".
        /// </summary>
        public string topBarTextColor { get; set; } = HEXPRIMARYCOLOR;
        public string backArrowColor { get; set; } = COMPLEMENTARYCOLOR;

        /// <summary>
        /// Color navigation TabBar Theme Values
        /// </summary>
        public string tabSelectedIndicatorColor { get; set; } = WHITE;
        public string tabBackgroundColor { get; set; } = WHITE;
        /// <summary>
        /// Normal tabs use the base key "B" and the selected tab the complementary key "C".
        /// </summary>
        public string tabNormalColor { get; set; } = BASECOLOR;
        public string tabSelectedColor { get; set; } = COMPLEMENTARYCOLOR;

        #endregion

        #region GenericComponentColors

        /// <summary>
        /// Generic Button colori Theme Values
        /// </summary>
        public string enabledButtonColor { get; set; } = HEXSECONDARYCOLOR;

        /// <summary>
        /// Generic Entry Theme Values
        /// </summary>
        public string entryBorderColor { get; set; } = BASELIGHTERCOLOR;
        /// <summary>
        /// The normal, focused and error border colors all default to "BLR", so by default
        /// entryErrorTextColor is the only entry color that changes on error.
        /// </summary>
        public string entryFocusedBorderColor { get; set; } = BASELIGHTERCOLOR;
        public string entryErrorBorderColor { get; set; } = BASELIGHTERCOLOR;
        public string entryHintColor { get; set; } = BASECOLOR;
        public string entryTextColor { get; set; } = BASEDARKERCOLOR;
        public string entryFocusedBackgroundColor { get; set; } = WHITE;
        public string entryBackgroundColor { get; set; } = WHITE;
        public string entryErrorTextColor { get; set; } = COMPLEMENTARYCOLOR;
        public string entryErrorBackgroundColor { get; set; } = WHITE;
        /// <summary>
        /// A literal hex rather than a key, as are OkColor and separatorColor, so these three do
        /// not follow edits to the palette keys.
        /// </summary>
        public string disabledButtonColor { get; set; } = "#c4c4c5";
        public string OkColor { get; set; } = "#00bc61";
        public string separatorColor { get; set; } = "#cdd7e8";
        public string modalSeparator { get; set; } = BASECOLOR;
        #endregion

        #region LoginComponentColors

        /// <summary>
        /// Rate Modal Theme Values
        /// </summary>
        public string activeStarColor { get; set; } = "#fbd700";
        /// <summary>
        /// activeStarColor above is a literal, while the inactive star uses the base key "B".
        /// </summary>
        public string inactiveStarColor { get; set; } = BASECOLOR;
        public string rateModalSubtitleColor { get; set; } = BASEDARKERCOLOR;

        /// <summary>
        /// Login Page Theme Values
        /// </summary>
        public string loginWarningTextColor { get; set; } = "#f1a102";
        /// <summary>
        /// loginWarningTextColor above is a literal, while instruction text uses the base key "B".
        /// </summary>
        public string loginInstructionTextColor { get; set; } = BASECOLOR;

        #endregion

        #region MenuComponentColors
        /// <summary>
        /// Menu Theme Values
        /// </summary>
        public string contactLinkTextColor { get; set; } = HEXPRIMARYCOLOR;
        public string faqLinkTextColor { get; set; } = HEXPRIMARYCOLOR;
        public string eyeOnColor { get; set; } = HEXSECONDARYCOLOR;
        public string eyeOffColor { get; set; } = BASELIGHTCOLOR;
        #endregion

        #region MapComponentColors
        /// <summary>
        /// Map Theme Values
        /// </summary>
        public string mapPermissionTitleTextColor { get; set; } = HEXPRIMARYCOLOR;
        public string mapPermissionDescTextColor { get; set; } = BASEDARKERCOLOR;
        public string mapCompassButtonColor { get; set; } = HEXSECONDARYCOLOR;
        /// <summary>
        /// The only default in this class that uses the dark complementary key "CD".
        /// </summary>
        public string mapCloseIconColor { get; set; } = COMPLEMENTARYDARKCOLOR;
        public string mapMyLocationButtonColor { get; set; } = HEXSECONDARYCOLOR;
        public string mapSearchIconColor { get; set; } = HEXPRIMARYCOLOR;
        public string mapSearchHintColor { get; set; } = BASECOLOR;
        public string mapSearchTextColor { get; set; } = BASEDARKERCOLOR;
        #endregion

        #region TransactionComponentColors
        /// <summary>
        /// Transaction Theme Values
        /// </summary>
        public string transactionListHeaderTextColor { get; set; } = HEXPRIMARYCOLOR;
        public string noTransactionDescTextColor { get; set; } = BASEDARKERCOLOR;

        #endregion

        #region MoreComponentColors
        /// <summary>
        /// More Theme Values
        /// </summary>
        public string moreMenuBackground { get; set; } = BASEAUXCOLOR;
        public string moreMenuTextColor { get; set; } = HEXPRIMARYCOLOR;
        /// <summary>
        /// Uses "CL", the light complementary key, which cardListBulletOtherColor also uses.
        /// </summary>
        public string logoutButtonColor { get; set; } = COMPLEMENTARYLIGHTCOLOR;
        #endregion

        #region CardComponentColors
        /// <summary>
        /// Cards Theme Values
        /// </summary>
        public string cardDetailAssignSuccessTextColor { get; set; } = HEXPRIMARYCOLOR;
        public string cardDetailAssignAmountInvalidTextColor { get; set; } = COMPLEMENTARYCOLOR;
        public string cardDetailAssignAmountValidTextColor { get; set; } = HEXPRIMARYCOLOR;
        public string cardDetailAssignAmountHintColor { get; set; } = BASECOLOR;
        public string cardDetailAssignSymbolColor { get; set; } = BASECOLOR;
        public string cardDetailAssignLabelColor { get; set; } = BASEDARKERCOLOR;
        public string cardDetailLinkColor { get; set; } = BASEDARKCOLOR;
        public string cardDetailAssignButtonImageColor { get; set; } = HEXPRIMARYCOLOR;
        public string cardDetailAssignButtonIconColor { get; set; } = HEXSECONDARYCOLOR;
        public string cardDetailAssignButtonBackgroundColor { get; set; } = HEXPRIMARYCOLOR;
        public string cardDetailAssignButtonTextColor { get; set; } = BASEDARKERCOLOR;
        /// <summary>
        /// Start and end both default to "SLR", so by default the gradient runs between two equal
        /// colors.
        /// </summary>
        public string cardGradientStartColor { get; set; } = HEXSECONDARYLIGHTERCOLOR;
        public string cardGradientEndColor { get; set; } = HEXSECONDARYLIGHTERCOLOR;
        public string cardInactiveBackgroundColor { get; set; } = BASELIGHTCOLOR;
        public string cardInactiveBarBackgroundColor { get; set; } = BASECOLOR;
        public string cardInactiveImageColor { get; set; } = BASEDARKCOLOR;
        public string cardInactiveTextColor { get; set; } = WHITE;
        public string cardCancelledBackgroundColor { get; set; } = COMPLEMENTARYLIGHTERCOLOR;
        public string cardCancelledBarBackgroundColor { get; set; } = COMPLEMENTARYCOLOR;
        public string cardCancelledImageColor { get; set; } = BASELIGHTCOLOR;
        public string cardCancelledTextColor { get; set; } = WHITE;
        /// <summary>
        /// The three blocked-card colors and balanceBackgroudColor all default to "W".
        /// </summary>
        public string cardBlockedBalanceBackgroundColor { get; set; } = WHITE;
        public string cardBlockedTextColor { get; set; } = WHITE;
        public string cardBlockedAccentColor { get; set; } = WHITE;
        public string balanceBackgroudColor { get; set; } = WHITE;
        public string blockingWarningTextColor { get; set; } = COMPLEMENTARYCOLOR;
        /// <summary>
        /// Cards List Theme Values
        /// </summary>
        public string cardAssigmentButtonColor { get; set; } = COMPLEMENTARYLIGHTERCOLOR;
        public string cardDetailAssignAmountInitialTextColor { get; set; } = HEXPRIMARYCOLOR;
        public string cardListBulletOtherColor { get; set; } = COMPLEMENTARYLIGHTCOLOR;
        public string cardListBulletInactiveColor { get; set; } = BASELIGHTCOLOR;
        public string cardListItemIconColor { get; set; } = HEXSECONDARYCOLOR;
        public string cardListItemNameTextColor { get; set; } = HEXPRIMARYCOLOR;
        public string cardListItemNameCancelledTextColor { get; set; } = COMPLEMENTARYCOLOR;
        public string cardListItemBalanceNormalTextColor { get; set; } = BASEDARKERCOLOR;
        public string cardListItemBalanceCancelledTextColor { get; set; } = COMPLEMENTARYCOLOR;
        public string cardListItemCancelledImageColor { get; set; } = WHITE;
        public string cardListItemNormalBackgroundColor { get; set; } = WHITE;
        public string cardListItemCancelledBackgroundColor { get; set; } = BASELIGHTCOLOR;
        public string cardListItemInactiveBackgroundColor { get; set; } = BASELIGHTERCOLOR;
        public string cardListResultIconColor { get; set; } = HEXSECONDARYCOLOR;
        public string cardListSearchTextColor { get; set; } = BASEDARKERCOLOR;
        public string cardListSearchHintColor { get; set; } = BASECOLOR;
        public string cardListSearchIconColor { get; set; } = BASECOLOR;
        public string cardListSearchBackgroundColor { get; set; } = BASEAUXCOLOR;
        /// <summary>
        /// Tag text uses the dark secondary key "SD" over the plain secondary key "S", which are
        /// two steps of the same ladder.
        /// </summary>
        public string cardListFilterTagTextColor { get; set; } = HEXSECONDARYDARKCOLOR;
        public string cardListFilterTagBackground { get; set; } = HEXSECONDARYCOLOR;
        public string cardListFilterIconColor { get; set; } = HEXSECONDARYCOLOR;
        public string cardListFilterBackgroud { get; set; } = WHITE;
        public string cardListResultBackgroundColor { get; set; } = HEXPRIMARYCOLOR;
        public string cardListResultTextColor { get; set; } = WHITE;
        public string cardListCloseSearchIconColor { get; set; } = COMPLEMENTARYCOLOR;
        /// <summary>
        /// Cards Filter Theme Values
        /// </summary>
        public string orderByHeaderBackgroundColor { get; set; } = BASEAUXCOLOR;
        public string orderByCheckmarkColor { get; set; } = COMPLEMENTARYCOLOR;
        public string orderByCellTextColor { get; set; } = BASELIGHTERCOLOR;
        public string orderByHeaderTextColor { get; set; } = HEXPRIMARYCOLOR;
        public string orderByButtonColor { get; set; } = HEXSECONDARYCOLOR;

        public string cardFilterTitleColor { get; set; } = HEXPRIMARYCOLOR;
        /// <summary>
        /// Inactive filter text uses the lighter primary key "PLR" and active text the plain "P".
        /// Radios likewise change from "B" to "P" when active.
        /// </summary>
        public string cardFilterTextColor { get; set; } = HEXPRIMARYLIGHTERCOLOR;
        public string cardFilterActiveTextColor { get; set; } = HEXPRIMARYCOLOR;
        public string cardFilterRadioColor { get; set; } = BASECOLOR;
        public string cardFilterActiveRadioColor { get; set; } = HEXPRIMARYCOLOR;
        public string spinnerMenuTextColor { get; set; } = BASEDARKERCOLOR;
        public string spinnerMenuBackgroundColor { get; set; } = WHITE;

        public string spinnerBorderColor { get; set; } = BASELIGHTERCOLOR;
        public string spinnerArrowColor { get; set; } = HEXSECONDARYCOLOR;
        /// <summary>
        /// The only default that uses the "BG" key.
        /// </summary>
        public string spinnerBackground { get; set; } = BACKGROUND;
        /// <summary>
        /// Card Item Theme Values
        /// </summary>
        public string cardRectangleColor { get; set; } = HEXSECONDARYCOLOR;
        public string cardBorderColor { get; set; } = HEXSECONDARYLIGHTCOLOR;
        /// <summary>
        /// The only default that uses the darker primary key "PDR".
        /// </summary>
        public string cardTitleTextColor { get; set; } = HEXPRIMARYDARKERCOLOR;
        public string accountNameTextColor { get; set; } = HEXPRIMARYCOLOR;
        public string accountAmountTextColor { get; set; } = BASEDARKERCOLOR;
        public string accountItemBackgroundColor { get; set; } = WHITE;
        public string numberAndPlateTextColor { get; set; } = HEXPRIMARYCOLOR;
        public string balanceTextColor { get; set; } = HEXPRIMARYCOLOR;
        /// <summary>
        /// The only default that uses the light primary key "PL".
        /// </summary>
        public string cardStatusTextColor { get; set; } = HEXPRIMARYLIGHTCOLOR;
        public string cardBackgroudColor { get; set; } = HEXSECONDARYLIGHTERCOLOR;
        public string cardDetailsTextColor { get; set; } = HEXPRIMARYCOLOR;
        #endregion

        #region EmailComponentColors
        /// <summary>
        /// Contact Theme Values
        /// </summary>
        public string sendMailTextColor { get; set; } = HEXPRIMARYCOLOR;
        public string contactFieldsTextColor { get; set; } = HEXPRIMARYCOLOR;
        /// <summary>
        /// Uses "BD", the dark base key, as do cardDetailLinkColor and cardInactiveImageColor.
        /// </summary>
        public string contactLegendTextColor { get; set; } = BASEDARKCOLOR;
        #endregion

        #endregion
    }

    /// <summary>
    /// Font family names, all Montserrat variants. TitleFont, MainRegularFont and AlternateFont
    /// share one default but are separate properties, so each can be changed without affecting the
    /// others.
    /// </summary>
    public class ThemeFonts
    {
        public string MainLightFont { get; set; } = "Montserrat-Light";
        public string TitleFont { get; set; } = "Montserrat-Regular";
        public string MainRegularFont { get; set; } = "Montserrat-Regular";
        public string MainBoldFont { get; set; } = "Montserrat-Bold";
        public string MainSemiBoldFont { get; set; } = "Montserrat-SemiBold";
        public string AlternateFont { get; set; } = "Montserrat-Regular";
    }

    /// <summary>
    /// Wrapper class to allow us to retrieve images from the app and from the configuration. 
    /// <para>In both cases we need to store the string name for the asset we want to retrieve but we will use 2 different methods to retreive them</para>
    /// </summary>
    public class ThemeImages
    {
        /// <summary>
        /// Every image has a default asset name except AppIcon, which has no initializer and stays
        /// null until it is set.
        /// </summary>
        public string Logo { get; set; } = "ticket_car_pro";
        public string NoTransactions { get; set; } = "img_no_transactions";
        public string NoCards { get; set; } = "img_no_cards";
        public string NoResults { get; set; } = "ic_no_results";

        public string CardIcon { get; set; } = "tc_card";
        public string SettingsLogo { get; set; } = "logo_ticket_car_pro_full";
        public string RefreshImage { get; set; } = "img_refresh";
        public string RateAppImage { get; set; } = "img_rating";
        public string NoInternet { get; set; } = "img_internet_error";
        public string ServiceError { get; set; } = "img_service_error";
        public string MapPermission { get; set; } = "img_location";

        /// <summary>
        /// Icon asset names. Each is a separate string, so swapping one icon does not affect the
        /// others.
        /// </summary>
        public string EyeIcon { get; set; } = "ic_eye";
        public string CrossedEyeIcon { get; set; } = "ic_eye_off";
        public string CloseIcon { get; set; } = "ic_close";
        public string PinIcon { get; set; } = "ic_pin";
        public string SelectedPinIcon { get; set; } = "ic_pin_selected";
        public string CompassIcon { get; set; } = "ic_compass";
        public string LocationIcon { get; set; } = "ic_location";
        public string ListFilterIcon { get; set; } = "btn_filter";

        /// <summary>
        /// Image name in both iOS & Android projects
        /// </summary>
        public string AppIcon { get; set; }
    }

    /// <summary>
    /// Feature switches for layout variants. Every flag is a bool with no initializer, so all start
    /// false, and a theme turns a behavior on by setting its flag to true.
    /// </summary>
    public class ThemeSettings
    {
        /// <summary>
        /// Setting used to show more contact information at the bottom of the login screen
        /// </summary>
        public bool ExtraContact { get; set; }

        /// <summary>
        /// Setting used to hide the FAQs link in the login screen and within the menu tab
        /// </summary>
        public bool HideFAQs { get; set; }

        /// <summary>
        /// Has no summary; like the other flags, it stays false unless set.
        /// </summary>
        public bool DarkMap { get; set; }

        /// <summary>
        /// Setting used to complete the cancelled cards that have a money icon and havent been present on a transaction on over X time
        /// </summary>
        public bool CompleteCancelledCard { get; set; }

        /// <summary>
        /// Setting used to show the transaction list icon filled, just as it is on Maquila 6
        /// </summary>
        public bool FilledTransactionIcon { get; set; }

        /// <summary>
        /// Setting used to show the map buttons tinted instead of the circular untinted buttons
        /// </summary>
        public bool UntintedMapButtons { get; set; }

        /// <summary>
        /// Setting used to show the map filter buttons tinted instead of the circular untinted buttons
        /// </summary>
        public bool UntintedFilterButtons { get; set; }

        /// <summary>
        /// Setting used to show the ordering tag filter as it's done on maquila 6, non-transparent as it's done on maquilas 3111 and 3
        /// </summary>
        public bool NonTransparentFilterTag { get; set; }
    }
}
