/*
 * Base of the screen interfaces: a title and an awaitable error prompt with a bool result.
 */
using System.Threading.Tasks;

namespace OBRIVIK.MOB.PRO.Shared.Views
{
    public interface IBaseView
    {
        string Title { get; set; }
		Task<bool> ShowErrorAsync(string error);
    }
}
