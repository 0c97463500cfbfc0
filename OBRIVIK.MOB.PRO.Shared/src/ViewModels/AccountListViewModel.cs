namespace OBRIVIK.MOB.PRO.Shared.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using OBRIVIK.MOB.PRO.Shared.Helpers;
    using OBRIVIK.MOB.PRO.Shared.Models.Enums;
    using OBRIVIK.MOB.PRO.Shared.Models.Objects;
    using OBRIVIK.MOB.PRO.Shared.Services;
    using OBRIVIK.MOB.PRO.Shared.Views;

    /// <summary>
    /// Clase que contiene la logica del catálogo de cuentas.
    /// </summary>
    public class AccountListViewModel : BaseViewModel
    {
        #region Tracking

        /// <summary>
        /// Evento para seleccionar cuenta.
        /// </summary>
        private readonly Tuple<ushort, string> EVENT_ACCOUNT_SELECTED = new Tuple<ushort, string>(1, "AccountSelected");

        /// <summary>
        /// Evento para asignar balance en la primera lista.
        /// </summary>
        private readonly Tuple<ushort, string> EVENT_GO_TO_BALANCE_ASSIGN = new Tuple<ushort, string>(2, "GoToBalanceAssign");

        #endregion

        #region Properties

        /// <summary>
        /// Vista actual del AccountListViewModel.
        /// </summary>
        public IAccountListView View { get; set; }

        /// <summary>
        /// Accion a realizar por el botón de selección.
        /// </summary>
        public System.Action<Account> OnAccountClickedAction { get; private set; }

        /// <summary>
        /// Accion a realizar por el botón goto para cargar balance.
        /// </summary>
        public System.Action<Account> OnGoToBalanceAssignClickedAction { get; private set; }

        /// <summary>
        /// Accion al refrescar la lista.
        /// </summary>
        public Action OnRefreshAccountList { get; private set; }
        #endregion

        /// <summary>
        /// Inicializa una nueva instancia de la clase <see cref="AccountListViewModel"/>.
        /// </summary>
        public AccountListViewModel()
        {
            // These are async lambdas stored as plain Actions, so the caller cannot await them and
            // does not see when they finish or whether they fail.
            this.OnAccountClickedAction = async (Account account) => { await this.OnAccountTapped(account); };
            this.OnGoToBalanceAssignClickedAction = async (Account account) => { await this.GotoBalanceAssign(account); };
            this.OnRefreshAccountList = async () => { await this.LoadAccountList(); };
        }

        #region Action Methods

        /// <summary>
        /// Carga los datos en la seleccion de una cuenta.
        /// </summary>
        /// <param name="account">La cuenta seleccionada en la vista.</param>
        private async Task OnAccountTapped(Account account)
        {
            this.TrackEvent(this.EVENT_ACCOUNT_SELECTED);
            // The detail flow passes the tapped account under both the account key and
            // CardFilterViewModel's card key. The balance flow below passes only the account key.
            await App.Instance.NavigationService.PushAsync<PreCardFilterViewModel>(
                                new Dictionary<string, object>()
                                {
                                    { CardListViewModel.PARAM_ACCOUNT, account },
                                    { CardFilterViewModel.PARAM_CARD, account },
                                    { CardListViewModel.ACCOUNT_FLOW, AccountFlow.Detail },
                                });
        }

        /// <summary>
        /// Carga los datos en la seleccion de una cuenta.
        /// </summary>
        /// <param name="account">La cuenta seleccionada en la vista.</param>
        private async Task GotoBalanceAssign(Account account)
        {
            this.TrackEvent(this.EVENT_GO_TO_BALANCE_ASSIGN);
            // CardDetailViewModel opens straight on the assign-balance panel when it receives
            // AccountFlow.AssignBalance under ACCOUNT_FLOW.
            await App.Instance.NavigationService.PushAsync<PreCardFilterViewModel>(
                                new Dictionary<string, object>()
                                {
                                    { CardListViewModel.PARAM_ACCOUNT, account },
                                    { CardListViewModel.ACCOUNT_FLOW, AccountFlow.AssignBalance },
                                });
        }

        #endregion

        #region View Methods

        /// <summary>
        /// Al cargar la vista.
        /// </summary>
        /// <param name="parameters">parámetros enviados de la vista anterior.</param>
        public override void OnViewLoaded(Dictionary<string, object> parameters)
        {
            base.OnViewLoaded(parameters);

            this.View.Title = AppResources.AccountListTitle;
            this.View.AssignBalance = ThemingHelper.GetText("HomeAssignBalance");
            this.View.NoAccounts = AppResources.HomeNoAccounts;
            // This starts the load without waiting for it, so OnViewLoaded returns before the list
            // arrives. Exceptions from the load are not observed here.
            this.LoadAccountList().GetAwaiter();
        }

        /// <summary>
        /// Al aparecer la vista.
        /// </summary>
        public override void OnViewAppearing()
        {
            base.OnViewAppearing();

            // The rating dialog appears only when rating is not skipped, the app asks for it, and
            // the stored rating is still 0. Its task is not awaited.
            if (!App.Instance.IsRateOmitted && App.Instance.NeedShowRateModal && App.Instance.ServiceLocator.Get<IStorageService>().AppRating == 0)
            {
                // Dispara la gestión del diálogo de calificación de la aplicación.
                App.Instance.ServiceLocator.Get<IHudService>().ShowRatingDialogAsync();
            }
        }

        /// <summary>
        /// Obtiene la lista de cuentas.
        /// </summary>
        public async Task LoadAccountList()
        {
            // ConfigureAwait(true) resumes on the captured context, so the View updates below run
            // where the call started.
            Attempt<IList<Account>> resAccounts = await App.Instance.ServiceLocator.Get<IAccountApiService>().GetListAsync(App.Instance.UserEntityList, this.CancellationTokenSource).ConfigureAwait(true);
            if (resAccounts.Status == AttemptResult.Good)
            {
                // A null result becomes an empty list, so the view always gets a list, sorted by
                // Name.
                this.View.UpdateList(resAccounts.Result?.OrderBy(x => x.Name)?.ToList() ?? Enumerable.Empty<Account>().ToList());
            }
            else if (resAccounts.Status == AttemptResult.NoInternet)
            {
                // Any status other than Good or NoInternet leaves the current list as it is and
                // shows nothing.
                this.ShowNoInternetInfo();
            }
        }

        #endregion
    }
}
