/*
 * Single-choice picker screen with a description, string options, the selected index and a button
 * label, all write-only.
 */
using System.Collections.Generic;
using OBRIVIK.MOB.PRO.Shared.Models.Objects;

namespace OBRIVIK.MOB.PRO.Shared.Views
{
    public interface ISpinnerView : IBaseView
    {
        string Description { set; }
        int SelectedIndex { set; }
        IList<string> OptionList { set; }
        string ButtonText { set; }
    }
}
