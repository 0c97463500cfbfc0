/*
 * Shows one card's details and hosts its sub-screens in a single ViewFlipper: detail, assign
 * balance, assign result, transaction list, blocking reason and a status page. The activity acts
 * as the ICardDetailView of CardDetailViewModel. The view model writes properties that either go
 * straight into views or set show flags, and user taps are forwarded to view-model methods. Screen
 * changes run through ShowHideStates and UpdateViewByState, which record currentState so
 * OnBackPressed knows where back leads. The amount field is watched by the activity itself, which
 * rewrites every edit as a cents value with grouping. OnCreate must run first, since it sets the
 * layout and attaches the view and every listener.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V4.Content.Res;
using Android.Text;
using Android.Views;
using Android.Views.Animations;
using Android.Views.InputMethods;
using Android.Widget;
using OBRIVIK.MOB.PRO.Droid.Helpers;
using OBRIVIK.MOB.PRO.Shared;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.Models.Enums;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;
using OBRIVIK.MOB.PRO.Shared.Views;
using static Android.Views.ViewGroup;

namespace OBRIVIK.MOB.PRO.Droid.Activities
{
    /// <summary>
    /// Locked to portrait, so rotating the device does not restart the activity and reset the state
    /// fields below.
    /// </summary>
    [Activity(
        Label = "@string/app_name",
        ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait,
        Theme = "@style/AppTheme")]
    public class CardDetailActivity : BaseActivity<Shared.ViewModels.CardDetailViewModel>, ICardDetailView, ITextWatcher
    {
        /// <summary>
        /// mainTitle keeps the detail-screen title. It is replaced only while still empty or while
        /// it holds the blocking-reason title, so titles set for sub-screens do not overwrite it.
        /// </summary>
        public new string Title {
            // Reads straight from the base activity; mainTitle is kept separately and is only
            // restored through this setter when the detail state is shown.
            get => base.Title;
            set {
                // The base title is always updated first, so the toolbar shows a sub-screen title
                // even when mainTitle is kept. Example: with mainTitle "Card 1", setting "Assign"
                // shows "Assign" but leaves mainTitle as "Card 1". Returning to STATE_DETAIL then
                // sets Title back to "Card 1".
                base.Title = value;
                if (string.IsNullOrEmpty(mainTitle) || mainTitle == GetString(Resource.String.blocking_reason_title))
                {
                    mainTitle = value;
                }
            }
        }

        public bool SwitchStatus
        {
            // Returns the stored flag rather than reading the Lottie view, so it reflects the last
            // value set, not an animation frame.
            get => unlockedCard;
            // Setting this does more than store the flag: OnSwitchStatusChanged also moves the
            // switch animation, recolours its label and shows or hides the assign entry.
            set => OnSwitchStatusChanged(value);
        }

        public string SwitchText
        {
            // This and the similar text properties hold no field of their own; each access looks
            // the view up again, so they only work once OnCreate has set the layout.
            get => FindViewById<TextView>(Resource.Id.switchTextView).Text;
            set => FindViewById<TextView>(Resource.Id.switchTextView).Text = value;
        }

        public string TransactionsText
        {
            get => FindViewById<TextView>(Resource.Id.transactionsTextView).Text;
            set => FindViewById<TextView>(Resource.Id.transactionsTextView).Text = value;
        }

        public string AssignBalanceText
        {
            get => FindViewById<TextView>(Resource.Id.assignBalanceTextView).Text;
            set => FindViewById<TextView>(Resource.Id.assignBalanceTextView).Text = value;
        }

        public string NameText
        {
            get => FindViewById<TextView>(Resource.Id.nameTextView).Text;
            set => FindViewById<TextView>(Resource.Id.nameTextView).Text = value;
        }

        public string CardTagText
        {
            get => FindViewById<TextView>(Resource.Id.cardTagTextView).Text;
            set => FindViewById<TextView>(Resource.Id.cardTagTextView).Text = value;
        }

        /// <summary>
        /// Write-only in effect: the getter always returns null and the setter splits the value
        /// across the balance views.
        /// </summary>
        public string BalanceText
        {
            get => null;
            set => ShowBalance(value);
        }

        public string AvailableText
        {
            // Writes cardStatusTextView, the same view that SetUpActiveCard, SetUpCancelledCard
            // and SetUpBlockedCard overwrite, so a later CardStatus assignment replaces this text.
            get => FindViewById<TextView>(Resource.Id.cardStatusTextView).Text;
            set => FindViewById<TextView>(Resource.Id.cardStatusTextView).Text = value;
        }

        public string CostCenterText
        {
            get => FindViewById<TextView>(Resource.Id.costCenterValueTextView).Text;
            set => FindViewById<TextView>(Resource.Id.costCenterValueTextView).Text = value;
        }

        public string CardGroupText
        {
            get => FindViewById<TextView>(Resource.Id.cardGroupValueTextView).Text;
            set => FindViewById<TextView>(Resource.Id.cardGroupValueTextView).Text = value;
        }

        public string DispersionGroupText
        {
            get => FindViewById<TextView>(Resource.Id.dispersionGroupValueTextView).Text;
            set => FindViewById<TextView>(Resource.Id.dispersionGroupValueTextView).Text = value;
        }

        public string AmountToAllocateText
        {
            // Maps to the label above the amount field on the assign screen, not to the balance on
            // the card.
            get => FindViewById<TextView>(Resource.Id.balanceLabelTextView).Text;
            set => FindViewById<TextView>(Resource.Id.balanceLabelTextView).Text = value;
        }

        public string MinMaxAmountText
        {
            get => FindViewById<TextView>(Resource.Id.minMaxAmountTextView).Text;
            set => FindViewById<TextView>(Resource.Id.minMaxAmountTextView).Text = value;
        }

        public double Amount
        {
            // Parsed on every read from the text currently shown; see GetAmount for the cents
            // conversion.
            get => GetAmount();
            // Writing Text fires the watcher, so OnTextChanged reformats the written value as
            // cents. Example: 12.34 is written as "12.34", its digits "1234" give 1234 cents, and
            // the field shows "12.34".
            set => FindViewById<EditText>(Resource.Id.assignBalanceEditText).Text = value.ToString();
        }

        public string AssignBalanceTextButton
        {
            get => FindViewById<Button>(Resource.Id.assignButton).Text;
            set => FindViewById<Button>(Resource.Id.assignButton).Text = value;
        }

        public string SuccessfulAssignmentText
        {
            get => FindViewById<TextView>(Resource.Id.assignSuccessTextView).Text;
            set => FindViewById<TextView>(Resource.Id.assignSuccessTextView).Text = value;
        }

        public bool CanAssignBalance
        {
            // The keyboard's action handler in OnCreate reads this same Enabled flag before
            // submitting, so disabling it blocks both the button and the keyboard path.
            get => FindViewById<Button>(Resource.Id.assignButton).Enabled;
            set => FindViewById<Button>(Resource.Id.assignButton).Enabled = value;
        }

        public bool ShowAssignBalance
        {
            get => showAssignBalance;
            set
            {
                // The flag is stored before ShowHideStates runs, since that method reads it back
                // through the getter.
                showAssignBalance = value;
                // The screen is re-evaluated at once. Because ShowHideStates checks this flag
                // first, a true value here wins over the blocking and success flags.
                ShowHideStates();
            }
        }

        public bool ShowSuccessAssignBalance
        {
            get => showSuccessAssignBalance;
            set
            {
                // This is the lowest-priority flag. The result screen only appears when the assign
                // and blocking flags are both false at the time ShowHideStates runs.
                showSuccessAssignBalance = value;
                ShowHideStates();
            }
        }
        public string AssignedBalanceString
        {
            // The amount shown on the success screen; it is styled in OnCreate with a 35 sp
            // semibold font.
            get => FindViewById<TextView>(Resource.Id.balanceAmountTextView).Text;
            set => FindViewById<TextView>(Resource.Id.balanceAmountTextView).Text = value;
        }

        /// <summary>
        /// Read only once, when the transactions footer is first inflated in ShowTransactionList.
        /// Later changes do not reach the footer button.
        /// </summary>
        public string AllTransactionsTextButton { get; set; }

        /// <summary>
        /// Held in currency units. The colour checks multiply it by 100 so it can be compared with
        /// the cents value parsed from the field.
        /// </summary>
        public double MaxAmount { get; set; }

        public string SuccessfulAssignmentTextButton { get; set; }

        /// <summary>
        /// Turning this on clears the assign flag directly; otherwise ShowHideStates would still
        /// pick the assign state, which it checks first.
        /// </summary>
        public bool ShowBlockingReasonView
        {
            get => showBlockingReasonView;
            set
            {
                showBlockingReasonView = value;
                if (showBlockingReasonView)
                {
                    // The backing field is written directly so that ShowHideStates runs only once,
                    // below, instead of a second time through the ShowAssignBalance setter.
                    showAssignBalance = false;
                }
                ShowHideStates();
            }
        }

        /// <summary>
        /// Shown in the reason selector while nothing is chosen. When the dropdown opens, it moves
        /// to spinnerPlaceHolderTextView above the selector.
        /// </summary>
        public string BlockingReasonPlaceHolder { get; set; }

        public string BlockingReasonDescription
        {
            get => FindViewById<TextView>(Resource.Id.blockReasonHintTextView).Text;
            set => FindViewById<TextView>(Resource.Id.blockReasonHintTextView).Text = value;
        }

        public string BlockingCardTextButton
        {
            get => FindViewById<Button>(Resource.Id.blockCardButton).Text;
            set => FindViewById<Button>(Resource.Id.blockCardButton).Text = value;
        }

        /// <summary>
        /// Cleared each time ShowBlockingReasonList gets a new list, and set only when a row in the
        /// dropdown is tapped.
        /// </summary>
        public BlockingReasonDTO ReasonSelected { get; private set; }

        public string CardStatus
        {
            // The getter reads the status bar text. The complete cancelled setup and the blocked
            // setup clear that bar, so after them this reads an empty string rather than the
            // status that was set.
            get => FindViewById<TextView>(Resource.Id.statusCardTextView).Text;
            // Setting the status restyles the whole card and may change the flipper child; see
            // PrepareViewByStatus.
            set => PrepareViewByStatus(value);
        }

        public bool CanShowTransactions
        {
            get => FindViewById<LinearLayout>(Resource.Id.transactionsContainer).Visibility == ViewStates.Visible;
            // Gone is used rather than Invisible, so a hidden transactions link also gives up its
            // space in the layout.
            set => FindViewById<LinearLayout>(Resource.Id.transactionsContainer).Visibility = value ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Mirrors the lock switch and is only changed through OnSwitchStatusChanged. The switch
        /// tap sends its negation to the view model.
        /// </summary>
        private bool unlockedCard;
        /// <summary>
        /// Polling step in milliseconds for the success-screen wait: 4000 / 100 allows at most 40
        /// checks of closeSuccessClicked.
        /// </summary>
        private const int INTERVAL = 100;

        /// <summary>
        /// The same separators are used for formatting in GetAmountString and for stripping in
        /// OnTextChanged and GetAmount. Changing one constant changes both sides together.
        /// </summary>
        private const int DECIMALS_LENGTH = 2;
        private const string DECIMALS_SEPARATOR = ".";

        private const int BLOCK_LENGTH = 3;
        private const string BLOCK_SEPARATOR = ",";

        /// <summary>
        /// Lottie progress values: 1 shows the final frame for an unlocked card, and 0.5 shows the
        /// midpoint frame for a locked one.
        /// </summary>
        private const float SWITCH_ACTIVE = 1f;
        private const float SWITCH_INACTIVE = 0.5f;

        /// <summary>
        /// SYMBOL and CURRENCY are stripped from the incoming balance text in ShowBalance and shown
        /// in their own views.
        /// </summary>
        private const string SYMBOL = "$";
        private const string CURRENCY = "MXN";
        /// <summary>
        /// HINT is both the text the amount field starts with and the marker the four colour
        /// setters compare against to choose neutral colours.
        /// </summary>
        private const string HINT = "0.00";

        private const int STATE_DETAIL = 0;
        private const int STATE_ASSIGN = 1;
        private const int STATE_ASSIGN_RESULT = 2;
        private const int STATE_TRANSACTION_LIST = 3;
        private const int STATE_BLOCKING_REASON = 4;
        /// <summary>
        /// PrepareViewByStatus selects this flipper child directly, without UpdateViewByState, so
        /// currentState is not changed to it.
        /// </summary>
        private const int STATE_OTHER_STATUS = 5;

        /// <summary>
        /// The last state passed to UpdateViewByState. Its default of 0 equals STATE_DETAIL until
        /// OnCreate sets it explicitly.
        /// </summary>
        private int currentState;
        /// <summary>
        /// These three flags are read only by ShowHideStates, and OnBackPressed clears all of them
        /// together.
        /// </summary>
        private bool showAssignBalance;
        private bool showBlockingReasonView;
        private bool showSuccessAssignBalance;

        /// <summary>
        /// The detail-screen title that STATE_DETAIL restores. It is captured in OnCreate and
        /// guarded by the Title setter.
        /// </summary>
        private string mainTitle;

        /// <summary>
        /// Created the first time a non-empty list arrives and then reused, so its click handler is
        /// attached only once.
        /// </summary>
        private View footerTransactionList;

        /// <summary>
        /// The card content, hidden while the empty-transactions view shows.
        /// </summary>
        private View mainView => FindViewById(Resource.Id.mainView);

        /// <summary>
        /// Set by the success button, polled by the loop that runs after the success animation
        /// ends, and reset to false once that loop finishes.
        /// </summary>
        private bool closeSuccessClicked;

        /// <summary>
        /// Kept from the last ShowBlockingReasonList call. The dropdown rows are rebuilt from it
        /// each time the selector opens.
        /// </summary>
        private IList<BlockingReasonDTO> blockingReasonList;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The layout id goes to the base overload. Every FindViewById below relies on this
            // content view already being in place.
            base.OnCreate(savedInstanceState, Resource.Layout.activity_card_detail);
            SetBackButton(Resource.Drawable.close);
            // Registers this activity as the view model's view, so the model's property writes
            // reach the setters above.
            ViewModel.View = this;

            // The switch animation comes from the current theme, and its frame is then set by
            // progress rather than by playing it.
            FindViewById<Com.Airbnb.Lottie.LottieAnimationView>(Resource.Id.switchImageView).SetAnimation(ThemingHelper.CurrentTheme.Animations.Switch.ToAnimation());
            // Start drawn as unlocked until the view model sets SwitchStatus.
            FindViewById<Com.Airbnb.Lottie.LottieAnimationView>(Resource.Id.switchImageView).Progress = SWITCH_ACTIVE;

            // Asks the view model for the opposite of the current state; the switch visuals change
            // only when it sets SwitchStatus back.
            FindViewById<Com.Airbnb.Lottie.LottieAnimationView>(Resource.Id.switchImageView).Click += (s, e) =>
            {
                ViewModel.OnLockUnlockCardClicked(!unlockedCard);
            };

            // Label texts come from shared localized resources, while their value texts are filled
            // later by the view model through the properties.
            FindViewById<TextView>(Resource.Id.costCenterLabelTextView).Text = AppResources.CardDetailCostCenter;
            FindViewById<TextView>(Resource.Id.cardGroupLabelTextView).Text = AppResources.CardDetailCardGroup;
            FindViewById<TextView>(Resource.Id.dispersionGroupLabelTextView).Text = AppResources.CardDetailDispensionGroup;
            FindViewById<TextView>(Resource.Id.symbolTextView).Text = SYMBOL;
            // The field starts on the hint text before the watcher is attached at the end of
            // OnCreate, so this first write is not reformatted.
            FindViewById<EditText>(Resource.Id.assignBalanceEditText).Text = HINT;

            // Shown only with the ValeActiva permission; OnSwitchStatusChanged later also requires
            // the card to be unlocked.
            var enabled = App.Instance.Session.PermissionList.Contains(UserPermission.ValeActiva);
            var assignButton = FindViewById(Resource.Id.assignCardButton);
            assignButton.Visibility = enabled ? ViewStates.Visible : ViewStates.Gone;
            // The tap only notifies the view model. Nothing in this handler changes the screen;
            // that happens only if the model sets a show flag.
            FindViewById(Resource.Id.assignCardButton).Click += (s, e) =>
            {
                ViewModel.OnAssignBalanceClicked();
            };

            // Permission is checked once, at creation. Unlike the assign entry, nothing later
            // re-evaluates this button's visibility.
            FindViewById(Resource.Id.statusCardButton).Visibility = App.Instance.Session.PermissionList.Contains(UserPermission.ValeActivaCancelada)
                ? ViewStates.Visible
                : ViewStates.Gone;

            ConfigureTransactionsButton();

            FindViewById<LinearLayout>(Resource.Id.parentLayout).Background = new ColorDrawable(ThemingHelper.CurrentTheme.Colors.BackgroundDefault.ToColor());
            FindViewById(Resource.Id.balanceSpaceView).SetBackgroundColor(ThemingHelper.CurrentTheme.Colors.BaseLighterAux.ToColor());
            FindViewById(Resource.Id.infoBackgroundView).SetBackgroundColor(ThemingHelper.CurrentTheme.Colors.BackgroundDefault.ToColor());

            // A two-colour top-to-bottom gradient forms the card background. The inactive and
            // non-complete cancelled setups replace it with a flat colour.
            var gradientColors = new int[] { (int)ThemingHelper.CurrentTheme.Colors.cardGradientStartColor.ToColor(), (int)ThemingHelper.CurrentTheme.Colors.cardGradientEndColor.ToColor() };
            var gradientDrawable = new GradientDrawable(GradientDrawable.Orientation.TopBottom, gradientColors);
            FindViewById<LinearLayout>(Resource.Id.infoContainer).Background = gradientDrawable;

            // balanceContainer is hidden for inactive and non-complete cancelled cards; the
            // blocked setup swaps this drawable for its own tint.
            var balanceDrawable = AndroidExtensions.GetDrawableWithTint(Resource.Drawable.balance_background, ThemingHelper.CurrentTheme.Colors.balanceBackgroudColor.ToColor());
            FindViewById<LinearLayout>(Resource.Id.balanceContainer).Background = balanceDrawable;

            FindViewById<TextView>(Resource.Id.nameTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.cardTitleTextColor.ToColor());
            FindViewById<TextView>(Resource.Id.cardTagTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.numberAndPlateTextColor.ToColor());
            FindViewById<TextView>(Resource.Id.balanceTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.balanceTextColor.ToColor());
            FindViewById<TextView>(Resource.Id.balanceCentsTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.balanceTextColor.ToColor());
            FindViewById<TextView>(Resource.Id.currencyTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.balanceTextColor.ToColor());

            // Theming(view, colour, font, size) is applied to the status text; SetUpActiveCard
            // repeats the same call to undo the white from PrepareViewByStatus.
            AndroidExtensions.Theming(FindViewById<TextView>(Resource.Id.cardStatusTextView), ThemingHelper.CurrentTheme.Colors.cardStatusTextColor.ToColor(), ThemingHelper.CurrentTheme.Fonts.MainLightFont.ToFont(), 14);

            var cardDetailTextColor = ThemingHelper.CurrentTheme.Colors.cardDetailsTextColor.ToColor();
            // 255 * 0.8 gives an alpha of 204, about 80% opacity.
            cardDetailTextColor.A = (byte)(255 * 0.8);
            FindViewById<TextView>(Resource.Id.costCenterLabelTextView).SetTextColor(cardDetailTextColor);
            FindViewById<TextView>(Resource.Id.costCenterValueTextView).SetTextColor(cardDetailTextColor);
            FindViewById<TextView>(Resource.Id.cardGroupLabelTextView).SetTextColor(cardDetailTextColor);
            FindViewById<TextView>(Resource.Id.cardGroupValueTextView).SetTextColor(cardDetailTextColor);
            FindViewById<TextView>(Resource.Id.dispersionGroupLabelTextView).SetTextColor(cardDetailTextColor);
            FindViewById<TextView>(Resource.Id.dispersionGroupValueTextView).SetTextColor(cardDetailTextColor);

            FindViewById<TextView>(Resource.Id.transactionsTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.cardDetailLinkColor.ToColor());

            // The assign entry, its icon, label and arrow are each tinted separately so a theme
            // can colour every part differently.
            FindViewById<LinearLayout>(Resource.Id.assignCardButton).Background = AndroidExtensions.GetDrawableWithTint(Resource.Drawable.spinner_border, ThemingHelper.CurrentTheme.Colors.cardDetailAssignButtonBackgroundColor.ToColor());
            FindViewById<ImageView>(Resource.Id.assignCardImageView).SetImageDrawable(AndroidExtensions.GetDrawableWithTint(Resource.Drawable.assign_card_image, ThemingHelper.CurrentTheme.Colors.cardDetailAssignButtonImageColor.ToColor()));
            FindViewById<TextView>(Resource.Id.assignBalanceTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.cardDetailAssignButtonTextColor.ToColor());
            FindViewById<ImageView>(Resource.Id.arrowForwardIcon).SetImageDrawable(AndroidExtensions.GetDrawableWithTint(Resource.Drawable.arrow_forward_icon, ThemingHelper.CurrentTheme.Colors.cardDetailAssignButtonIconColor.ToColor()));

            FindViewById(Resource.Id.balanceAmountSpaceView).SetBackgroundColor(ThemingHelper.CurrentTheme.Colors.BackgroundDefault.ToColor());
            FindViewById<TextView>(Resource.Id.balanceLabelTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.cardDetailAssignLabelColor.ToColor());
            FindViewById<TextView>(Resource.Id.symbolTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.cardDetailAssignSymbolColor.ToColor());
            FindViewById<EditText>(Resource.Id.assignBalanceEditText).SetTextColor(ThemingHelper.CurrentTheme.Colors.Base.ToColor());
            // The cursor uses the primary colour while the text colour is later switched by
            // SetAmountTextViewTextColor according to validity.
            FindViewById<EditText>(Resource.Id.assignBalanceEditText).SetCursorColor(ThemingHelper.CurrentTheme.Colors.HexPrimary.ToColor());

            AndroidExtensions.Theming(FindViewById<TextView>(Resource.Id.invalidAmountTextView), ThemingHelper.CurrentTheme.Colors.BaseDark.ToColor(), ThemingHelper.CurrentTheme.Fonts.MainLightFont.ToFont(), 14);
            FindViewById<ImageView>(Resource.Id.invalidAmountImageView).SetImageDrawable(AndroidExtensions.GetDrawableWithTint(Resource.Drawable.warning_icon, ThemingHelper.CurrentTheme.Colors.Base.ToColor()));

            FindViewById(Resource.Id.minMaxAmountSpaceView).SetBackgroundColor(ThemingHelper.CurrentTheme.Colors.Base.ToColor());
            FindViewById<TextView>(Resource.Id.minMaxAmountTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.Base.ToColor());

            AndroidExtensions.Theming(FindViewById<Button>(Resource.Id.assignButton), ThemingHelper.CurrentTheme.Colors.cardAssigmentButtonColor.ToColor());
            // Submission is left to the view model. CanAssignBalance decides whether this button
            // can be pressed at all.
            FindViewById<Button>(Resource.Id.assignButton).Click += (s, e) =>
            {
                ViewModel.OnAssignBalanceBtnClicked();
            };

            // The success button reuses the generic accept text and the default button theming.
            FindViewById<Button>(Resource.Id.SuccessButton).Text = AppResources.AlertAcceptDefaultButton;
            AndroidExtensions.Theming(FindViewById<Button>(Resource.Id.SuccessButton));
            FindViewById<Button>(Resource.Id.SuccessButton).Click += (s, e) =>
            {
                // Only sets a flag; the loop after the success animation notices it within one
                // INTERVAL.
                closeSuccessClicked = true;
            };

            // Tapping the larger amount area focuses the field and asks for the soft keyboard, so
            // the user need not hit the small EditText itself.
            FindViewById(Resource.Id.amountSpaceView).Click += (s, e) =>
            {
                FindViewById<EditText>(Resource.Id.assignBalanceEditText).RequestFocus();
                (GetSystemService(Context.InputMethodService) as InputMethodManager).ShowSoftInput(FindViewById<EditText>(Resource.Id.assignBalanceEditText), ShowFlags.Implicit);
            };

            // The keyboard is hidden after the action key whether or not the amount was submitted.
            FindViewById<TextView>(Resource.Id.assignBalanceEditText).EditorAction += (s, e) =>
            {
                // The keyboard's action key submits only when the assign button is enabled, so
                // invalid amounts cannot bypass it.
                if (FindViewById<Button>(Resource.Id.assignButton).Enabled)
                {
                    FindViewById<Button>(Resource.Id.assignButton).CallOnClick();
                }
                HideKeyboard();
            };

            // Success texts use large sizes, 30 and 35 sp, with theme fonts.
            AndroidExtensions.Theming(FindViewById<TextView>(Resource.Id.assignSuccessTextView), ThemingHelper.CurrentTheme.Colors.cardDetailAssignSuccessTextColor.ToColor(), ThemingHelper.CurrentTheme.Fonts.AlternateFont.ToFont(), 30);
            AndroidExtensions.Theming(FindViewById<TextView>(Resource.Id.balanceAmountTextView), ThemingHelper.CurrentTheme.Colors.cardDetailAssignSuccessTextColor.ToColor(), ThemingHelper.CurrentTheme.Fonts.MainSemiBoldFont.ToFont(), 35);

            // Read after base.OnCreate, so this is whatever title the activity has at this point.
            // It passes through no setter and so is stored unconditionally.
            mainTitle = Title;
            // These animations apply to every DisplayedChild change, including the return to
            // detail, so back also slides in from the right.
            FindViewById<ViewFlipper>(Resource.Id.mainViewFlipper).InAnimation = AnimationUtils.LoadAnimation(this, Resource.Animation.slide_in_right);
            FindViewById<ViewFlipper>(Resource.Id.mainViewFlipper).OutAnimation = AnimationUtils.LoadAnimation(this, Resource.Animation.slide_out_left);

            // Sets the first screen and currentState. It also hides the keyboard and resets
            // scrolling and the empty view, as every state change does.
            UpdateViewByState(STATE_DETAIL);

            FindViewById<Com.Airbnb.Lottie.LottieAnimationView>(Resource.Id.successImageView).SetAnimation(ThemingHelper.CurrentTheme.Animations.Success.ToAnimation());
            // The end listener starts the timed wait. Each PlayAnimation in the result state
            // therefore leads back to detail once that wait ends.
            FindViewById<Com.Airbnb.Lottie.LottieAnimationView>(Resource.Id.successImageView).AddAnimatorListener(new AnimatorListener
            {
                OnAnimationEndAction = async () =>
                {
                    // Worked timing: untouched, the loop waits 40 × 100 ms, about 4 s. A tap at
                    // about 1.25 s is seen at the next check, when time reaches 1300.
                    const int SUCCESS_ELAPSED_TIME = 4000;
                    for (var time = 0; !closeSuccessClicked && time < SUCCESS_ELAPSED_TIME; time += INTERVAL)
                    {
                        // ConfigureAwait(true) resumes on the UI context, which UpdateViewByState
                        // needs because it touches views.
                        await Task.Delay(INTERVAL).ConfigureAwait(true);
                    }
                    // Reset so the next success screen waits the full time again.
                    closeSuccessClicked = false;
                    UpdateViewByState(STATE_DETAIL);
                }
            });

            // From here on, every change to the field's text, including Amount writes and the HINT
            // reset in the assign state, passes through OnTextChanged.
            FindViewById<EditText>(Resource.Id.assignBalanceEditText).AddTextChangedListener(this);

            FindViewById<TextView>(Resource.Id.spinnerPlaceHolderTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.BaseDark.ToColor());

            AndroidExtensions.Theming(FindViewById<TextView>(Resource.Id.selectedReasonTextView), ThemingHelper.CurrentTheme.Colors.Base.ToColor(), ThemingHelper.CurrentTheme.Fonts.MainLightFont.ToFont(), 16);

            AndroidExtensions.Theming(FindViewById<TextView>(Resource.Id.blockReasonHintTextView), ThemingHelper.CurrentTheme.Colors.blockingWarningTextColor.ToColor(), ThemingHelper.CurrentTheme.Fonts.MainLightFont.ToFont(), 12);
            // The selector background is set here and recoloured in ShowBlockingReasonList when a
            // list arrives.
            FindViewById(Resource.Id.spinnerContent).SetBackgroundResource(Resource.Drawable.blocking_reason_spinner_background);

            AndroidExtensions.Theming(FindViewById<Button>(Resource.Id.blockCardButton), ThemingHelper.CurrentTheme.Colors.ComplementaryLight.ToColor());
            FindViewById<Button>(Resource.Id.blockCardButton).Click += (s, e) =>
            {
                ViewModel.OnLockCardBtnClicked();
            };
            // Blocking starts disabled and is enabled only after a reason is picked in the
            // dropdown.
            FindViewById<Button>(Resource.Id.blockCardButton).Enabled = false;

            FindViewById(Resource.Id.spinnerContent).Click += (s, e) =>
            {
                // The same handler both opens and closes the dropdown; it decides which by
                // checking for rows already present.
                OnLockReasonsSpinnerClicked();
            };
        }

        /// <summary>
        /// An empty status leaves the view as it is. Otherwise every text is first set to white and
        /// the flipper shows the other-status child; the status-specific setup then overrides this.
        /// Active cards go back to the state asked for (e.g. the assign panel), blocked cards and
        /// completely shown cancelled cards to the detail child.
        /// </summary>
        private void PrepareViewByStatus(string cardStatus)
        {
            if (!string.IsNullOrEmpty(cardStatus))
            {
                FindViewById<TextView>(Resource.Id.nameTextView).SetTextColor(Color.White);
                FindViewById<TextView>(Resource.Id.cardTagTextView).SetTextColor(Color.White);
                FindViewById<TextView>(Resource.Id.balanceTextView).SetTextColor(Color.White);
                FindViewById<TextView>(Resource.Id.balanceCentsTextView).SetTextColor(Color.White);
                FindViewById<TextView>(Resource.Id.currencyTextView).SetTextColor(Color.White);
                FindViewById<TextView>(Resource.Id.cardStatusTextView).SetTextColor(Color.White);
                FindViewById<TextView>(Resource.Id.costCenterLabelTextView).SetTextColor(Color.White);
                FindViewById<TextView>(Resource.Id.costCenterValueTextView).SetTextColor(Color.White);
                FindViewById<TextView>(Resource.Id.cardGroupLabelTextView).SetTextColor(Color.White);
                FindViewById<TextView>(Resource.Id.cardGroupValueTextView).SetTextColor(Color.White);
                // The status page is selected before the per-status setup. Inactive and
                // non-complete cancelled cards stay on it, while the other setups switch away
                // again.
                FindViewById<ViewFlipper>(Resource.Id.mainViewFlipper).DisplayedChild = STATE_OTHER_STATUS;
                // The bar shows the raw status text. The complete cancelled and blocked setups
                // clear it afterwards.
                FindViewById<TextView>(Resource.Id.statusCardTextView).Text = cardStatus;
                AndroidExtensions.Theming(FindViewById<TextView>(Resource.Id.statusCardTextView), Color.White, ThemingHelper.CurrentTheme.Fonts.MainLightFont.ToFont(), 13);
                FindViewById<TextView>(Resource.Id.statusCardTextView).Gravity = GravityFlags.Center;
                AndroidExtensions.Theming(FindViewById<TextView>(Resource.Id.descriptionCardTextView), ThemingHelper.CurrentTheme.Colors.BaseDarker.ToColor(), ThemingHelper.CurrentTheme.Fonts.MainRegularFont.ToFont(), 18);
                FindViewById<TextView>(Resource.Id.descriptionCardTextView).Gravity = GravityFlags.Center;

                // The switch compares against localized resource strings, so the status text must
                // match one of them exactly; an unknown status keeps the white, other-status
                // layout.
                switch (cardStatus)
                {
                    case string status when cardStatus == AppResources.CardDetailStatusActive:
                        // An active card restores the start-up colours and returns to whichever
                        // sub-screen the flags ask for.
                        SetUpActiveCard();
                        break;
                    case string status when cardStatus == AppResources.CardDetailStatusCancelled:
                        // Cancelled cards take one of two layouts chosen by a theme setting.
                        SetUpCancelledCard();
                        break;
                    case string status when cardStatus == AppResources.CardDetailStatusInactive:
                        // Inactive cards stay on the status page, whose colours and description
                        // are set next.
                        SetUpInactiveCard();
                        break;
                    case string status when cardStatus == AppResources.CardStatusBlocked:
                        // Blocked cards keep the detail layout with blocked colours.
                        SetUpBlockedCard();
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Restores the same theme colours OnCreate applied, undoing the white set by
        /// PrepareViewByStatus.
        /// </summary>
        private void SetUpActiveCard()
        {
            FindViewById<TextView>(Resource.Id.nameTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.cardTitleTextColor.ToColor());
            FindViewById<TextView>(Resource.Id.cardTagTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.numberAndPlateTextColor.ToColor());
            FindViewById<TextView>(Resource.Id.balanceTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.balanceTextColor.ToColor());
            FindViewById<TextView>(Resource.Id.balanceCentsTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.balanceTextColor.ToColor());
            FindViewById<TextView>(Resource.Id.currencyTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.balanceTextColor.ToColor());
            AndroidExtensions.Theming(FindViewById<TextView>(Resource.Id.cardStatusTextView), ThemingHelper.CurrentTheme.Colors.cardStatusTextColor.ToColor(), ThemingHelper.CurrentTheme.Fonts.MainLightFont.ToFont(), 14);
            // The status text changes from the raw status to the availability label.
            FindViewById<TextView>(Resource.Id.cardStatusTextView).Text = AppResources.CardDetailAvailable;

            var cardDetailTextColor = ThemingHelper.CurrentTheme.Colors.cardDetailsTextColor.ToColor();
            // Same 204 alpha (80% opacity) as in OnCreate, so an active card looks as it did at
            // start.
            cardDetailTextColor.A = (byte)(255 * 0.8);
            FindViewById<TextView>(Resource.Id.costCenterLabelTextView).SetTextColor(cardDetailTextColor);
            FindViewById<TextView>(Resource.Id.costCenterValueTextView).SetTextColor(cardDetailTextColor);
            FindViewById<TextView>(Resource.Id.cardGroupLabelTextView).SetTextColor(cardDetailTextColor);
            FindViewById<TextView>(Resource.Id.cardGroupValueTextView).SetTextColor(cardDetailTextColor);
            // Back to the state asked for (the assign panel in the assign flow), not always the detail.
            ShowHideStates();
        }

        private void SetUpCancelledCard()
        {
            // A theme setting chooses between keeping the detail layout with cancelled colours and
            // a separate cancelled page with the balance hidden.
            if (ThemingHelper.CurrentTheme.Settings.CompleteCancelledCard)
            {
                // The complete variant keeps the card readable and marks only the balance and
                // status texts in the complementary colour.
                FindViewById<TextView>(Resource.Id.balanceTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.Complementary.ToColor());
                FindViewById<TextView>(Resource.Id.balanceCentsTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.Complementary.ToColor());
                FindViewById<TextView>(Resource.Id.currencyTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.Complementary.ToColor());
                FindViewById<TextView>(Resource.Id.cardStatusTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.Complementary.ToColor());
                FindViewById<TextView>(Resource.Id.cardStatusTextView).Text = AppResources.CardDetailStatusCancelled;
                // The bar text is cleared because this variant returns to the detail child, where
                // the status shows in cardStatusTextView instead.
                FindViewById<TextView>(Resource.Id.statusCardTextView).Text = string.Empty;
                UpdateViewByState(STATE_DETAIL);
            }
            else
            {
                // The separate cancelled page hides the balance altogether and recolours the card
                // with the cancelled theme colours.
                FindViewById(Resource.Id.balanceContainer).Visibility = ViewStates.Gone;
                FindViewById<TextView>(Resource.Id.nameTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.cardCancelledTextColor.ToColor());
                FindViewById<TextView>(Resource.Id.cardTagTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.cardCancelledTextColor.ToColor());
                FindViewById<TextView>(Resource.Id.costCenterLabelTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.cardCancelledTextColor.ToColor());
                FindViewById<TextView>(Resource.Id.costCenterValueTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.cardCancelledTextColor.ToColor());
                FindViewById<TextView>(Resource.Id.cardGroupLabelTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.cardCancelledTextColor.ToColor());
                FindViewById<TextView>(Resource.Id.cardGroupValueTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.cardCancelledTextColor.ToColor());
                FindViewById<LinearLayout>(Resource.Id.infoContainer).SetBackgroundColor(ThemingHelper.CurrentTheme.Colors.cardCancelledBackgroundColor.ToColor());
                FindViewById<TextView>(Resource.Id.statusCardTextView).SetBackgroundColor(ThemingHelper.CurrentTheme.Colors.cardCancelledBarBackgroundColor.ToColor());
                FindViewById<TextView>(Resource.Id.descriptionCardTextView).Text = AppResources.CardDetailCanceledDescription;
                // The status icon is set as a tinted background, not as an image drawable.
                FindViewById<ImageView>(Resource.Id.iconStatus).Background = AndroidExtensions.GetDrawableWithTint(Resource.Drawable.icon_cancelled, ThemingHelper.CurrentTheme.Colors.cardCancelledImageColor.ToColor());
            }
        }

        private void SetUpInactiveCard()
        {
            // Inactive cards hide the balance and use the inactive theme colours, the description
            // and the icon on the status page.
            FindViewById(Resource.Id.balanceContainer).Visibility = ViewStates.Gone;
            FindViewById<TextView>(Resource.Id.nameTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.cardInactiveTextColor.ToColor());
            FindViewById<TextView>(Resource.Id.cardTagTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.cardInactiveTextColor.ToColor());
            FindViewById<TextView>(Resource.Id.costCenterLabelTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.cardInactiveTextColor.ToColor());
            FindViewById<TextView>(Resource.Id.costCenterValueTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.cardInactiveTextColor.ToColor());
            FindViewById<TextView>(Resource.Id.cardGroupLabelTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.cardInactiveTextColor.ToColor());
            FindViewById<TextView>(Resource.Id.cardGroupValueTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.cardInactiveTextColor.ToColor());
            FindViewById<LinearLayout>(Resource.Id.infoContainer).SetBackgroundColor(ThemingHelper.CurrentTheme.Colors.cardInactiveBackgroundColor.ToColor());
            FindViewById<TextView>(Resource.Id.statusCardTextView).SetBackgroundColor(ThemingHelper.CurrentTheme.Colors.cardInactiveBarBackgroundColor.ToColor());
            FindViewById<TextView>(Resource.Id.descriptionCardTextView).Text = AppResources.CardDetailInactiveDescription;
            FindViewById<ImageView>(Resource.Id.iconStatus).Background = AndroidExtensions.GetDrawableWithTint(Resource.Drawable.icon_inactive, ThemingHelper.CurrentTheme.Colors.cardInactiveImageColor.ToColor());
        }

        private void SetUpBlockedCard()
        {
            // The balance background uses the same drawable as OnCreate with the blocked tint.
            // balanceTextView, which shows the symbol, is not recoloured here and keeps the white
            // set by PrepareViewByStatus.
            var drawableBalance = AndroidExtensions.GetDrawableWithTint(Resource.Drawable.balance_background, ThemingHelper.CurrentTheme.Colors.cardBlockedBalanceBackgroundColor.ToColor());
            FindViewById<TextView>(Resource.Id.cardTagTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.cardBlockedAccentColor.ToColor());
            FindViewById<TextView>(Resource.Id.balanceCentsTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.cardBlockedTextColor.ToColor());
            FindViewById<TextView>(Resource.Id.currencyTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.cardBlockedTextColor.ToColor());
            FindViewById<TextView>(Resource.Id.cardStatusTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.cardBlockedTextColor.ToColor());
            FindViewById<LinearLayout>(Resource.Id.balanceContainer).Background = drawableBalance;
            FindViewById<TextView>(Resource.Id.cardStatusTextView).Text = AppResources.CardStatusBlocked;
            // The bar text is cleared because the blocked card returns to the detail child.
            FindViewById<TextView>(Resource.Id.statusCardTextView).Text = string.Empty;
            UpdateViewByState(STATE_DETAIL);
        }

        /// <summary>
        /// Chooses the transactions icon, tints it, and wires one tap handler to both the label and
        /// the icon.
        /// </summary>
        private void ConfigureTransactionsButton()
        {
            var transactionsIcon = Resource.Drawable.transaction_icon;

            // A theme setting picks the filled icon; the tap handler below captures whichever id
            // was chosen.
            if (ThemingHelper.CurrentTheme.Settings.FilledTransactionIcon)
            {
                transactionsIcon = Resource.Drawable.filled_transactions_icon;
            }

            FindViewById<ImageView>(Resource.Id.transactionsImageView).SetImageDrawable(AndroidExtensions.GetDrawableWithTint(transactionsIcon, ThemingHelper.CurrentTheme.Colors.HexPrimary.ToColor()));
            // A negative attribute means that state is false, so the first row matches enabled
            // views and the second matches disabled ones.
            var states = new int[][]
            {
                new int[] { Android.Resource.Attribute.StateEnabled },
                new int[] { -Android.Resource.Attribute.StateEnabled }
            };
            var colors = new int[]
            {
                (int)ThemingHelper.CurrentTheme.Colors.HexPrimary.ToColor(),
                (int)ThemingHelper.CurrentTheme.Colors.HexPrimaryDarker.ToColor()
            };
            // The tint list pairs primary with enabled and the darker primary with disabled,
            // matching the disabled window the handler creates.
            FindViewById<ImageView>(Resource.Id.transactionsImageView).BackgroundTintList = new Android.Content.Res.ColorStateList(states, colors);

            // After a tap the icon is darkened and disabled for 300 ms so quick repeated taps do
            // not fire the action several times, then shown as before.
            async void OnTransactionsClicked(object s, EventArgs e)
            {
                // The view model is told first, and the darkened icon follows immediately after.
                ViewModel.OnTransactionClickedAction();

                FindViewById<ImageView>(Resource.Id.transactionsImageView).SetImageDrawable(AndroidExtensions.GetDrawableWithTint(transactionsIcon, ThemingHelper.CurrentTheme.Colors.HexPrimaryDarker.ToColor()));
                FindViewById<ImageView>(Resource.Id.transactionsImageView).Enabled = false;
                // ConfigureAwait(true) brings the re-enable back onto the UI thread.
                await Task.Delay(300).ConfigureAwait(true);
                FindViewById<ImageView>(Resource.Id.transactionsImageView).Enabled = true;
                FindViewById<ImageView>(Resource.Id.transactionsImageView).SetImageDrawable(AndroidExtensions.GetDrawableWithTint(transactionsIcon, ThemingHelper.CurrentTheme.Colors.HexPrimary.ToColor()));
            }

            // The same local function handles taps on the label and on the icon.
            FindViewById<TextView>(Resource.Id.transactionsTextView).Click += OnTransactionsClicked;
            FindViewById<ImageView>(Resource.Id.transactionsImageView).Click += OnTransactionsClicked;
        }

        /// <summary>
        /// The assign-balance entry is shown only when the user has the ValeActiva permission and
        /// the card is unlocked.
        /// </summary>
        private void OnSwitchStatusChanged(bool newValue)
        {
            // The flag is stored first, since the switch tap later sends its negation.
            unlockedCard = newValue;
            // Progress is set directly, so the switch jumps to its frame without playing the
            // animation.
            FindViewById<Com.Airbnb.Lottie.LottieAnimationView>(Resource.Id.switchImageView).Progress = newValue ? SWITCH_ACTIVE : SWITCH_INACTIVE;
            // The link colour is used for unlocked and the complementary colour for locked.
            FindViewById<TextView>(Resource.Id.switchTextView).SetTextColor(newValue ? ThemingHelper.CurrentTheme.Colors.cardDetailLinkColor.ToColor() : ThemingHelper.CurrentTheme.Colors.Complementary.ToColor());
            // The permission is read again here, so the assign entry is shown only when both the
            // permission and the unlocked state hold.
            FindViewById(Resource.Id.assignCardButton).Visibility =
                App.Instance.Session.PermissionList.Contains(UserPermission.ValeActiva) && newValue
                ? ViewStates.Visible
                : ViewStates.Gone;
        }

        /// <summary>
        /// The symbol and currency are shown in their own views, so both are stripped from the
        /// incoming text, leaving only the number.
        /// </summary>
        private void ShowBalance(string balanceString)
        {
            // The symbol goes in balanceTextView and the number in balanceCentsTextView. Example:
            // "$250.00" gives "$" and "250.00".
            FindViewById<TextView>(Resource.Id.balanceTextView).Text = SYMBOL;
            // Trim runs before the replacements, so only spaces at the very ends of the original
            // text are removed.
            FindViewById<TextView>(Resource.Id.balanceCentsTextView).Text = balanceString.Trim().Replace(SYMBOL, string.Empty).Replace(CURRENCY, string.Empty);
            FindViewById<TextView>(Resource.Id.currencyTextView).Text = CURRENCY;
        }

        /// <summary>
        /// Order sets priority: assign first, then blocking reason, then the success result, and
        /// the detail view when none is set.
        /// </summary>
        private void ShowHideStates()
        {
            // The flags are read through their getters, which return the same backing fields that
            // the setters and OnBackPressed write.
            if (ShowAssignBalance)
            {
                UpdateViewByState(STATE_ASSIGN);
            }
            else if (ShowBlockingReasonView)
            {
                UpdateViewByState(STATE_BLOCKING_REASON);
            }
            else if (ShowSuccessAssignBalance)
            {
                UpdateViewByState(STATE_ASSIGN_RESULT);
            }
            else
            {
                UpdateViewByState(STATE_DETAIL);
            }
        }

        /// <summary>
        /// The STATE_* values double as ViewFlipper child indexes, so the layout's child order must
        /// match them. Every state first resets keyboard, empty view, scrolling and the lock
        /// button; each branch then changes only what differs.
        /// </summary>
        private void UpdateViewByState(int state)
        {
            // Every state change hides the keyboard, including leaving the assign screen by back.
            HideKeyboard();
            FindViewById(Resource.Id.transactionsEmptyView).Visibility = ViewStates.Gone;
            // This undoes the hidden card that an empty transaction list leaves behind.
            mainView.Visibility = ViewStates.Visible;
            FindViewById<LockableScrollView>(Resource.Id.scrollView).IsScrollable = true;
            // Scrolls toward the scroll view's bottom coordinate so the newly shown child is in
            // view.
            FindViewById<LockableScrollView>(Resource.Id.scrollView).SmoothScrollTo(0, FindViewById<LockableScrollView>(Resource.Id.scrollView).Bottom);
            // Only the empty-transactions branch of ShowTransactionList hides this button again.
            FindViewById<Button>(Resource.Id.lockCardButton).Visibility = ViewStates.Visible;
            if (state == STATE_DETAIL)
            {
                // This passes through the Title setter, which shows mainTitle again on the
                // toolbar.
                Title = mainTitle;
                SetBackButton(Resource.Drawable.close);
                FindViewById<ViewFlipper>(Resource.Id.mainViewFlipper).DisplayedChild = STATE_DETAIL;
            }
            else if (state == STATE_ASSIGN)
            {
                // Sub-screens use a back arrow, while the detail and blocking screens use a close
                // icon.
                SetBackButton(Resource.Drawable.ic_arrow_back_white_24dp);
                // Each time the assign screen opens, the amount is reset. The watcher turns "0.00"
                // into digits "000", which parse to 0 and format back to "0.00", and the colour
                // setters see HINT and pick neutral colours.
                FindViewById<EditText>(Resource.Id.assignBalanceEditText).Text = HINT;
                FindViewById<EditText>(Resource.Id.assignBalanceEditText).SetTextColor(ThemingHelper.CurrentTheme.Colors.cardDetailAssignAmountHintColor.ToColor());
                FindViewById<ViewFlipper>(Resource.Id.mainViewFlipper).DisplayedChild = STATE_ASSIGN;
            }
            else if (state == STATE_TRANSACTION_LIST)
            {
                SetBackButton(Resource.Drawable.ic_arrow_back_white_24dp);
                FindViewById<ViewFlipper>(Resource.Id.mainViewFlipper).DisplayedChild = STATE_TRANSACTION_LIST;
                // The outer scroll is locked so that drags scroll the transaction ListView itself.
                FindViewById<LockableScrollView>(Resource.Id.scrollView).IsScrollable = false;
            }
            else if (state == STATE_BLOCKING_REASON)
            {
                SetBackButton(Resource.Drawable.close);
                FindViewById<ViewFlipper>(Resource.Id.mainViewFlipper).DisplayedChild = STATE_BLOCKING_REASON;
            }
            else
            {
                // This branch serves STATE_ASSIGN_RESULT and any value not matched above. It
                // removes the toolbar's up button so the result screen cannot be left from the
                // toolbar.
                SupportActionBar.SetHomeButtonEnabled(false);
                SupportActionBar.SetDisplayHomeAsUpEnabled(false);
                FindViewById<ViewFlipper>(Resource.Id.mainViewFlipper).DisplayedChild = STATE_ASSIGN_RESULT;
                // Playing the animation starts the success sequence; its end handler in OnCreate
                // waits and then returns to detail.
                FindViewById<Com.Airbnb.Lottie.LottieAnimationView>(Resource.Id.successImageView).PlayAnimation();
            }

            // OnBackPressed reads this to decide where back goes.
            currentState = state;
        }

        /// <summary>
        /// In the result state and the other-status state back does nothing: the result screen
        /// closes itself after its animation, and only the detail state leaves the activity.
        /// </summary>
        public override void OnBackPressed()
        {
            // Only the detail state hands back to the base activity, which can close it.
            if (currentState == STATE_DETAIL)
            {
                base.OnBackPressed();
            }
            else if ((currentState == STATE_ASSIGN) ||
                (currentState == STATE_TRANSACTION_LIST) ||
                (currentState == STATE_BLOCKING_REASON))
            {
                // All flags are cleared so a later ShowHideStates call does not reopen a
                // sub-screen.
                showAssignBalance
                    = showBlockingReasonView
                    = showSuccessAssignBalance
                    = false;
                UpdateViewByState(STATE_DETAIL);
            }
        }

        public void ShowTransactionList(IList<Transaction> transactionList, bool isMoreTransactions)
        {
            // Switching state first resets the empty view and shows the card, so each call starts
            // from the same layout.
            UpdateViewByState(STATE_TRANSACTION_LIST);
            if (transactionList.Any())
            {
                // A new adapter is built on every call, and PrepareItemView styles and fills each
                // row.
                FindViewById<ListView>(Resource.Id.transactionListView).Adapter = new DynamicAdapter<Transaction>(transactionList, Resource.Layout.cell_transaction_item, PrepareItemView);
                // The footer is inflated and wired once and then reused. On later calls it is
                // removed first, so it is never added twice and is re-added only when more
                // transactions exist.
                if (footerTransactionList == null)
                {
                    footerTransactionList = View.Inflate(TicketPro.CurrentActivity, Resource.Layout.footer_trasactions, null);
                    // The button text is read only here, on first inflation.
                    footerTransactionList.FindViewById<Button>(Resource.Id.allTransactionsButton).Text = AllTransactionsTextButton;
                    AndroidExtensions.Theming(footerTransactionList.FindViewById<Button>(Resource.Id.allTransactionsButton), ThemingHelper.CurrentTheme.Colors.HexPrimary.ToColor(), true);
                    footerTransactionList.FindViewById<Button>(Resource.Id.allTransactionsButton).Click += (s, e) =>
                        {
                            ViewModel.OnShowAllTransactionsClickedAction();
                        };
                }
                else
                {
                    // The footer is removed before the add check below.
                    FindViewById<ListView>(Resource.Id.transactionListView).RemoveFooterView(footerTransactionList);
                }

                // The footer is added back only when the model reports more transactions.
                if (isMoreTransactions)
                {
                    FindViewById<ListView>(Resource.Id.transactionListView).AddFooterView(footerTransactionList);
                }
            }
            else
            {
                // An empty list hides the card content and shows the themed empty view with its
                // message and image.
                mainView.Visibility = ViewStates.Gone;
                FindViewById(Resource.Id.transactionsEmptyView).Visibility = ViewStates.Visible;
                FindViewById(Resource.Id.transactionsEmptyView).SetBackgroundColor(ThemingHelper.CurrentTheme.Colors.BackgroundDefault.ToColor());
                FindViewById<TextView>(Resource.Id.noTransactionsDescriptionHeaderTextView).Text = AppResources.CardDetailNoTransactionsDescription;
                FindViewById<TextView>(Resource.Id.noTransactionsDescriptionHeaderTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.BaseDarker.ToColor());
                FindViewById<TextView>(Resource.Id.noTransactionsDescriptionHeaderTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.noTransactionDescTextColor.ToColor());
                FindViewById<ImageView>(Resource.Id.noTransactionIconImage).SetImageDrawable(ContextCompat.GetDrawable(this, ThemingHelper.CurrentTheme.Images.NoTransactions.ToImage()));
                // The lock button is hidden only in this empty case; the next UpdateViewByState
                // shows it again.
                FindViewById<Button>(Resource.Id.lockCardButton).Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// A row-binding callback passed to DynamicAdapter; it themes the given row view and fills
        /// it from the transaction.
        /// </summary>
        private View PrepareItemView(int index, Transaction item, View view)
        {
            view.SetBackgroundColor(ThemingHelper.CurrentTheme.Colors.BackgroundDefault.ToColor());
            view.FindViewById<TextView>(Resource.Id.TransactionMerchant).Text = item.Description;
            view.FindViewById<TextView>(Resource.Id.TransactionMerchant).SetTextColor(ThemingHelper.CurrentTheme.Colors.BaseDarker.ToColor());
            view.FindViewById<TextView>(Resource.Id.TransactionMerchant).Typeface = ResourcesCompat.GetFont(this, ThemingHelper.CurrentTheme.Fonts.MainBoldFont.ToFont());
            view.FindViewById<TextView>(Resource.Id.TransactionMerchant).SetTextSize(global::Android.Util.ComplexUnitType.Sp, 15f);
            // The date shows as two-digit day, two-digit month and four-digit year, separated by
            // slashes.
            view.FindViewById<TextView>(Resource.Id.TransactionDateTime).Text = item.DateTime.ToString("dd/MM/yyyy");
            view.FindViewById<TextView>(Resource.Id.TransactionDateTime).SetTextColor(ThemingHelper.CurrentTheme.Colors.Base.ToColor());
            view.FindViewById<TextView>(Resource.Id.TransactionDateTime).Typeface = ResourcesCompat.GetFont(this, ThemingHelper.CurrentTheme.Fonts.MainLightFont.ToFont());
            view.FindViewById<TextView>(Resource.Id.TransactionDateTime).SetTextSize(global::Android.Util.ComplexUnitType.Sp, 13f);
            // The cell reuses the assignBalanceEditText id for its amount text; the lookup is
            // scoped to the cell view, not the activity.
            view.FindViewById<TextView>(Resource.Id.assignBalanceEditText).Text = item.AmountString ?? string.Empty;
            view.FindViewById<TextView>(Resource.Id.assignBalanceEditText).SetTextColor(ThemingHelper.CurrentTheme.Colors.BaseDarker.ToColor());
            view.FindViewById<TextView>(Resource.Id.assignBalanceEditText).Typeface = ResourcesCompat.GetFont(this, ThemingHelper.CurrentTheme.Fonts.MainBoldFont.ToFont());
            view.FindViewById<TextView>(Resource.Id.assignBalanceEditText).SetTextSize(global::Android.Util.ComplexUnitType.Sp, 15f);
            return view;
        }

        // TextWatcher Methods

        string amountTextPrev = string.Empty;

        public void AfterTextChanged(IEditable s)
        {
            // Runs after OnTextChanged has reformatted the text, so the view model reads the
            // formatted value.
            ViewModel.OnAmountChanged();
        }

        public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
        {
            // Saved before each edit so OnTextChanged can restore it when the new text is
            // rejected.
            amountTextPrev = s?.ToString() ?? string.Empty;
        }

        public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
        {
            // s is the whole text after the edit. Backspace shifts the value right: deleting from
            // "0.12" leaves "0.1", digits "01", value 1, shown "0.01".
            var amountText = s?.ToString() ?? string.Empty;
            // The field is looked up once and reused for the write and the selection below.
            EditText assignBalanceView = FindViewById<EditText>(Resource.Id.assignBalanceEditText);

            // Setting Text below would fire this watcher again and recurse, so the listener is
            // detached and re-attached around the write.
            assignBalanceView.RemoveTextChangedListener(this);

            // The separators are stripped so every digit typed counts in cents and shifts the
            // value left. Example: "0.00" plus a typed "1" gives "0.001", then "0001", then 1,
            // shown as "0.01"; typing "2" next gives "0.012", then 12, shown as "0.12".
            var digits = amountText.Replace(DECIMALS_SEPARATOR, string.Empty).Replace(BLOCK_SEPARATOR, string.Empty);

            // Only up to 8 digits are accepted, so the largest amount is 999,999.99. Anything
            // else, including text that no longer parses as digits, puts back the text saved in
            // BeforeTextChanged.
            assignBalanceView.Text = (digits.Length <= 8 && uint.TryParse(digits, out uint amount))
                ? GetAmountString(amount)
                : amountTextPrev;

            // Re-attached before the caret move, so later user edits are watched again.
            assignBalanceView.AddTextChangedListener(this);

            // Rewriting Text resets the caret, so it is moved back to the end, where new digits
            // are appended.
            FindViewById<EditText>(Resource.Id.assignBalanceEditText).SetSelection(assignBalanceView.Text.Length);

            // The amount is parsed again from the text actually shown, which may be the restored
            // previous text, so the colours match what is displayed.
            digits = assignBalanceView.Text.Replace(DECIMALS_SEPARATOR, string.Empty).Replace(BLOCK_SEPARATOR, string.Empty);
            // If even the restored text does not parse, for example because it is empty, amount
            // stays 0.
            uint.TryParse(digits, out amount);

            // Each of the four setters checks for HINT again, so "0.00", which is what 0 formats
            // to, always gets neutral colours rather than invalid ones.
            SetAmountTextViewTextColor(amount);

            SetCurrencyLabelTextViewTextColor(amount);

            SetSeparatorColor(amount);

            SetMinMaxTextViewTextColor(amount);
        }

        /// <summary>
        /// Colours the amount itself. Example with MaxAmount 500: "0.50" (50 cents) is invalid,
        /// "1.00" (100) is valid, and "500.01" (50001 is more than 50000) is invalid.
        /// </summary>
        private void SetAmountTextViewTextColor(uint amount)
        {
            EditText amountTextView = FindViewById<EditText>(Resource.Id.assignBalanceEditText);
            // An exact text match is used, so only the fully formatted "0.00" counts as the hint.
            if (amountTextView.Text == HINT)
            {
                amountTextView.SetTextColor(ThemingHelper.CurrentTheme.Colors.cardDetailAssignAmountHintColor.ToColor());
            }
            else
            {
                // A value is valid from 100 cents (1.00) up to MaxAmount converted to cents. The
                // hint text "0.00" keeps the neutral hint colour instead of showing as invalid.
                amountTextView.SetTextColor(amount >= 100 && amount <= (MaxAmount * 100)
                    ? ThemingHelper.CurrentTheme.Colors.cardDetailAssignAmountValidTextColor.ToColor()
                    : ThemingHelper.CurrentTheme.Colors.cardDetailAssignAmountInvalidTextColor.ToColor());
            }
        }

        /// <summary>
        /// Colours the currency symbol beside the field, by the same rule as the amount.
        /// </summary>
        private void SetCurrencyLabelTextViewTextColor(uint amount)
        {
            TextView amountLabelTextView = FindViewById<TextView>(Resource.Id.symbolTextView);
            if (FindViewById<EditText>(Resource.Id.assignBalanceEditText).Text == HINT)
            {
                amountLabelTextView.SetTextColor(ThemingHelper.CurrentTheme.Colors.cardDetailAssignSymbolColor.ToColor());
            }
            else
            {
                // Same rule as the amount field: 1.00 up to MaxAmount, with the hint text left
                // neutral.
                amountLabelTextView.SetTextColor(amount >= 100 && amount <= (MaxAmount * 100)
                    ? ThemingHelper.CurrentTheme.Colors.cardDetailAssignSymbolColor.ToColor()
                    : ThemingHelper.CurrentTheme.Colors.Complementary.ToColor());
            }
        }

        /// <summary>
        /// Colours the line under the amount, by the same rule.
        /// </summary>
        private void SetSeparatorColor(uint amount)
        {
            var separator = FindViewById(Resource.Id.minMaxAmountSpaceView);
            if (FindViewById<EditText>(Resource.Id.assignBalanceEditText).Text == HINT)
            {
                separator.SetBackgroundColor(ThemingHelper.CurrentTheme.Colors.Base.ToColor());
            }
            else
            {
                // Same validity rule as the amount field.
                separator.SetBackgroundColor(amount >= 100 && amount <= (MaxAmount * 100)
                    ? ThemingHelper.CurrentTheme.Colors.Base.ToColor()
                    : ThemingHelper.CurrentTheme.Colors.Complementary.ToColor());
            }
        }

        /// <summary>
        /// Colours the min/max message, so an out-of-range amount also highlights the allowed
        /// limits.
        /// </summary>
        private void SetMinMaxTextViewTextColor(uint amount)
        {
            var messageTextView = FindViewById<TextView>(Resource.Id.minMaxAmountTextView);
            if (FindViewById<EditText>(Resource.Id.assignBalanceEditText).Text == HINT)
            {
                messageTextView.SetTextColor(ThemingHelper.CurrentTheme.Colors.Base.ToColor());
            }
            else
            {
                // Same validity rule as the amount field.
                messageTextView.SetTextColor(amount >= 100 && amount <= (MaxAmount * 100)
                    ? ThemingHelper.CurrentTheme.Colors.Base.ToColor()
                    : ThemingHelper.CurrentTheme.Colors.Complementary.ToColor());
            }
        }

        /// <summary>
        /// Reads the field as whole cents and converts to units. Example: "1,234.56" gives 123456
        /// and then 1234.56. Text that does not parse gives 0.
        /// </summary>
        private double GetAmount()
        {
            // The default of 0 is returned when the text does not parse.
            double result = 0;
            // Stripping both separators leaves the cents digits; uint rejects any sign or letters.
            if (uint.TryParse(FindViewById<EditText>(Resource.Id.assignBalanceEditText).Text.Replace(DECIMALS_SEPARATOR, string.Empty).Replace(BLOCK_SEPARATOR, string.Empty), out uint cents))
            {
                const int DECIMALS = 2;
                // Dividing by 100.0 converts cents to units, and rounding to two places keeps the
                // result at exactly two decimals.
                result = Math.Round(cents / 100.0, DECIMALS);
            }
            return result;
        }

        /// <summary>
        /// Formats an amount in cents as grouped units plus two decimals. Example: 123456 gives
        /// "1,234.56"; 5 is padded to "005" and gives "0.05".
        /// </summary>
        private static string GetAmountString(double amountInCents)
        {
            // A uint argument converts to double here; the values reaching this method have at
            // most 8 digits, so they print as plain digits.
            var result = amountInCents.ToString();
            // Pads with leading zeros to at least three characters, so there is always one units
            // digit before the two cents digits.
            for (; result.Length < BLOCK_LENGTH; result = $"{0}{result}") { }

            // The last two characters are the cents. The padding above guarantees there are at
            // least three characters.
            var cents = result.Substring(result.Length - DECIMALS_LENGTH) ?? string.Empty;
            // Everything before the cents is the units part, which always has at least one digit.
            var mainAmount = result.Substring(0, result.Length - DECIMALS_LENGTH);
            var separatedMainAmount = new List<string>();

            // Takes groups of three digits from the right. For "1234" this collects "234", leaving
            // "1".
            for (; mainAmount.Length >= BLOCK_LENGTH; mainAmount = mainAmount.Substring(0, mainAmount.Length - BLOCK_LENGTH))
            {
                // Example: 12345678 gives units "123456" and cents "78". The loop takes "456" and
                // then "123", and leaves nothing over.
                separatedMainAmount.Add(mainAmount.Substring(mainAmount.Length - BLOCK_LENGTH));
            }

            // Any leftover one or two leading digits form the first group.
            if (!string.IsNullOrEmpty(mainAmount))
            {
                // Example: units "1234" leaves "1" after the loop took "234", so the groups are
                // "234" and "1".
                separatedMainAmount.Add(mainAmount);
            }

            // Groups were collected from the right, so they are reversed before being joined with
            // commas.
            separatedMainAmount.Reverse();

            // The list is never empty, because the units part has at least one digit. Example: the
            // reversed groups "123" and "456" join as "123,456", giving "123,456.78".
            result = separatedMainAmount.First();
            for (var i = 1; i < separatedMainAmount.Count; i++)
            {
                result += BLOCK_SEPARATOR + separatedMainAmount[i];
            }

            // The cents follow the decimal separator, so 0 gives "0.00" and 5 gives "0.05".
            return $"{result}{DECIMALS_SEPARATOR}{cents}";
        }

        // Blocking Reason
        public void ShowBlockingReasonList(IList<BlockingReasonDTO> blockingReasonList)
        {
            // A new list resets the selection, so a reason from an earlier list cannot stay
            // selected.
            this.blockingReasonList = blockingReasonList;
            this.ReasonSelected = null;

            // The selector, its border and its arrow are re-themed each time a list arrives.
            FindViewById(Resource.Id.spinnerContent).SetBackgroundColor(ThemingHelper.CurrentTheme.Colors.spinnerBackground.ToColor());
            FindViewById(Resource.Id.spinnerBorder).Background = AndroidExtensions.GetDrawableWithTint(Resource.Drawable.spinner_border, ThemingHelper.CurrentTheme.Colors.spinnerBorderColor.ToColor());
            // DpToPx converts the dp paddings to pixels for the current screen density.
            FindViewById<TextView>(Resource.Id.selectedReasonTextView).SetPaddingRelative(13.DpToPx(), 11.DpToPx(), 13.DpToPx(), 11.DpToPx());
            FindViewById<ImageView>(Resource.Id.spinnerIcon).Background = AndroidExtensions.GetDrawableWithTint(Resource.Drawable.arrow, ThemingHelper.CurrentTheme.Colors.spinnerArrowColor.ToColor());
            FindViewById<ImageView>(Resource.Id.spinnerIcon).SetMargins(0, 0, 13, 0);

            // The selector returns to its closed placeholder state with blocking disabled.
            FindViewById<Button>(Resource.Id.blockCardButton).Enabled = false;
            FindViewById<TextView>(Resource.Id.spinnerPlaceHolderTextView).Text = string.Empty;
            FindViewById<TextView>(Resource.Id.selectedReasonTextView).Text = BlockingReasonPlaceHolder;
            FindViewById<TextView>(Resource.Id.selectedReasonTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.Base.ToColor());

            // Removes any dropdown left open, which also makes the next tap open it again.
            FindViewById<LinearLayout>(Resource.Id.spinnerListContent).RemoveAllViews();

            // The arrow is reset to point down and outer scrolling is restored, matching a closed
            // dropdown.
            FindViewById<ImageView>(Resource.Id.spinnerIcon).Rotation = 0;
            FindViewById<LockableScrollView>(Resource.Id.scrollView).IsScrollable = true;
        }

        /// <summary>
        /// The dropdown counts as open when spinnerListContent has children. A tap opens it when
        /// closed and closes it when open.
        /// </summary>
        private void OnLockReasonsSpinnerClicked()
        {
            if (FindViewById<LinearLayout>(Resource.Id.spinnerListContent).ChildCount == 0)
            {
                // On opening, the header shows the current choice or a generic prompt, while the
                // placeholder moves to the label above.
                FindViewById<TextView>(Resource.Id.selectedReasonTextView).Text = ReasonSelected?.Description ?? AppResources.OrderCardListDescription;
                FindViewById<TextView>(Resource.Id.selectedReasonTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.BaseDarker.ToColor());

                FindViewById<TextView>(Resource.Id.spinnerPlaceHolderTextView).Text = BlockingReasonPlaceHolder;

                // The arrow is rotated to point up while the list is open.
                FindViewById<ImageView>(Resource.Id.spinnerIcon).Rotation = 180;

                // The list has a fixed 200 dp height with its own ScrollView; the outer scroll is
                // locked while it is open so drags scroll the list.
                var spinnerList = new ScrollView(this)
                {
                    LayoutParameters = new LayoutParams(
                        LayoutParams.MatchParent,
                        200.DpToPx())
                };

                // A vertical container inside the ScrollView holds one row per reason.
                var container = new LinearLayout(this)
                {
                    LayoutParameters = new LayoutParams(
                        LayoutParams.MatchParent,
                        LayoutParams.WrapContent),
                    Orientation = Orientation.Vertical
                };

                container.SetBackgroundColor(ThemingHelper.CurrentTheme.Colors.spinnerMenuBackgroundColor.ToColor());

                // Rows are built in list order; an empty list opens an empty 200 dp area.
                foreach (var reason in blockingReasonList)
                {
                    var item = new TextView(this)
                    {
                        LayoutParameters = new LayoutParams(
                            LayoutParams.MatchParent,
                            LayoutParams.WrapContent),
                        Text = reason.Description
                    };

                    AndroidExtensions.Theming(item, ThemingHelper.CurrentTheme.Colors.BaseDarker.ToColor(), ThemingHelper.CurrentTheme.Fonts.MainLightFont.ToFont(), 16);
                    item.SetPaddingRelative(13.DpToPx(), 5.DpToPx(), 5.DpToPx(), 5.DpToPx());
                    // Picking a reason stores it, enables the block button and closes the
                    // dropdown, restoring outer scrolling.
                    item.Click += (s1, e1) =>
                    {
                        // The chosen description replaces the header text, and the row closes the
                        // list itself without going through this method.
                        FindViewById<TextView>(Resource.Id.selectedReasonTextView).Text = reason.Description;
                        FindViewById<TextView>(Resource.Id.selectedReasonTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.BaseDarker.ToColor());
                        ReasonSelected = reason;
                        FindViewById<Button>(Resource.Id.blockCardButton).Enabled = true;
                        FindViewById<LinearLayout>(Resource.Id.spinnerListContent).RemoveAllViews();
                        FindViewById(Resource.Id.spinnerBorder).Background = AndroidExtensions.GetDrawableWithTint(Resource.Drawable.spinner_border, ThemingHelper.CurrentTheme.Colors.spinnerBorderColor.ToColor());
                        FindViewById<ImageView>(Resource.Id.spinnerIcon).Rotation = 0;
                        FindViewById<LockableScrollView>(Resource.Id.scrollView).IsScrollable = true;
                    };
                    container.AddView(item);
                }

                spinnerList.AddView(container);
                FindViewById<LinearLayout>(Resource.Id.spinnerListContent).AddView(spinnerList);
                // Scrolls to the bottom so the newly added list is visible before the outer scroll
                // is locked.
                FindViewById<LockableScrollView>(Resource.Id.scrollView).SmoothScrollTo(0, FindViewById<LockableScrollView>(Resource.Id.scrollView).Bottom);
                FindViewById<LockableScrollView>(Resource.Id.scrollView).IsScrollable = false;
            }
            else
            {
                // When closed without a choice the placeholder comes back and blocking stays
                // disabled.
                if (ReasonSelected == null)
                {
                    // No choice yet, so the selector falls back to its placeholder with blocking
                    // disabled.
                    FindViewById<Button>(Resource.Id.blockCardButton).Enabled = false;
                    FindViewById<TextView>(Resource.Id.spinnerPlaceHolderTextView).Text = string.Empty;
                    FindViewById<TextView>(Resource.Id.selectedReasonTextView).Text = BlockingReasonPlaceHolder;
                    FindViewById<TextView>(Resource.Id.selectedReasonTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.Base.ToColor());
                }
                else
                {
                    // A choice exists, so its description stays in the header and blocking stays
                    // enabled.
                    FindViewById<Button>(Resource.Id.blockCardButton).Enabled = true;
                    FindViewById<TextView>(Resource.Id.selectedReasonTextView).Text = ReasonSelected.Description;
                    FindViewById<TextView>(Resource.Id.selectedReasonTextView).SetTextColor(ThemingHelper.CurrentTheme.Colors.BaseDarker.ToColor());
                }

                // Either way the dropdown closes: the rows are removed, the arrow resets and outer
                // scrolling returns.
                FindViewById<LinearLayout>(Resource.Id.spinnerListContent).RemoveAllViews();
                FindViewById(Resource.Id.spinnerBorder).Background = AndroidExtensions.GetDrawableWithTint(Resource.Drawable.spinner_border, ThemingHelper.CurrentTheme.Colors.spinnerBorderColor.ToColor());
                FindViewById<ImageView>(Resource.Id.spinnerIcon).Rotation = 0;
                FindViewById<LockableScrollView>(Resource.Id.scrollView).IsScrollable = true;
            }
        }

        /// <summary>
        /// Whatever the result, the view returns to the detail state.
        /// </summary>
        public void SuccessLockCard(bool success) => UpdateViewByState(STATE_DETAIL);

        public void ShowWarningMessage(string message, string firstAmount, string secondAmount)
        {
            // An empty message hides the warning area; otherwise the message is shown with both
            // amounts styled inside it.
            FindViewById<LinearLayout>(Resource.Id.bottomContainer).Visibility = string.IsNullOrEmpty(message) ? ViewStates.Gone : ViewStates.Visible;
            if (!string.IsNullOrEmpty(message))
            {
                // These two TextViews are never added to the layout here; they only carry the
                // text, colour and font for each amount into SetAttributedText.
                var amount = new TextView(this)
                {
                    Text = firstAmount
                };

                var availableAmount = new TextView(this)
                {
                    Text = secondAmount
                };

                AndroidExtensions.Theming(
                    amount,
                    ThemingHelper.CurrentTheme.Colors.BaseDarker.ToColor(),
                    ThemingHelper.CurrentTheme.Fonts.MainRegularFont.ToFont(),
                    14);

                AndroidExtensions.Theming(
                    availableAmount,
                    ThemingHelper.CurrentTheme.Colors.HexPrimary.ToColor(),
                    ThemingHelper.CurrentTheme.Fonts.MainBoldFont.ToFont(),
                    14);

                // The message is set before SetAttributedText, which then receives this view and
                // the two amount views.
                FindViewById<TextView>(Resource.Id.invalidAmountTextView).Text = message;

                AndroidExtensions.SetAttributedText(FindViewById<TextView>(Resource.Id.invalidAmountTextView), amount, availableAmount);
            }
        }
    }
}
