/*
 * Home screen with one write-only flag saying that the account list has changed.
 */
using OBRIVIK.MOB.PRO.Shared.Models.Objects;

namespace OBRIVIK.MOB.PRO.Shared.Views
{
    public interface IHomeView : IBaseView
    {
        bool AccountListHasChanged { set; }
    }
}
