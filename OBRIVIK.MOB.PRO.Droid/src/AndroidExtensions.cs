/*
 * Extension methods that style Android views from the theme held by ThemingHelper.CurrentTheme and
 * turn theme names into resource ids and colours. The string helpers read the generated Resource
 * classes by reflection. The view helpers build on them: the Theming overloads size, colour and
 * font buttons, entries and labels. AddEyeButton and AddClearButton put a drawable at the end of a
 * field and attach a touch listener that reacts only to taps on that drawable. Focus and text
 * events then keep icons and backgrounds in step. Drawables, colours, fonts and display density
 * are all read through TicketPro.CurrentActivity, so a current activity must exist when these run.
 * Reflection into private platform fields sits inside catch-all blocks, so a failure there leaves
 * the view unchanged.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V4.Content.Res;
using Android.Support.V4.Widget;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using OBRIVIK.MOB.PRO.Droid.Helpers;
using OBRIVIK.MOB.PRO.Shared;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.Services;
using Java.Lang;
using Java.Lang.Reflect;
using System;
using System.Globalization;
using Math = System.Math;

namespace OBRIVIK.MOB.PRO.Droid
{
    public static class AndroidExtensions
    {
        /// <summary>
        /// Default button and entry height in dp; it is converted to pixels with DpToPx before
        /// SetHeight.
        /// </summary>
        private const int BUTTON_HEIGHT_DEFAULT = 50;

        /// <summary>
        /// Default text size, applied in density-independent units (ComplexUnitType.Dip), not
        /// pixels.
        /// </summary>
        private const int BUTTON_TEXT_SIZE_DEFAULT = 16;

        #region StringExtensions
        public static string ToAnimation(this string animationName)
        {
            return $"{animationName}.json";
        }

        public static int ToFont(this string fontName)
        {
            if (string.IsNullOrWhiteSpace(fontName))
                return 0;

            // The name is lower-cased with the invariant culture and hyphens become underscores to
            // match a generated field name, so "Roboto-Light" looks up roboto_light. An unknown
            // name gives 0 rather than throwing.
            return typeof(Resource.Font).GetField(fontName.ToLower(CultureInfo.InvariantCulture).Replace("-", "_"))
                ?.GetValue(null) as int? ?? 0;
        }

        public static int ToImage(this string imageName)
        {
            // Unlike ToFont, the name is used as given, with no case or hyphen changes. A name
            // with no matching Resource.Drawable field yields 0.
            return typeof(Resource.Drawable).GetField(imageName)?.GetValue(null) as int? ?? 0;
        }

        public static Color ToColor(this string hexColor)
        {
            // Resolution order: empty input gives white, a leading "#" is parsed directly, and any
            // other text is treated as a key into ThemingHelper.OriginalColorsMap. That map's
            // value is invoked to produce a colour string, which is then parsed. An unknown key
            // also falls back to white.
            if (string.IsNullOrWhiteSpace(hexColor))
                return Color.White;
            if (hexColor.StartsWith("#", StringComparison.Ordinal))
                return Color.ParseColor(hexColor);
            if (ThemingHelper.OriginalColorsMap.ContainsKey(hexColor))
                return Color.ParseColor(ThemingHelper.OriginalColorsMap[hexColor]());

            return Color.White;
        }
        #endregion

        #region EditText
        public static void AddEyeButton(this TextView editText)
        {
            if (editText is null)
                return;

            // Switching to a password input type can replace the typeface, so the current one is
            // captured here and put back right after.
            var typeface = editText.Typeface;

            editText.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
            editText.Typeface = typeface;

            // The icon reflects the current transformation. With no transformation the text is
            // readable and the eye icon is shown; otherwise the crossed-eye icon is used.
            // OnEyeTouched repeats this same rule after each toggle.
            var eyeDrawable = ContextCompat.GetDrawable(TicketPro.CurrentActivity, editText.TransformationMethod is null
                ? ThemingHelper.CurrentTheme.Images.EyeIcon.ToImage()
                : ThemingHelper.CurrentTheme.Images.CrossedEyeIcon.ToImage());

            var tintColor = editText.TransformationMethod is null
                ? ThemingHelper.CurrentTheme.Colors.eyeOnColor.ToColor()
                : ThemingHelper.CurrentTheme.Colors.eyeOffColor.ToColor();

            eyeDrawable.SetColorFilter(new PorterDuffColorFilter(tintColor, PorterDuff.Mode.SrcIn));

            // The drawable goes in the end slot. OnEyeTouched reads slot 2 of GetCompoundDrawables
            // to measure the tap area.
            editText.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, null, eyeDrawable, null);
            // SetOnTouchListener holds one listener, so this replaces any earlier one.
            // AddClearButton's listener on the same view would be lost, and the other way round.
            editText.SetOnTouchListener(new OnTouchListener((v, e) => OnEyeTouched(v, e)));
        }

        private static void OnEyeTouched(View v, MotionEvent e)
        {
            // The tap counts only when it is released inside the end drawable's width, measured
            // back from the view's right edge; GetX and Width are both in the view's own
            // coordinates.
            if (v is EditText editText && e.Action == MotionEventActions.Up &&
                (e.GetX() >= editText.Width - editText.GetCompoundDrawables()[2].Bounds.Width()))
            {
                // A null transformation shows plain text, so this flips between masked and
                // visible. The icon and tint below are then recomputed from the new state.
                editText.TransformationMethod = editText.TransformationMethod is null
                    ? PasswordTransformationMethod.Instance
                    : null;

                var eyeDrawable = ContextCompat.GetDrawable(TicketPro.CurrentActivity, editText.TransformationMethod is null
                    ? ThemingHelper.CurrentTheme.Images.EyeIcon.ToImage()
                    : ThemingHelper.CurrentTheme.Images.CrossedEyeIcon.ToImage());

                var tintColor = editText.TransformationMethod is null
                    ? ThemingHelper.CurrentTheme.Colors.eyeOnColor.ToColor()
                    : ThemingHelper.CurrentTheme.Colors.eyeOffColor.ToColor();

                eyeDrawable.SetColorFilter(new PorterDuffColorFilter(tintColor, PorterDuff.Mode.SrcIn));
                editText.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, null, eyeDrawable, null);
            }
        }

        public static void AddClearButton(this TextView editText)
        {
            // A single drawable instance is created here and shared by both event handlers below,
            // which only retint it and show or hide it.
            var clearDrawable = ContextCompat.GetDrawable(TicketPro.CurrentActivity,
                     ThemingHelper.CurrentTheme.Images.CloseIcon.ToImage());

            // Empty text tints the icon with the theme's Base colour; any text switches it to
            // cardListCloseSearchIconColor.
            var initialTintColor = string.IsNullOrEmpty(editText.Text)
                ? ThemingHelper.CurrentTheme.Colors.Base.ToColor()
                : ThemingHelper.CurrentTheme.Colors.cardListCloseSearchIconColor.ToColor();

            clearDrawable.SetColorFilter(new PorterDuffColorFilter(initialTintColor, PorterDuff.Mode.SrcIn));

            // The clear icon is present only while the field has focus. Removing it also makes
            // OnClearTouched return early, because slot 2 is then null.
            editText.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, null,
                editText.HasFocus ? clearDrawable : null, null);

            // The handler uses e.HasFocus because the event carries the new focus state.
            editText.FocusChange += (s, e) =>
            {
                var tintColor = string.IsNullOrEmpty(editText.Text)
                    ? ThemingHelper.CurrentTheme.Colors.Base.ToColor()
                    : ThemingHelper.CurrentTheme.Colors.cardListCloseSearchIconColor.ToColor();

                clearDrawable.SetColorFilter(new PorterDuffColorFilter(tintColor, PorterDuff.Mode.SrcIn));
                editText.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, null,
                    e.HasFocus ? clearDrawable : null, null);
            };

            editText.TextChanged += (s, e) =>
            {
                var tintColor = string.IsNullOrEmpty(editText.Text) ? ThemingHelper.CurrentTheme.Colors.Base.ToColor() : ThemingHelper.CurrentTheme.Colors.cardListCloseSearchIconColor.ToColor();
                clearDrawable.SetColorFilter(new PorterDuffColorFilter(tintColor, PorterDuff.Mode.SrcIn));
                editText.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, null, editText.HasFocus ? clearDrawable : null, null);
            };

            // This replaces any touch listener set earlier, including the one from AddEyeButton.
            editText.SetOnTouchListener(new OnTouchListener(OnClearTouched));
        }

        private static void OnClearTouched(View v, MotionEvent e)
        {
            // No end drawable means the field is unfocused or was never given one, so there is no
            // tap area to test.
            if (!(v is EditText editText) || editText.GetCompoundDrawables()[2] is null)
                return;

            // The text is cleared only when the finger lifts inside the drawable's width at the
            // right edge and there is text to clear. Setting it to empty then fires TextChanged,
            // which retints the icon.
            if (e.Action == MotionEventActions.Up &&
                e.GetX() >= editText.Width - editText.GetCompoundDrawables()[2].Bounds.Width() && !string.IsNullOrEmpty(editText.Text))
            {
                editText.Text = string.Empty;
            }
        }

        public static void SetTint(this Drawable drawable, int resId)
        {
            // resId is a colour resource, resolved against the current activity before it is
            // applied with SrcIn.
            var tintColor = ContextCompat.GetColor(TicketPro.CurrentActivity, resId);

            drawable?.SetColorFilter(new Android.Graphics.Color(tintColor), PorterDuff.Mode.SrcIn);
        }

        public static void SetTint(this Drawable drawable, Android.Graphics.Color tabIconColor)
        {
            drawable?.SetColorFilter(tabIconColor, PorterDuff.Mode.SrcIn);
        }

        public static Drawable GetDrawableWithTint(this int resIdDrawable, int resIdColor)
        {
            // Both ids are resources. If the drawable lookup returns null, null is returned
            // untinted.
            Drawable myDrawable = ContextCompat.GetDrawable(TicketPro.CurrentActivity, resIdDrawable);
            int tintColor = ContextCompat.GetColor(TicketPro.CurrentActivity, resIdColor);
            myDrawable?.SetColorFilter(new Android.Graphics.Color(tintColor), PorterDuff.Mode.SrcIn);
            return myDrawable;
        }

        public static Drawable GetDrawableWithTint(this int resIdDrawable, Android.Graphics.Color color)
        {
            Drawable myDrawable = ContextCompat.GetDrawable(TicketPro.CurrentActivity, resIdDrawable);
            myDrawable?.SetColorFilter(color, PorterDuff.Mode.SrcIn);
            return myDrawable;
        }

        public static int DpToPx(this int dp)
        {
            // The density factor turns dp into pixels, and the cast truncates toward zero. For
            // example, 50 dp at density 2.625 is 131.25, giving 131 px.
            return (int)(dp * TicketPro.CurrentActivity.Resources.DisplayMetrics.Density);
        }

        /// <summary>
        /// A Color equal to default counts as "not passed" for color and textColor, so the theme
        /// colour or white is used instead.
        /// </summary>
        public static void Theming(this TextView button, Color color = default, bool border = false, int height = BUTTON_HEIGHT_DEFAULT, int textSize = BUTTON_TEXT_SIZE_DEFAULT, Color textColor = default)
        {
            if (button is null)
                return;

            button.SetHeight(height.DpToPx());
            button.SetTextSize(ComplexUnitType.Dip, textSize);
            button.Typeface = ResourcesCompat.GetFont(TicketPro.CurrentActivity, ThemingHelper.CurrentTheme.Fonts.MainLightFont.ToFont());

            // Bordered buttons show their colour in the text over button_border. Plain buttons get
            // white or textColor text over button_default.
            if (border)
            {
                button.SetTextColor(color == default ? ThemingHelper.CurrentTheme.Colors.HexSecondary.ToColor() : color);
                button.SetBackgroundResource(Resource.Drawable.button_border);
            }
            else
            {
                button.SetTextColor(textColor == default ? Color.White : textColor);
                button.SetBackgroundResource(Resource.Drawable.button_default);
            }
            // ColorStateList takes the first state set that matches. The negated attribute means
            // "not enabled", so disabled buttons get disabledButtonColor.
            int[][] states = new int[][] {
                new int[] { Android.Resource.Attribute.StateEnabled }, 
                new int[] { -Android.Resource.Attribute.StateEnabled }, 
            };

            int[] colors = new int[] {
                    color == default ? ThemingHelper.CurrentTheme.Colors.enabledButtonColor.ToColor() : color,
                    ThemingHelper.CurrentTheme.Colors.disabledButtonColor.ToColor()
            };

            // The tint list is applied over whichever background resource was chosen above.
            button.BackgroundTintList = new ColorStateList(states, colors);
        }

        public static void Theming(this EditText editText, TextView label = null, int height = BUTTON_HEIGHT_DEFAULT, int textSize = BUTTON_TEXT_SIZE_DEFAULT, bool isPassword = false)
        {
            editText.SetHeight(height.DpToPx());

            // The background is only styled when the parent is a LinearLayout; any other parent is
            // left as is.
            if (editText.Parent is LinearLayout linearLayout)
            {
                linearLayout.SetBackgroundResource(Resource.Drawable.input_text_background);
                linearLayout.BackgroundTintList = ColorStateList.ValueOf(Color.White);
            }

            // Each call subscribes the label and focus handlers again, so styling the same field
            // twice runs them twice per event.
            if (label is not null)
            {
                // The label shows the hint only while the field holds text, so it appears once the
                // hint itself is hidden by typing.
                editText.TextChanged += (s, e) =>
                    label.Text = string.IsNullOrEmpty(editText.Text) ? string.Empty : editText.Hint;
                label.Theming(ThemingHelper.CurrentTheme.Colors.BaseDark.ToColor(), ThemingHelper.CurrentTheme.Fonts.MainLightFont.ToFont(), 12);
                label.SetMargins(bottomInDp: 3);
            }

            if (isPassword)
            {
                // This runs before the background is set below, so the eye icon lives in the
                // compound drawable slot and is not affected by the background change.
                editText.AddEyeButton();
            }

            editText.SetTextSize(ComplexUnitType.Dip, textSize);
            editText.Typeface = ResourcesCompat.GetFont(TicketPro.CurrentActivity, ThemingHelper.CurrentTheme.Fonts.MainLightFont.ToFont());
            editText.SetTextColor(ThemingHelper.CurrentTheme.Colors.entryTextColor.ToColor());
            editText.SetHintTextColor(ThemingHelper.CurrentTheme.Colors.entryHintColor.ToColor());
            editText.SetHighlightColor(ThemingHelper.CurrentTheme.Colors.entryFocusedBorderColor.ToColor());

            // Resting look: a 1 px border with 5 px corners. EditText_FocusChange and
            // SetEntryErrorTheme rebuild this same shape.
            var gradientDrawable = new GradientDrawable();
            gradientDrawable.SetColor((int)ThemingHelper.CurrentTheme.Colors.entryBackgroundColor.ToColor());
            gradientDrawable.SetShape(ShapeType.Rectangle);
            gradientDrawable.SetCornerRadius(5);
            gradientDrawable.SetStroke(1, ThemingHelper.CurrentTheme.Colors.entryBorderColor.ToColor());

            editText.Background = gradientDrawable;
            editText.SetPadding(10.DpToPx(), 10.DpToPx(), 10.DpToPx(), 10.DpToPx());
            editText.FocusChange += EditText_FocusChange;
        }

        public static void SetCursorColor(this TextView editText, Color color)
        {
            if (editText is null)
                return;

            try
            {
                // mEditor is read before the version check, but it is only used on pre-Q paths,
                // which write into the editor's private fields.
                Field fEditor = Class.FromType(typeof(TextView)).GetDeclaredField("mEditor");
                fEditor.Accessible = true;
                var editor = fEditor.Get(editText);
                // From Android Q the cursor and selection handle drawables are exposed publicly,
                // so they are tinted directly.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.Q)
                {
                    editText.TextCursorDrawable.SetColorFilter(new PorterDuffColorFilter(color, PorterDuff.Mode.SrcIn));
                    editText.TextSelectHandle.SetColorFilter(new PorterDuffColorFilter(color, PorterDuff.Mode.SrcIn));
                }
                else
                {
                    // Older versions hold only resource ids. Each id is loaded into a new tinted
                    // drawable, which is then written back into the editor.
                    Field fCursorDrawable = Class.FromType(typeof(TextView)).GetDeclaredField("mCursorDrawableRes");
                    fCursorDrawable.Accessible = true;
                    var cursorDrawableResource = fCursorDrawable.GetInt(editText);
                    var cursorDrawable = cursorDrawableResource.GetDrawableWithTint(color);
                    // The pre-P field takes an array, so the same tinted drawable fills both
                    // slots.
                    var cursorDrawables = new Drawable[] { cursorDrawable, cursorDrawable };

                    Field fSelectHandle = Class.FromType(typeof(TextView)).GetDeclaredField("mTextSelectHandleRes");
                    fSelectHandle.Accessible = true;
                    int selectHandleResource = fSelectHandle.GetInt(editText);
                    var selectHandle = editText.Context.GetDrawable(selectHandleResource);
                    selectHandle.SetColorFilter(new PorterDuffColorFilter(color, PorterDuff.Mode.SrcIn));

                    // On P the editor keeps one cursor drawable in mDrawableForCursor; earlier
                    // versions use the array field mCursorDrawable.
                    if (Build.VERSION.SdkInt >= BuildVersionCodes.P)
                    {
                        Field fSelectHandleCenter = editor.Class.GetDeclaredField("mSelectHandleCenter");
                        fSelectHandleCenter.Accessible = true;
                        fSelectHandleCenter.Set(editor, selectHandle);

                        Field fDrawableForCursor = editor.Class.GetDeclaredField("mDrawableForCursor");
                        fDrawableForCursor.Accessible = true;
                        fDrawableForCursor.Set(editor, cursorDrawable);
                    }
                    else
                    {
                        Field fCursor = editor.Class.GetDeclaredField("mCursorDrawable");
                        fCursor.Accessible = true;
                        fCursor.Set(editor, cursorDrawables);

                        Field fSelectHandleCenter = editor.Class.GetDeclaredField("mSelectHandleCenter");
                        fSelectHandleCenter.Accessible = true;
                        fSelectHandleCenter.Set(editor, selectHandle);
                    }
                }
            }
            catch
            { }
        }

        public static void SetEntryErrorTheme(this TextView entry, bool error)
        {
            if (entry is null)
                return;

            var gradientDrawable = new GradientDrawable();

            //THEME ERROR
            if (error)
            {
                gradientDrawable.SetColor((int)ThemingHelper.CurrentTheme.Colors.entryErrorBackgroundColor.ToColor());
                gradientDrawable.SetShape(ShapeType.Rectangle);
                gradientDrawable.SetCornerRadius(5);
                gradientDrawable.SetStroke(3, ThemingHelper.CurrentTheme.Colors.entryErrorBorderColor.ToColor());
            }
            else
            {
                gradientDrawable.SetColor((int)ThemingHelper.CurrentTheme.Colors.entryBackgroundColor.ToColor());
                gradientDrawable.SetShape(ShapeType.Rectangle);
                gradientDrawable.SetCornerRadius(5);
                gradientDrawable.SetStroke(1, ThemingHelper.CurrentTheme.Colors.entryBorderColor.ToColor());
            }

            entry.Background = gradientDrawable;
        }

        /// <summary>
        /// The sender is cast to EditText, so this handler must only be attached to EditText views.
        /// Each focus change builds a new background, replacing any error background from
        /// SetEntryErrorTheme.
        /// </summary>
        private static void EditText_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            var editText = (EditText)sender;

            if (e.HasFocus)
            {
                var gradientDrawable = new GradientDrawable();
                gradientDrawable.SetColor((int)ThemingHelper.CurrentTheme.Colors.entryFocusedBackgroundColor.ToColor());
                gradientDrawable.SetShape(ShapeType.Rectangle);
                gradientDrawable.SetCornerRadius(5);
                gradientDrawable.SetStroke(3, ThemingHelper.CurrentTheme.Colors.entryFocusedBorderColor.ToColor());
                editText.Background = gradientDrawable;
            }
            else
            {
                var gradientDrawable = new GradientDrawable();
                gradientDrawable.SetColor((int)ThemingHelper.CurrentTheme.Colors.entryBackgroundColor.ToColor());
                gradientDrawable.SetShape(ShapeType.Rectangle);
                gradientDrawable.SetCornerRadius(5);
                gradientDrawable.SetStroke(1, ThemingHelper.CurrentTheme.Colors.entryBorderColor.ToColor());
                editText.Background = gradientDrawable;
            }
        }

        /// <summary>
        /// sizeInSp is applied in scaled pixels, so it follows the user's font-size setting.
        /// </summary>
        public static void Theming(this TextView textView, Color textColor, int fontId, int sizeInSp)
        {
            if (textView is null)
                return;

            textView.SetTextColor(textColor);
            textView.Typeface = ResourcesCompat.GetFont(TicketPro.CurrentActivity, fontId);
            // Tag is overwritten with the typeface, replacing any tag the view already had.
            textView.Tag = textView.Typeface;
            textView.SetTextSize(ComplexUnitType.Sp, sizeInSp);
        }

        public static void SetMargins(this View view, int leftInDp = 0, int topInDp = 0, int rightInDp = 0, int bottomInDp = 0)
        {
            // Views whose layout parameters lack margins are left untouched. All four margins are
            // set, so any side not passed resets to 0.
            if (view?.LayoutParameters is ViewGroup.MarginLayoutParams p)
            {
                p.SetMargins(leftInDp.DpToPx(), topInDp.DpToPx(), rightInDp.DpToPx(), bottomInDp.DpToPx());
                view.RequestLayout();
            }
        }

        /// <summary>
        /// The listener hides the spinner before running the action, so the indicator never stays
        /// visible while the action works.
        /// </summary>
        public static void SetAction(this SwipeRefreshLayout swipeRefreshLayout, Action action)
        {
            swipeRefreshLayout.SetOnRefreshListener(new OnRefreshListener
            {
                OnRefreshAction = () =>
                {
                    swipeRefreshLayout.Refreshing = false;
                    action();
                }
            });

            try
            {
                // The private circle view is made fully transparent so the pull indicator is not
                // seen. A reflection failure is ignored and the default indicator stays.
                var progressField = swipeRefreshLayout.Class.GetDeclaredField("mCircleView");
                progressField.Accessible = true;
                var progress = (ImageView)progressField.Get(swipeRefreshLayout);
                progress.Alpha = 0;
            }
            catch
            { }
        }

        /// <summary>
        /// Each other view's text is found in the full text in order, and its colour, typeface and
        /// pixel size are copied onto that range.
        /// </summary>
        public static void SetAttributedText(this TextView fullTextView, params TextView[] otherTextView)
        {
            if (fullTextView is null)
                return;

            var allTextView = otherTextView ?? new TextView[0];
            var spannableString = new SpannableString(fullTextView.Text);

            try
            {
                var previousIndex = 0;
                var text = fullTextView.Text;

                foreach (var textView in allTextView)
                {
                    // The search runs on the text left after the previous match, so the other
                    // views must appear in the given order. Example: for "Pay 10 now" with "Pay"
                    // then "now", "Pay" spans 0–3, leaving " 10 now", where "now" is at 4–7. With
                    // the offset of 3 this becomes 7–10.
                    var primaryTextStart = text.IndexOf(textView.Text, StringComparison.Ordinal);
                    var primaryTextEnd = primaryTextStart + textView.Text.Length;
                    var color = new Android.Graphics.Color(textView.CurrentTextColor);
                    // Paint.TextSize is in pixels, and AbsoluteSizeSpan with an int size is also
                    // in pixels, so the size carries over unchanged.
                    var fontSize = (int)Math.Round(textView.Paint.TextSize, 0);

                    spannableString.SetSpan(new ForegroundColorSpan(color), previousIndex + primaryTextStart, previousIndex + primaryTextEnd, SpanTypes.ExclusiveExclusive);
                    spannableString.SetSpan(new CustomTypefaceSpan(string.Empty, textView.Typeface), previousIndex + primaryTextStart, previousIndex + primaryTextEnd, SpanTypes.ExclusiveExclusive);
                    spannableString.SetSpan(new AbsoluteSizeSpan(fontSize), previousIndex + primaryTextStart, previousIndex + primaryTextEnd, SpanTypes.ExclusiveExclusive);

                    // previousIndex tracks how much of the full text has been consumed, turning
                    // each match position in the shortened text back into a full-text position.
                    previousIndex += primaryTextEnd;
                    text = text.Substring(primaryTextEnd, text.Length - primaryTextEnd);
                }

                fullTextView.SetText(spannableString, TextView.BufferType.Spannable);
            }
            catch (System.Exception error)
            {
                // If a text is not found, IndexOf gives -1 and SetSpan rejects the range. The
                // spans applied up to that point are still shown, and the exception is reported to
                // the analytics service.
                fullTextView.SetText(spannableString, TextView.BufferType.Spannable);
                App.Instance.ServiceLocator.Get<IAnalyticsService>().TrackException(error);
            }
        }
        #endregion
    }
}
