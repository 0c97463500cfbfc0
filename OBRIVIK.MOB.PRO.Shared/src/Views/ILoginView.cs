/*
 * Login screen: user and password fields with placeholders, a password error flag, attempts-left
 * and warning texts, button labels, and flags for login, FAQ and contact availability.
 */
namespace OBRIVIK.MOB.PRO.Shared.Views
{
    public interface ILoginView : IBaseView
    {
        string User { get; set; }
		string UserPlaceholder { get; set; }
		string Password { get; set; }
		string PasswordPlaceholder { get; set; }
        bool PasswordError { get; set; }
		string AttemptsLeft { get; set; }
        string Warning { get; set; }
		string Instructions { get; set; }
		string ContactButtonText { get; set; }
		string FaqButtonText { get; set; }
		string LoginButtonText { get; set; }
        bool CanLogin { get; set; }
        bool FAQIsAvailable { get; set; }
        bool ContactIsAvailable { get; set; }
	}
}
