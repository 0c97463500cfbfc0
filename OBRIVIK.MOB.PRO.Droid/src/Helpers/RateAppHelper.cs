/*
 * Implements IRateAppView without a screen of its own. Setting Subtitle, Description, CanSend or
 * the button and placeholder texts passes the value to the matching action, and those getters
 * always return an empty string or false, so values set through them cannot be read back. Stars,
 * CommentsText and the other texts are plain stored properties. ShowRatingSection and
 * ShowStoreSection do nothing, and ShowErrorAsync completes at once with false, whereas
 * BaseFragment returns true.
 */
using System;
using System.Threading.Tasks;
using OBRIVIK.MOB.PRO.Shared.Views;

namespace OBRIVIK.MOB.PRO.Droid.Helpers
{
    public class RateAppHelper : IRateAppView
    {
        public Action<string> SubtitleChangedAction { get; set; }
        public Action<string> DescriptionChangedAction { get; set; }
        public Action<bool> CanSendChangedAction { get; set; }
        public Action<string> SendButtonTextChangedAction { get; set; }
        public Action<string> SkipStoreButtonTextChangedAction { get; set; }
        public Action<string> CommentsPlaceHolderTextChangedAction { get; set; }

        /// <summary>
        /// Example: setting Subtitle to "Thanks" calls SubtitleChangedAction with "Thanks", yet
        /// reading Subtitle afterwards still gives an empty string.
        /// </summary>
        public string Subtitle { get => string.Empty; set => SubtitleChangedAction?.Invoke(value); }
        public string Description { get => string.Empty; set => DescriptionChangedAction?.Invoke(value); }
        public Boolean CanSend { get => default; set => CanSendChangedAction?.Invoke(value); }
        public string SendButtonText { get => string.Empty; set => SendButtonTextChangedAction?.Invoke(value); }
        public string SkipStoreButtonText { get => string.Empty; set => SkipStoreButtonTextChangedAction?.Invoke(value); }
        public string CommentsPlaceHolderText { get => string.Empty; set => CommentsPlaceHolderTextChangedAction?.Invoke(value); }
        public int Stars { get; set; }
        public string CommentsText { get; set; }
        public string RatedSubtitle { get; set; }
        public string AppVersion { get; set; }
        public string StoreSectionTitle { get; set; }
        public string StoreSectionDescription { get; set; }
        public string GoToStoreButtonText { get; set; }
        public string Title { get; set; }

        public void ShowRatingSection(string appVersion, int rating, string comment)
        {
        }

        public void ShowStoreSection()
        {
        }

        public Task<bool> ShowErrorAsync(string error) => Task.FromResult(false);
    }
}
