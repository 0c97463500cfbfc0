/*
 * Fills the contact screen with its title, legend, mail and phone targets, and the texts for a
 * permission prompt. Some values are looked up by key through ThemingHelper.GetText, and the rest
 * come straight from AppResources.
 */
using System.Collections.Generic;
using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.Views;

namespace OBRIVIK.MOB.PRO.Shared.ViewModels
{
    public class ContactViewModel : BaseViewModel
    {
        public IContactView View { get; set; }

        public override void OnViewLoaded(Dictionary<string, object> parameters)
        {
            base.OnViewLoaded(parameters);
            View.Title = AppResources.ContactTitle;
            View.Legend = AppResources.ContactLegend;
            // These keyed lookups go through ThemingHelper, unlike the AppResources values around
            // them.
            View.SendMailTo = ThemingHelper.GetText("ContactSendMail");
            View.Mail = AppResources.ContactMailTo;
            View.CallTo = ThemingHelper.GetText("ContactCall");
            View.PhoneNumber = ThemingHelper.GetText("ContactPhoneNumber");
            View.ExtraCallTo = AppResources.ExtraContactCall;
            View.ExtraPhoneNumber = AppResources.ExtraContactPhoneNumber;
            View.PermissionNeeded = AppResources.ContactPermissionNeeded;
            View.PermissionDeny = AppResources.PermissionsDeny;
            View.PermissionPermit = AppResources.PermissionsPermit;
        }
    }
}
