#pragma warning disable 1591
//------------------------------------------------------------------------------
// Kept by hand: first made from Resources/ by aapt (R.java), names as the code writes them;
// ids added since by hand. Each id must match a name in Resources/ and stay unique.
//------------------------------------------------------------------------------

namespace OBRIVIK.MOB.PRO.Droid
{
    public partial class Resource
    {
        public static class Animation
        {
            public const int alpha_in = 0x7f050000;
            public const int alpha_out = 0x7f050001;
            public const int hold = 0x7f050002;
            public const int in_animation = 0x7f050003;
            public const int out_animation = 0x7f050004;
            public const int slide_in_down = 0x7f050005;
            public const int slide_in_left = 0x7f050006;
            public const int slide_in_right = 0x7f050007;
            public const int slide_in_up = 0x7f050008;
            public const int slide_out_left = 0x7f050009;
            public const int slide_out_right = 0x7f05000a;
            public const int slide_out_up = 0x7f05000b;
        }

        public static class Drawable
        {
            public const int arrow = 0x7f020000;
            public const int arrow_forward_icon = 0x7f020001;
            public const int assign_card_image = 0x7f020002;
            public const int balance_background = 0x7f020003;
            public const int balance_icon = 0x7f020004;
            public const int blocking_reason_spinner_background = 0x7f020005;
            public const int btn_filter = 0x7f020006;
            public const int button_border = 0x7f020007;
            public const int button_default = 0x7f020008;
            public const int cardCancelIndicatorImage = 0x7f020009;
            public const int circle = 0x7f02000a;
            public const int close = 0x7f02000b;
            public const int filled_transactions_icon = 0x7f02000c;
            public const int ic_arrow_back_white_24dp = 0x7f02000d;
            public const int ic_chevron_right = 0x7f02000e;
            public const int ic_close = 0x7f02000f;
            public const int ic_compass = 0x7f020010;
            public const int ic_eye = 0x7f020011;
            public const int ic_eye_off = 0x7f020012;
            public const int ic_home_outline = 0x7f020013;
            public const int ic_location = 0x7f020014;
            public const int ic_map_outline = 0x7f020015;
            public const int ic_more_outline = 0x7f020016;
            public const int ic_no_results = 0x7f020017;
            public const int ic_pin = 0x7f020018;
            public const int ic_pin_selected = 0x7f020019;
            public const int ic_star = 0x7f02001a;
            public const int ic_transfer_findata = 0x7f02001b;
            public const int icon_cancelled = 0x7f02001c;
            public const int icon_inactive = 0x7f02001d;
            public const int img_internet_error = 0x7f02001e;
            public const int img_location = 0x7f02001f;
            public const int img_no_cards = 0x7f020020;
            public const int img_no_transactions = 0x7f020021;
            public const int img_rating = 0x7f020022;
            public const int img_refresh = 0x7f020023;
            public const int img_service_error = 0x7f020024;
            public const int input_text_background = 0x7f020025;
            public const int logo_ticket_car_pro_full = 0x7f020026;
            public const int radiobutton_active = 0x7f020027;
            public const int radiobutton_inactive = 0x7f020028;
            public const int results_down_arrow = 0x7f020029;
            public const int rounded_corners_button = 0x7f02002a;
            public const int rounded_rectangle = 0x7f02002b;
            public const int search_field_magnifier_icon = 0x7f02002c;
            public const int senior_card_icon = 0x7f02002d;
            public const int spinner_border = 0x7f02002e;
            public const int student_card_icon = 0x7f02002f;
            public const int tc_card = 0x7f020030;
            public const int ticket_car_pro = 0x7f020031;
            public const int transaction_icon = 0x7f020032;
            public const int warning_icon = 0x7f020033;
            public const int white_with_corner_radius = 0x7f020034;
        }

        public static class Font
        {
            public const int montserrat_bold = 0x7f030000;
            public const int montserrat_light = 0x7f030001;
            public const int montserrat_regular = 0x7f030002;
            public const int montserrat_semibold = 0x7f030003;
        }

