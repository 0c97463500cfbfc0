/*
 * FAQ screen that is given a URL and menu labels, with actions to share, copy or open the URL in a
 * browser.
 */
using System.Collections.Generic;

namespace OBRIVIK.MOB.PRO.Shared.Views
{
	public interface IFaqView : IBaseView
    {
		string Url { set; }
		IList<string> MenuOptionList { set; }
		void ShareUrl();
		void CopyUrl();
		void OpenUrlWithBrowser();
		bool CanGoBack { set; }
	}
}
