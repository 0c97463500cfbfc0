/*
 * Screens are addressed by view-model type. Register pairs a view type V with a view model VM.
 * Push, set-root and pop each take VM, with an optional parameter dictionary keyed by string.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using OBRIVIK.MOB.PRO.Shared.ViewModels;

namespace OBRIVIK.MOB.PRO.Shared.Services
{
    public interface INavigationService
    {
        void Register<V,VM>();

        /// <summary>
        /// The new() constraint means each view model needs a public parameterless constructor.
        /// </summary>
        Task PushAsync<VM>() where VM : BaseViewModel , new();
        Task PushAsync<VM>(Dictionary<string , object> parameters) where VM : BaseViewModel , new();
        Task SetRootAsync<VM>() where VM : BaseViewModel, new();
        Task SetRootAsync<VM>(Dictionary<string , object> parameters) where VM : BaseViewModel, new();
        Task PopAsync<VM>() where VM : BaseViewModel , new();
		Task PopAsync<VM>(Dictionary<string , object> parameters) where VM : BaseViewModel , new();
	}
}