        public static class Id
        {
            public const int BalanceIcon = 0x7f09007c;
            public const int CancelIcon = 0x7f09007b;
            public const int CardBalance = 0x7f09007d;
            public const int CardListSwipeRefreshLayout = 0x7f090075;
            public const int CardName = 0x7f090079;
            public const int CardNumberAndPlate = 0x7f09007a;
            public const int CardType = 0x7f090078;
            public const int Circle = 0x7f090077;
            public const int LineSeparator = 0x7f09007e;
            public const int RootView = 0x7f090068;
            public const int SuccessButton = 0x7f09002e;
            public const int TransactionDateTime = 0x7f090082;
            public const int TransactionMerchant = 0x7f090081;
            public const int accountListView = 0x7f0900a0;
            public const int accountListViewFlipper = 0x7f09009e;
            public const int acronym = 0x7f0900bb;
            public const int allTransactionsButton = 0x7f090091;
            public const int amountLabel = 0x7f0900c7;
            public const int amountSpaceView = 0x7f090023;
            public const int amountTextView = 0x7f0900be;
            public const int appVersion = 0x7f09005d;
            public const int arrowForwardIcon = 0x7f09001d;
            public const int arrowImageView = 0x7f0900b7;
            public const int assignBalanceEditText = 0x7f090022;
            public const int assignBalanceTextView = 0x7f09001c;
            public const int assignButton = 0x7f09002a;
            public const int assignCardButton = 0x7f09001a;
            public const int assignCardImageView = 0x7f09001b;
            public const int assignImageView = 0x7f0900b5;
            public const int assignSuccessTextView = 0x7f09002c;
            public const int assignTextView = 0x7f0900b6;
            public const int balanceAmountSpaceView = 0x7f090024;
            public const int balanceAmountTextView = 0x7f09002d;
            public const int balanceCentsTextView = 0x7f090009;
            public const int balanceContainer = 0x7f090007;
            public const int balanceLabelTextView = 0x7f090020;
            public const int balanceSpaceView = 0x7f090012;
            public const int balanceTextView = 0x7f090008;
            public const int blockCardButton = 0x7f090037;
            public const int blockReasonHintTextView = 0x7f090030;
            public const int bottomContainer = 0x7f090027;
            public const int btnAccept = 0x7f09008f;
            public const int btnCancel = 0x7f09008d;
            public const int buttonText = 0x7f090066;
            public const int callTo = 0x7f090047;
            public const int cardGroupLabelTextView = 0x7f09000d;
            public const int cardGroupValueTextView = 0x7f09000e;
            public const int cardListFilterImageView = 0x7f09006d;
            public const int cardListFilterLinearLayout = 0x7f09006c;
            public const int cardListFilterTagLinearLayout = 0x7f09006e;
            public const int cardListResultArrowImageView = 0x7f090073;
            public const int cardListResultCounterTextView = 0x7f090070;
            public const int cardListResultLinearLayout = 0x7f09006f;
            public const int cardListResultOrderBy = 0x7f090071;
            public const int cardListResultOrderTextView = 0x7f090072;
            public const int cardListResultSectionseparator = 0x7f090074;
            public const int cardListSearchLinearLayout = 0x7f090069;
            public const int cardListSetSearchEditText = 0x7f09006b;
            public const int cardListSetSearchIconImageView = 0x7f09006a;
            public const int cardListViewList = 0x7f090076;
            public const int cardOrTagNumber = 0x7f09003d;
            public const int cardStatusList = 0x7f090052;
            public const int cardStatusPlaceHolder = 0x7f090051;
            public const int cardStatusTextView = 0x7f090006;
            public const int cardTagTextView = 0x7f090005;
            public const int cardView = 0x7f0900ba;
            public const int cmd_contact = 0x7f09009c;
            public const int cmd_faqButton = 0x7f09009d;
            public const int cmd_login = 0x7f09009b;
            public const int commentsText = 0x7f090059;
            public const int configurationIcon = 0x7f0900aa;
            public const int configurationLayout = 0x7f0900a9;
            public const int configurationSettingsText = 0x7f0900ab;
            public const int costCenterLabelTextView = 0x7f09000b;
            public const int costCenterSelected = 0x7f09003f;
            public const int costCenterValueTextView = 0x7f09000c;
            public const int currencyTextView = 0x7f09000a;
            public const int dateLabel = 0x7f0900c6;
            public const int description = 0x7f090057;
            public const int descriptionCardTextView = 0x7f090039;
            public const int descriptionLabel = 0x7f0900c5;
            public const int dispersionGroupLabelTextView = 0x7f09000f;
            public const int dispersionGroupValueTextView = 0x7f090010;
            public const int extraCallTo = 0x7f090049;
            public const int extraPhoneNumber = 0x7f09004a;
            public const int filterButtonText = 0x7f090041;
            public const int filteredCostCenterList = 0x7f090040;
            public const int gmapsButton = 0x7f0900ca;
            public const int goToStoreButtonText = 0x7f090063;
            public const int howToGetTextButton = 0x7f0900a6;
            public const int iconStatus = 0x7f090038;
            public const int ihm_filter = 0x7f0900c9;
            public const int img_logo = 0x7f090093;
            public const int infoBackgroundView = 0x7f090013;
            public const int infoContainer = 0x7f090003;
            public const int invalidAmountImageView = 0x7f090028;
            public const int invalidAmountTextView = 0x7f090029;
            public const int itemAccount = 0x7f0900b8;
            public const int lav_ProgressIndicator = 0x7f090090;
            public const int lbl_attemptsLeft = 0x7f09009a;
            public const int lbl_loginsubtitle = 0x7f090094;
            public const int lbl_warning = 0x7f090099;
            public const int legend = 0x7f090042;
            public const int line = 0x7f0900ac;
            public const int line2 = 0x7f0900b0;
            public const int line3 = 0x7f0900b1;
            public const int listView = 0x7f0900c8;
            public const int ll_Dialog = 0x7f09008a;
            public const int ll_Rating = 0x7f0900bf;
            public const int ll_Stars = 0x7f0900c0;
            public const int lockCardButton = 0x7f09001f;
            public const int logoutButton = 0x7f0900b3;
            public const int mail = 0x7f090045;
            public const int mailAnimation = 0x7f090043;
            public const int mainLayout = 0x7f090092;
            public const int mainView = 0x7f090002;
            public const int mainViewFlipper = 0x7f090014;
            public const int mapView = 0x7f0900cb;
            public const int minMaxAmountSpaceView = 0x7f090025;
            public const int minMaxAmountTextView = 0x7f090026;
            public const int name = 0x7f0900bd;
            public const int nameTextView = 0x7f090004;
            public const int noAccounts = 0x7f0900a1;
            public const int noRecordsFound = 0x7f090053;
            public const int noSearchResults = 0x7f0900a4;
            public const int noTransactionIconImage = 0x7f09003b;
            public const int noTransactionsDescriptionHeaderTextView = 0x7f09003c;
            public const int obrivikIcon = 0x7f0900b2;
            public const int optionCheckImageView = 0x7f090080;
            public const int optionList = 0x7f090065;
            public const int optionTextView = 0x7f09007f;
            public const int parentLayout = 0x7f090000;
            public const int phoneAnimation = 0x7f090046;
            public const int phoneNumber = 0x7f090048;
            public const int plateNumber = 0x7f09003e;
            public const int rateAppIcon = 0x7f0900ae;
            public const int rateAppLayout = 0x7f0900ad;
            public const int rateAppText = 0x7f0900af;
            public const int rateSection = 0x7f090055;
            public const int ratedComment = 0x7f09005f;
            public const int ratedStars = 0x7f09005e;
            public const int ratedSubtitle = 0x7f09005c;
            public const int ratingSection = 0x7f09005b;
            public const int row = 0x7f0900b4;
            public const int scrollView = 0x7f090001;
            public const int searchCriteria = 0x7f09004e;
            public const int searchCriteriaList = 0x7f09004f;
            public const int searchInAreaTextButton = 0x7f0900a3;
            public const int searchStationText = 0x7f0900a2;
            public const int sectionLayout = 0x7f0900a8;
            public const int seeResultsButtonsText = 0x7f090054;
            public const int seeRouteIn = 0x7f0900a7;
            public const int seeRouteInApps = 0x7f0900cc;
            public const int selectedReasonTextView = 0x7f090034;
            public const int sendButtonText = 0x7f09005a;
            public const int sendMailTo = 0x7f090044;
            public const int settingsInactivityDataLinearLayout = 0x7f090085;
            public const int settingsInactivityDescriptionTextView = 0x7f090084;
            public const int settingsInactivityTitleTextView = 0x7f090083;
            public const int settingsSessionLockDataLinearLayout = 0x7f090089;
            public const int settingsSessionLockDescriptionTextView = 0x7f090088;
            public const int settingsSessionLockSectionSeparator = 0x7f090086;
            public const int settingsSessionLockTitleTextView = 0x7f090087;
            public const int skipStoreButtonText = 0x7f090064;
            public const int spinnerBorder = 0x7f090031;
            public const int spinnerContent = 0x7f090032;
            public const int spinnerIcon = 0x7f090035;
            public const int spinnerListContent = 0x7f090036;
            public const int spinnerPlaceHolderTextView = 0x7f090033;
            public const int splashAnimation = 0x7f090067;
            public const int stars = 0x7f090058;
            public const int stationAddress = 0x7f0900cd;
            public const int stationDistance = 0x7f0900ce;
            public const int stationList = 0x7f0900a5;
            public const int stationName = 0x7f0900cf;
            public const int statusCardButton = 0x7f09001e;
            public const int statusCardTextView = 0x7f090011;
            public const int storeSection = 0x7f090060;
            public const int storeSectionDescription = 0x7f090062;
            public const int storeSectionTitle = 0x7f090061;
            public const int subtitle = 0x7f090056;
            public const int successImageView = 0x7f09002b;
            public const int swipeRefreshLayout = 0x7f09009f;
            public const int switchImageView = 0x7f090015;
            public const int switchTextView = 0x7f090016;
            public const int symbolTextView = 0x7f090021;
            public const int tabLayout = 0x7f09004c;
            public const int transactionListView = 0x7f09002f;
            public const int transactionSearchEditText = 0x7f0900d1;
            public const int transactionsContainer = 0x7f090017;
            public const int transactionsEmptyView = 0x7f09003a;
            public const int transactionsImageView = 0x7f090018;
            public const int transactionsTextView = 0x7f090019;
            public const int txtAvatarBorder = 0x7f0900b9;
            public const int txtDescription = 0x7f09008c;
            public const int txtDivider = 0x7f09008e;
            public const int txtEditText = 0x7f0900c3;
            public const int txtOpinion = 0x7f0900c1;
            public const int txtPlaceHolder = 0x7f0900c2;
            public const int txtTitle = 0x7f09008b;
            public const int txt_password = 0x7f090098;
            public const int txt_password_display = 0x7f090097;
            public const int txt_user = 0x7f090096;
            public const int txt_user_display = 0x7f090095;
            public const int v_Separator = 0x7f0900c4;
            public const int vehicleIdentifier = 0x7f090050;
            public const int view = 0x7f0900bc;
            public const int viewPager = 0x7f09004d;
            public const int wazeButton = 0x7f0900d0;
            public const int webView = 0x7f09004b;
        }

