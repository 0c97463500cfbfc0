/*
 * More menu screen with three write-only labels: configuration, rate app and logout.
 */
namespace OBRIVIK.MOB.PRO.Shared.Views
{
	public interface IMoreView : IBaseView
    {
        string ConfigurationText { set; }
        string RateAppText { set; }
        string LogoutButtonText { set; }
	}
}
