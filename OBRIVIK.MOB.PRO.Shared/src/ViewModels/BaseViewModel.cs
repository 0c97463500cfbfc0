namespace OBRIVIK.MOB.PRO.Shared.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using OBRIVIK.MOB.PRO.Shared.Helpers;
    using OBRIVIK.MOB.PRO.Shared.Models;
    using OBRIVIK.MOB.PRO.Shared.Models.Enums;
    using OBRIVIK.MOB.PRO.Shared.Services;
    using OBRIVIK.MOB.PRO.Shared.Views;

    /// <summary>
    /// Contiene los elementos de compartidos que comparten todos los view model.
    /// </summary>
    public class BaseViewModel
    {
        #region Parameters

        /// <summary>
        /// Intervalo en milisegundos para revisar la conexión.
        /// </summary>
        private const int DELAY = 1000;

        /// <summary>
        /// Segundos mínimos a mostrar No internet info.
        /// </summary>
        private const int DELAY_LONG = 2000;

        /// <summary>
        /// Guarda la información si se puede mostrar No Internet Info.
        /// </summary>
        private Action hideNoInternetInfo;

        #endregion

        #region Properties

        /// <summary>
        /// Interface para el view model.
        /// </summary>
        public IBaseView View { get; set; }

        /// <summary>
        /// Método a realizar en la acción de OnBack.
        /// </summary>
        public Action OnBackAction
        {
            get
            {
                // Each read builds a new delegate, so two reads never compare equal by reference.
                return async () => { await this.OnBackAsync(); };
            }
        }

        /// <summary>
        /// Cancela los procesos de los throttle del viewModel.
        /// </summary>
        protected CancellationTokenSource CancellationTokenSource { get; private set; } = new CancellationTokenSource();

        /// <summary>
        /// Identifica si la vista esta cargando.
        /// </summary>
        private Dynamic<bool> CanContinue = new Dynamic<bool>(false);

        #endregion

        /// <summary>
        /// Func delegate for user interaction.
        /// </summary>
        public Action OnUserInteraction = () =>
        {
            // This runs on every interaction hook below, so screen appearance, back navigation and
            // tracked events all reset the App timer.
            App.Instance.ResetTimer();
        };

        #region Abstract and Virtual Methods

        /// <summary>
        /// Al cargar la vista, incluyendo parámetros a enviar.
        /// </summary>
        /// <param name="parameters">parámetros enviados de la vista anterior.</param>
        public virtual void OnViewLoaded(Dictionary<string, object> parameters)
        {
            // Custom implementation by view model.
        }

        /// <summary>
        /// Método que se ejecutará al aparecer cada vista.
        /// </summary>
        public virtual void OnViewAppearing()
        {
            // Overrides must call the base method, or appearing no longer counts as interaction.
            this.OnUserInteraction?.Invoke();
        }

        /// <summary>
        /// Método de realixzación del OnBackAction.
        /// </summary>
        public virtual async Task OnBackAsync()
        {
            this.OnUserInteraction?.Invoke();
            await App.Instance.NavigationService.PopAsync<BaseViewModel>();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Mostrar info de no tener internet.
        /// </summary>
        public void ShowNoInternetInfo()
        {
            // ShowInfo returns the action that hides the notice. The loop below keeps that action
            // until connectivity returns.
            Action hideInfo = App.Instance.ServiceLocator.Get<IHudService>().ShowInfo(AppResources.NoInternetInfo);
            Task.Run(async () =>
            {
                // The notice joins the field only after the first wait, so nothing can hide it in
                // that time; a loop still running hides it too. With DELAY_LONG 2000 and DELAY
                // 1000, the first connectivity check runs at about 3000 ms.
                await Task.Delay(DELAY_LONG);
                this.hideNoInternetInfo += hideInfo;
                // This polls once per second with no upper limit for as long as the device stays
                // offline. It runs on a thread-pool thread, so the hide action is invoked off the
                // calling thread.
                while (this.hideNoInternetInfo != null)
                {
                    await Task.Delay(DELAY);
                    if (await App.Instance.ServiceLocator.Get<IConnectivityService>().IsConnected())
                    {
                        this.hideNoInternetInfo?.Invoke();
                        this.hideNoInternetInfo = null;
                    }
                }
            }).GetAwaiter();
        }

        /// <summary>
        /// Track evente normal.
        /// </summary>
        /// <param name="tuple">Una tupla con evento numérico para GoogleAnalytics y uno alpha-numérico para Fabric Answers.</param>
        public void TrackEvent(Tuple<ushort, string> tuple)
        {
            // Every ushort fits exactly in a float, so the id is unchanged; for example, 65535
            // becomes 65535f.
            this.TrackEvent(new Tuple<float, string>(tuple.Item1, tuple.Item2));
        }

        /// <summary>
        /// Track evente con punto decimal.
        /// </summary>
        /// <param name="tuple">Una tupla con evento numérico con punto decimal para GoogleAnalytics y uno alpha-numérico para Fabric Answers.</param>
        public void TrackEvent(Tuple<float, string> tuple)
        {
            // Tracking an event also counts as user interaction and resets the App timer.
            this.OnUserInteraction?.Invoke();
            // The content is the type name with every "ViewModel" removed, so CardDetailViewModel
            // reports "CardDetail".
            App.Instance.ServiceLocator.Get<IAnalyticsService>().TrackEvent(
                    name: tuple.Item2,
                    content: this.GetType().Name.Replace("ViewModel", string.Empty),
                    id: tuple.Item1);
        }
        #endregion
    }
}
