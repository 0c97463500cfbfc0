/*
 * Rating screen: star count, comment text and send gating, plus two sections. The store section
 * has go and skip labels. The rating section is shown with a version, a rating and a comment.
 */
using OBRIVIK.MOB.PRO.Shared.Models.Objects;

namespace OBRIVIK.MOB.PRO.Shared.Views
{
    public interface IRateAppView : IBaseView
    {
        string Subtitle { get; set; }
        string Description { get; set; }
        int Stars { get; set; }
        string CommentsPlaceHolderText { get; set; }
        string CommentsText { get; set; }
        bool CanSend { get; set; }
        string SendButtonText { get; set; }
        string RatedSubtitle { get; set; }
        string AppVersion { get; set; }
        void ShowStoreSection();
        /// <summary>
        /// Takes the version, rating and comment as arguments, separate from the AppVersion, Stars
        /// and CommentsText properties.
        /// </summary>
        void ShowRatingSection(string appVersion, int rating, string comment);
        string StoreSectionTitle { get; set; }
        string StoreSectionDescription { get; set; }
        string GoToStoreButtonText { get; set; }
        string SkipStoreButtonText { get; set; }
    }
}