        public static class Layout
        {
            public const int activity_card_detail = 0x7f040000;
            public const int activity_card_filter = 0x7f040001;
            public const int activity_contact = 0x7f040002;
            public const int activity_faq = 0x7f040003;
            public const int activity_home = 0x7f040004;
            public const int activity_pre_card_filter = 0x7f040005;
            public const int activity_rate_app = 0x7f040006;
            public const int activity_spinner = 0x7f040007;
            public const int activity_splash = 0x7f040008;
            public const int CardList = 0x7f040009;
            public const int CardListItem = 0x7f04000a;
            public const int cell_option_item = 0x7f04000b;
            public const int cell_station_item = 0x7f04001b;
            public const int cell_transaction_item = 0x7f04000c;
            public const int Configuration = 0x7f04000d;
            public const int DialogAcceptOrCancel = 0x7f04000e;
            public const int DialogProgress = 0x7f04000f;
            public const int DialogSuccess = 0x7f040010;
            public const int footer_trasactions = 0x7f040011;
            public const int frag_login = 0x7f040012;
            public const int fragment_account_list = 0x7f040013;
            public const int fragment_map = 0x7f040014;
            public const int fragment_more = 0x7f040015;
            public const int LayoutAccountListFooterView = 0x7f040016;
            public const int LayoutAccountListItem = 0x7f040017;
            public const int RateAppDialog = 0x7f040018;
            public const int TransactionCell = 0x7f040019;
            public const int TransactionList = 0x7f04001a;
        }

        public static class Menu
        {
            public const int menu_card_list = 0x7f080000;
        }

        public static class String
        {
            public const int app_name = 0x7f060000;
            public const int blocking_reason_title = 0x7f060001;
        }

        public static class Style
        {
            public const int AppTheme = 0x7f070000;
        }
    }
}
