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
    /// Card detail view model.
    /// </summary>
    public class CardDetailViewModel : BaseViewModel
    {
        #region Tracking

        /// <summary>
        /// Evento de bloqueo de tarjeta.
        /// </summary>
        private readonly Tuple<ushort, string> EVENT_LOCK_CARD = new Tuple<ushort, string>(1, "LockCard");

        /// <summary>
        /// Evento de bloqueo de tarjeta.
        /// </summary>
        private readonly Tuple<float, string> EVENT_LOCK_CARD_CONFIRM = new Tuple<float, string>(1.1f, "LockCardConfirm");

        /// <summary>
        /// Evento de desbloqueo de tarjeta.
        /// </summary>
        private readonly Tuple<ushort, string> EVENT_UNLOCK_CARD = new Tuple<ushort, string>(2, "UnlockCard");

        /// <summary>
        /// Evento de lista de transacciones.
        /// </summary>
        private readonly Tuple<ushort, string> EVENT_TRANSACTION_LIST = new Tuple<ushort, string>(2, "TransactionList");

        /// <summary>
        /// Evento de asignar balance.
        /// </summary>
        private readonly Tuple<ushort, string> EVENT_BALANCE_ASSIGN = new Tuple<ushort, string>(1, "BalanceAssign");

        /// <summary>
        /// Evento de regresar a la lista.
        /// </summary>
        private readonly Tuple<ushort, string> EVENT_GO_BACK = new Tuple<ushort, string>(2, "GoBack");
        #endregion

        #region Parameters

        /// <summary>
        /// Constante del monto mínimo total a asignar.
        /// </summary>
        private const double MIN_AMOUNT_TO_ASSIGN = 1;

        /// <summary>
        /// Constante del monto máximo total a asignar.
        /// </summary>
        private const double MAX_AMOUNT_TO_ASSIGN = 200000;

        /// <summary>
        /// Constante del tope de transacciones a visualizar.
        /// </summary>
        private const ushort MAX_TRANSACTION_LIST_IN_THIS_VIEW = 10;

        /// <summary>
        /// Tarjeta con saldo no acumulable.
        /// </summary>
        private const ushort DISTRIBUTION_TYPE_NON_ACCUMULATIVE = 2;

        /// <summary>
        /// Lista de las transacciones, serán mostradas en otras vistas.
        /// </summary>
        private IList<Transaction> transactionList;

        /// <summary>
        /// Variable que identifica si hubo cambios que hagan actualizar los datos de la card list anterior.
        /// </summary>
        public bool hasChanged;

        /// <summary>
        /// Variable que identifica si proviene de la lista, para regresar al lugar correcto.
        /// </summary>
        public bool fromList;
        #endregion

        #region Properties

        /// <summary>
        /// Vista actual del CardDetailViewModel.
        /// </summary>
        public ICardDetailView View { get; set; }

        /// <summary>
        /// Servicio de mensajes de aplicación.
        /// </summary>
        private IHudService HudService => App.Instance.ServiceLocator.Get<IHudService>();

        /// <summary>
        /// Al cambiar el estado del switch para Lock/Unlock.
        /// </summary>
        public Action<bool> OnLockUnlockCardClicked { get; set; }

        /// <summary>
        /// Al cambiar el estado del switch para Lock/Unlock.
        /// </summary>
        public Action OnLockCardBtnClicked { get; set; }

        /// <summary>
        /// Al gotoAssignBalance.
        /// </summary>
        public Action OnAssignBalanceClicked { get; set; }

        /// <summary>
        /// Cuando se asigna el balance.
        /// </summary>
        public Action OnAssignBalanceBtnClicked { get; set; }

        /// <summary>
        /// Cuando se cambia el ammount del stepper.
        /// </summary>
        public Action OnAmountChanged { get; set; }

        /// <summary>
        /// Función para obtener la lista de transacciones.
        /// </summary>
        public Action OnTransactionClickedAction { get; private set; }

        /// <summary>
        /// Función para ver todas las transacciones.
        /// </summary>
        public Action OnShowAllTransactionsClickedAction { get; private set; }
        #endregion

        /// <summary>
        /// Pasa a esta vista conlos datos de la tarjeta.
        /// </summary>
        private Card CardSelected = new Card();

        /// <summary>
        /// Cuenta a la que esta asociada la tarjeta.
        /// </summary>
        private Account AccountSelected = new Account();

        /// <summary>
        /// Inicializa una nueva instancia de la clase <see cref="CardDetailViewModel"/>.
        /// </summary>
        public CardDetailViewModel()
        {
            // The value is the switch's new position after the user toggled it.
            this.OnLockUnlockCardClicked = async (value) => { await this.LockUnlockCardAsync(value); };
            this.OnAssignBalanceClicked = async () =>
            {
                // && binds tighter than ||, so this reads as (A && B) || (C && D). An accumulative
                // card needs account funds above 0. A non-accumulative card needs account plus
                // card balance above 0, because its new balance may go up to that sum. Example:
                // account 0 and card balance 50 passes for non-accumulative but is blocked for
                // accumulative.
                if ((this.AccountSelected.Amount <= 0 && this.CardSelected.DistributionValueTypeIdentifier != DISTRIBUTION_TYPE_NON_ACCUMULATIVE)
                || this.AccountSelected.Amount + this.CardSelected.Balance <= 0 && this.CardSelected.DistributionValueTypeIdentifier == DISTRIBUTION_TYPE_NON_ACCUMULATIVE)
                {
                    await App.Instance.ServiceLocator.Get<IHudService>().ShowAlertAsync(AppResources.CardDetailNoAccountFundsAlertTitle, AppResources.CardDetailNoAccountFundsAlertPrincipalMessage);
                    return;
                }

                // This clears any earlier warning and resets the amount before the panel opens.
                // CanAssignBalance is not recomputed until ChangeAmount runs.
                this.View.ShowWarningMessage(string.Empty, string.Empty, string.Empty);
                this.View.Amount = 0;
                this.View.ShowAssignBalance = true;
                this.View.Title = AppResources.CardDetailAssignBalance;
                this.TrackEvent(this.EVENT_BALANCE_ASSIGN);

                // Only a non-accumulative card can reach this with an empty account, because the
                // guard above returned for the other type. The panel stays open and the alert only
                // informs.
                if (this.AccountSelected.Amount <= 0 && this.CardSelected.Balance > 0)
                {
                    await App.Instance.ServiceLocator.Get<IHudService>().ShowAlertAsync(
                                                                                    AppResources.CardDetailNoAccountFundsAlertTitle,
                                                                                    AppResources.CardDetailNoAccountFundsAlertMessage);
                }
            };
            this.OnAssignBalanceBtnClicked = async () => { await this.AskAssignBalanceAsync(); };
            // This is a method group, not an async lambda, so ChangeAmount runs synchronously on
            // each stepper change.
            this.OnAmountChanged = this.ChangeAmount;
            this.OnTransactionClickedAction = async () => { await this.GetTransactionList(); };
            // transactionList stays null until GetTransactionList succeeds, and it is passed on as
            // it is.
            this.OnShowAllTransactionsClickedAction = async () =>
            {
                await App.Instance.ServiceLocator.Get<INavigationService>().PushAsync<TransactionListViewModel>(
                    parameters: new Dictionary<string, object>
                    {
                        { TransactionListViewModel.PARAM_TRANSACTION_LIST, this.transactionList },
                    });
            };
            this.OnLockCardBtnClicked = async () =>
            {
                await this.LockCardAsync();
            };
        }

        #region Action Methods

        /// <summary>
        /// Método para cambiar el ammount de la tarjeta, envía los datos correspondientes a la vista.
        /// </summary>
        public void ChangeAmount()
        {
            string warningMessage = string.Empty;

            // This is the gap between the current card balance and the chosen amount. With balance
            // 300: amount 120 gives 180, and amount 500 gives 200.
            string cardBalanceFormatted = Math.Abs(this.CardSelected.Balance - this.View.Amount).ToAmountString();

            // The valid range is [1, MaxAmount]. If MaxAmount is below 1, no amount can be
            // assigned.
            this.View.CanAssignBalance = this.View.Amount >= MIN_AMOUNT_TO_ASSIGN && this.View.Amount <= this.View.MaxAmount;

            if (this.View.CanAssignBalance)
            {
                if (this.CardSelected.DistributionValueTypeIdentifier == DISTRIBUTION_TYPE_NON_ACCUMULATIVE)
                {
                    // For non-accumulative cards the amount is the card's new balance. Below the
                    // current balance the operation is a return; equal to or above it, it is an
                    // allocation (equal gives a difference of 0).
                    string operation = this.View.Amount < this.CardSelected.Balance ? AppResources.CardDetailReturn : AppResources.CardDetailAllocation;

                    warningMessage = string.Format(
                                AppResources.CardDetailNonAccumulableWarning,
                                this.View.Amount.ToAmountString(),
                                operation,
                                cardBalanceFormatted);
                }
            }

            // This is always called. The message is empty when the amount is out of range or the
            // card is accumulative.
            this.View.ShowWarningMessage(warningMessage, this.View.Amount.ToAmountString(), cardBalanceFormatted);
        }

        /// <summary>
        /// Carga los datos de la vista.
        /// </summary>
        /// <param name="parameters">Parámetros para inicializar datos en la hisoria</param>
        public override void OnViewLoaded(Dictionary<string, object> parameters)
        {
            base.OnViewLoaded(parameters);

            this.View.Title = AppResources.CardDetailTitle;
            this.View.TransactionsText = AppResources.CardDetailTransaction;
            this.View.AssignBalanceText = AppResources.CardDetailAssignBalance.ToCapitalize();
            this.View.AvailableText = AppResources.CardDetailAvailable;
            this.View.AmountToAllocateText = AppResources.CardDetailAmountToAllocate;
            this.View.CanAssignBalance = false;
            this.View.AssignBalanceTextButton = AppResources.CardDetailAssignBalance;
            this.View.SuccessfulAssignmentTextButton = AppResources.AlertAcceptDefaultButton;
            this.View.SuccessfulAssignmentText = AppResources.CardDetailSuccessfulAssignment;
            this.View.AllTransactionsTextButton = AppResources.CardDetailSeeAllTransactions;
            this.View.BlockingReasonPlaceHolder = AppResources.CardDetailBlockReasonPlaceHolder;
            this.View.BlockingReasonDescription = ThemingHelper.GetText("CardDetailBlockDescription");
            this.View.BlockingCardTextButton = AppResources.CardDetailBlockCardButton;

            if (parameters != null)
            {
                // This is true whenever the key exists, whatever its value.
                this.fromList = parameters.TryGetValue(CardListViewModel.PARAM_FROM_LIST, out object from);

                // CardListViewModel.NextFlow is static, so the value set here is shared beyond
                // this instance.
                if (parameters.TryGetValue(CardListViewModel.ACCOUNT_FLOW, out object accountFlow) && accountFlow.ToEnum<AccountFlow>() == AccountFlow.AssignBalance)
                {
                    this.View.ShowAssignBalance = true;
                    this.View.Title = AppResources.CardDetailAssignBalance;
                    CardListViewModel.NextFlow = AccountFlow.AssignBalance;
                }

                // The account must be read before the card, because ValidateDistributionType uses
                // AccountSelected. CanShowTransactions is set only when an account is passed.
                if (parameters.TryGetValue(CardListViewModel.PARAM_ACCOUNT, out object account))
                {
                    this.AccountSelected = account.ToJson().ToObject<Account>();
                    this.View.CanShowTransactions = App.Instance.Session.PermissionList.Contains(UserPermission.TransactionList);
                }

                if (parameters.TryGetValue(CardListViewModel.PARAM_CARD, out object card))
                {
                    this.CardSelected = card.ToJson().ToObject<Card>();
                    this.View.NameText = this.CardSelected.Name;
                    this.View.CardTagText = this.CardSelected.NumberFormatted + " | " + this.CardSelected.Plate;
                    this.View.BalanceText = this.CardSelected.BalanceString;
                    this.View.CostCenterText = this.CardSelected.CostCenter?.Name ?? AppResources.CardDetailNd;
                    this.View.CardGroupText = this.CardSelected.CardGroup?.Name ?? AppResources.CardDetailNd;
                    // Only CardStatus.Ok turns the switch on. Cancelled, Inactive and Blocked all
                    // show as locked.
                    this.View.SwitchStatus = this.CardSelected.Status == CardStatus.Ok;
                    this.View.SwitchText = this.View.SwitchStatus ? AppResources.CardDetailUnlockedCard : AppResources.CardDetailLockedCard;
                    this.View.CardStatus = this.GetCardStatusString(this.CardSelected.Status);

                    // This runs only when a card is passed. Otherwise MaxAmount and
                    // MinMaxAmountText keep the view's defaults.
                    this.ValidateDistributionType();
                }
            }
        }

        /// <summary>
        /// Revisión de cuenta acumulable o no acumulable para mostrar información en distintas vistas.
        /// </summary>
        private void ValidateDistributionType()
        {
            if (this.CardSelected.DistributionValueTypeIdentifier == DISTRIBUTION_TYPE_NON_ACCUMULATIVE)
            {
                // The amount is the card's target balance, so the limit is account plus card
                // balance with no 200000 cap. Example: account 1000 and card 250 give 1250.
                this.View.MaxAmount = this.AccountSelected.Amount + this.CardSelected.Balance;
                this.View.AmountToAllocateText = AppResources.CardDetailAmountNonAccumulableToAllocate;
            }
            else
            {
                // The limit is the smaller of the account funds and 200000. Example: account
                // 350000 gives 200000, and a negative account gives a negative limit.
                this.View.MaxAmount = this.AccountSelected.Amount < MAX_AMOUNT_TO_ASSIGN ? this.AccountSelected.Amount : MAX_AMOUNT_TO_ASSIGN;
            }

            // Si el tipo de usuario es MASTER.
            if (!App.Instance.Session.PermissionList.Contains(UserPermission.AccountBalance))
            {
                // Without AccountBalance permission this overrides both branches above, for either
                // distribution type.
                this.View.MaxAmount = MAX_AMOUNT_TO_ASSIGN;
            }

            this.View.MinMaxAmountText = AppResources.CardDetailMinMax + this.View.MaxAmount.ToAmountString();
        }

        /// <summary>
        /// Regresa un string con el estatus de la tarjeta.
        /// </summary>
        /// <param name="status">Estatus de la tarjeta.</param>
        /// <returns>Estatus en string.</returns>
        private string GetCardStatusString(CardStatus status)
        {
            if (status == CardStatus.Ok)
            {
                return AppResources.CardDetailStatusActive;
            }
            else if (status == CardStatus.Cancelled)
            {
                return AppResources.CardDetailStatusCancelled;
            }
            else if (status == CardStatus.Inactive)
            {
                return AppResources.CardDetailStatusInactive;
            }
            else if (status == CardStatus.Blocked)
            {
                return AppResources.CardStatusBlocked;
            }

            // Any other status gives an empty string.
            return string.Empty;
        }

        /// <summary>
        /// Función que se ejecutara al cambiar el switch de bloqueo o desbloqueo.
        /// </summary>
        /// <param name="newStatus">El nuevo status del switch.</param>
        private async Task LockUnlockCardAsync(bool newStatus)
        {
            this.TrackEvent(newStatus ? this.EVENT_UNLOCK_CARD : this.EVENT_LOCK_CARD);
            await this.GetLockOrUnlockReasonList(newStatus);
        }

        /// <summary>
        /// Función para obtener la lista de motivos para bloquea o desbloquear.
        /// </summary>
        /// <param name="newStatus">El nuevo estado de la tarjeta.</param>
        /// <returns>Awaitable.</returns>
        public async Task GetLockOrUnlockReasonList(bool newStatus)
        {
            // A card locked with the MASTER_LOCK reason cannot be changed here. The method returns
            // before any request is sent.
            if (this.CardSelected.Status == CardStatus.Blocked && this.CardSelected.CardStatusReasonIdentifier == Constants.MASTER_LOCK)
            {
                // Tarjeta bloqueada por master.
                await App.Instance.ServiceLocator.Get<IHudService>().ShowAlertAsync(ThemingHelper.GetText("CardDetailBlockDescription"));
                return;
            }

            Attempt<IList<BlockingReasonDTO>> resLock = await App.Instance.ServiceLocator.Get<ICardApiService>()
                                                .GetLockOrUnlockReasonListAsync(newStatus, this.CancellationTokenSource, true);
            if (resLock.Status == AttemptResult.NoInternet)
            {
                this.ShowNoInternetInfo();
            }
            else if (resLock.Status == AttemptResult.Good)
            {
                // Here true means unlock. Each reason is tagged with its operation, and
                // LockCardAsync later reads that tag to decide the resulting status.
                this.View.Title = newStatus ? AppResources.CardDetailUnlockCardButton : AppResources.CardDetailBlockCardButton;
                this.View.BlockingCardTextButton = newStatus ? AppResources.CardDetailUnblockCardButton : AppResources.CardDetailBlockCardButton;
                this.View.ShowBlockingReasonView = true;
                List<BlockingReasonDTO> blockingReasonList = new List<BlockingReasonDTO>();

                // On Good, Result is used without a null check. Reasons are sorted by Description,
                // and the DTOs are changed in place.
                resLock.Result.OrderBy(x => x.Description).ToList().ForEach(y =>
                {
                    y.CardOperation = newStatus ? CardOperation.Unlock : CardOperation.Lock;
                    blockingReasonList.Add(y);
                });

                this.View.ShowBlockingReasonList(blockingReasonList);
            }
        }

        /// <summary>
        /// Función para realizar la petición de bloqueo y o desbloqueo de la tarjeta.
        /// </summary>
        /// <returns>Awaiable.</returns>
        private async Task LockCardAsync()
        {
            // View.ReasonSelected must already be set from the reason list. Its CardOperation
            // decides the local status below.
            Attempt<bool> lockAttempt = await App.Instance.ServiceLocator.Get<ICardApiService>()
                                                .LockOrUnlockCardAsync(this.AccountSelected, this.CardSelected, this.View.ReasonSelected, this.CancellationTokenSource, true);
            if (lockAttempt.Status == AttemptResult.NoInternet)
            {
                this.ShowNoInternetInfo();
            }
            else if (lockAttempt.Status == AttemptResult.Good && lockAttempt.Result)
            {
                this.TrackEvent(this.EVENT_LOCK_CARD_CONFIRM);

                // La respuesta sería true o false en base al tipo de operación a realizar.
                bool isUnlockedCard = this.View.ReasonSelected.CardOperation == CardOperation.Unlock;

                // Esto para cambiar el estatus de la tarjeta mandada y regresar la lista correspondiente.
                this.CardSelected.Status = isUnlockedCard ? CardStatus.Ok : CardStatus.Blocked;

                string message = isUnlockedCard ? AppResources.CardDetailUnlockedCardSuccesful : AppResources.CardDetailLockedCardSuccesful;

                await App.Instance.ServiceLocator.Get<IHudService>().ShowSuccessAsync(message);

                // Locking disables assignment, and unlocking enables it.
                this.View.CanAssignBalance = isUnlockedCard;
                this.View.SwitchStatus = isUnlockedCard;
                this.View.SwitchText = isUnlockedCard ? AppResources.CardDetailUnlockedCard : AppResources.CardDetailLockedCard;

                this.View.CardStatus = this.GetCardStatusString(this.CardSelected.Status);

                this.View.SuccessLockCard(true);

                // Setting this flag makes OnBackAsync send PARAM_HAS_CHANGED back to the previous
                // screen.
                this.hasChanged = true;
            }
        }

        /// <summary>
        /// Función que es llamada para asignar balance a la tarjeta.
        /// </summary>
        private async Task AskAssignBalanceAsync()
        {
            // Nothing is sent unless the user accepts. Cancel leaves the panel as it was.
            bool allocationAccepted = await this.HudService.ShowAskAsync(
                                        AppResources.CardDetailAssignBalanceAskTitle,
                                        this.AllocateMessage(),
                                        AppResources.CardDetailAssignBalanceAskAccept,
                                        AppResources.AlertCancelDefaultButton);

            if (allocationAccepted)
            {
                await this.CardDispersionAsync();
            }
        }

        /// <summary>
        /// Función que asigna el mensaje del prompt en base al caso de distribución.
        /// </summary>
        /// <returns>El mensaje a mostrar.</returns>
        private string AllocateMessage()
        {
            string amount = this.View.Amount.ToAmountString();

            if (this.CardSelected.DistributionValueTypeIdentifier == DISTRIBUTION_TYPE_NON_ACCUMULATIVE)
            {
                // A non-accumulative return shows a message without an amount. Otherwise the
                // message shows only the added difference: balance 300 and amount 500 give 200.
                if (this.View.Amount < this.CardSelected.Balance)
                {
                    return string.Format(AppResources.CardDetailNonAccumulativeAssignBalanceAskMessage, this.CardSelected.NumberFormatted);
                }

                amount = (this.View.Amount - this.CardSelected.Balance).ToAmountString();
            }

            return string.Format(AppResources.CardDetailAssignBalanceAskMessage, amount, "a la tarjeta", this.CardSelected.NumberFormatted);
        }

        /// <summary>
        /// Función que realiza la asignación del balance a la tarjeta.
        /// </summary>
        private async Task CardDispersionAsync()
        {
            // Exceptions are tracked and swallowed, and the view is left unchanged.
            try
            {
                Attempt<bool> resDispersion = await App.Instance.ServiceLocator.Get<ICardApiService>()
                                                .CardDispersionAsync(this.AccountSelected, this.CardSelected, this.View.Amount, this.CancellationTokenSource, true);
                if (resDispersion.Status == AttemptResult.NoInternet)
                {
                    this.ShowNoInternetInfo();
                    return;
                }

                // Manejo de operadas para el ammount descontado de manera local, ya que no se recibe la respuesta exacta del WS.
                if (resDispersion.Status == AttemptResult.Good && resDispersion.Result)
                {
                    if (this.CardSelected.DistributionValueTypeIdentifier == DISTRIBUTION_TYPE_NON_ACCUMULATIVE)
                    {
                        // With balance 300: amount 500 shows 200 with the assignment text, and
                        // amount 120 shows 120 with the operation text. The card balance then
                        // becomes the amount.
                        this.View.AssignedBalanceString = this.View.Amount > this.CardSelected.Balance ? (this.View.Amount - this.CardSelected.Balance).ToAmountString() : this.View.Amount.ToAmountString();
                        this.View.SuccessfulAssignmentText = this.View.Amount > this.CardSelected.Balance ? AppResources.CardDetailSuccessfulAssignment : AppResources.CardDetailSuccessfulOperation;
                        this.CardSelected.Balance = this.View.Amount;
                    }
                    else
                    {
                        // Accumulative cards add the amount to the balance: balance 300 plus
                        // amount 200 gives 500.
                        this.CardSelected.Balance += this.View.Amount;
                        this.View.AssignedBalanceString = this.View.Amount.ToAmountString();
                    }

                    // Only accumulative cards of users with AccountBalance permission lower the
                    // limit; for example, a limit of 1000 minus an assigned 250 gives 750. Without
                    // that permission the fixed 200000 cap stays.
                    if (App.Instance.Session.PermissionList.Contains(UserPermission.AccountBalance) && this.CardSelected.DistributionValueTypeIdentifier != DISTRIBUTION_TYPE_NON_ACCUMULATIVE)
                    {
                        this.View.MaxAmount -= this.View.Amount;
                        this.View.MinMaxAmountText = AppResources.CardDetailMinMax + this.View.MaxAmount.ToAmountString();
                    }

                    this.View.BalanceText = this.CardSelected.BalanceString;
                    this.View.ShowSuccessAssignBalance = true;
                    this.View.ShowAssignBalance = false;
                    this.View.Title = AppResources.CardDetailAssignmentConfirmation;
                    this.hasChanged = true;
                }
            }
            catch (Exception exception)
            {
                App.Instance.ServiceLocator.Get<IAnalyticsService>().TrackException(exception);
            }
        }

        /// <summary>
        /// Función que buscara la lista de transacciones.
        /// </summary>
        public async Task GetTransactionList()
        {
            this.TrackEvent(this.EVENT_TRANSACTION_LIST);
            Attempt<IList<Transaction>> resTransaction = await App.Instance.ServiceLocator.Get<ICardApiService>()
                                                .GetTransactionListAsync(this.AccountSelected, this.CardSelected, this.CancellationTokenSource, true);
            if (resTransaction.Status == AttemptResult.NoInternet)
            {
                this.ShowNoInternetInfo();
            }
            else if (resTransaction.Status == AttemptResult.Good)
            {
                this.View.Title = AppResources.CardDetailTransaction;

                // Newest first. On Good, Result is used without a null check.
                this.transactionList = resTransaction.Result.OrderByDescending(x => x.DateTime).ToList();
                // At most 10 are shown here, and the flag is true only when there are more. For
                // example, 25 results show 10 with the flag set; exactly 10 show all 10 with the
                // flag false. The full list is kept for the see-all screen.
                this.View.ShowTransactionList(this.transactionList.Count > MAX_TRANSACTION_LIST_IN_THIS_VIEW ? this.transactionList.Take(MAX_TRANSACTION_LIST_IN_THIS_VIEW).ToList() : this.transactionList, this.transactionList.Count > MAX_TRANSACTION_LIST_IN_THIS_VIEW);
            }
        }

        /// <summary>
        /// Manejo de regreso dentro del flujo diferente al master, ya que en este punto regresa a la pantalla con la lista.
        /// </summary>
        public override async Task OnBackAsync()
        {
            this.TrackEvent(this.EVENT_GO_BACK);

            // fromList picks which screen to pop to. Parameters are sent only when something
            // changed; otherwise null is passed.
            if (this.fromList)
            {
                await App.Instance.ServiceLocator.Get<INavigationService>()
                                .PopAsync<CardListViewModel>(this.hasChanged ? new Dictionary<string, object> { { CardListViewModel.PARAM_HAS_CHANGED, this.hasChanged } } : null);
            }
            else
            {
                await App.Instance.ServiceLocator.Get<INavigationService>()
                                .PopAsync<PreCardFilterViewModel>(this.hasChanged ? new Dictionary<string, object> { { CardListViewModel.PARAM_HAS_CHANGED, this.hasChanged } } : null);
            }
        }

        #endregion
    }
}
