/*
 * Contact screen: a legend, mail and phone labels and values, an extra phone line, and texts for a
 * permission prompt with deny and permit choices.
 */
namespace OBRIVIK.MOB.PRO.Shared.Views
{
    public interface IContactView : IBaseView
    {
		string Legend { get; set; }

		string SendMailTo { get; set; }
		string Mail { get; set; }
		string CallTo { get; set; }
		string ExtraCallTo { get; set; }
		string PhoneNumber { get; set; }

		string PermissionNeeded { get; set; }
		string PermissionDeny { get; set; }
        string PermissionPermit { get; set; }
        string ExtraPhoneNumber { get; set; }
	}
}
