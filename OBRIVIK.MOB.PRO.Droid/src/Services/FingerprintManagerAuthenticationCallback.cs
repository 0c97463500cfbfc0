/*
 * Turns fingerprint authentication callbacks into four delegates supplied by the caller. Error
 * callbacks are split by code: lockout goes to the locked delegate, cancel to the cancelled
 * delegate, and every other code to the error delegate. Failed attempts and help hints also go to
 * the error delegate, and success goes to the success delegate. Any delegate may be null, in which
 * case that outcome is ignored.
 */
using System;

using Android.Support.V4.Hardware.Fingerprint;

using static Android.Support.V4.Hardware.Fingerprint.FingerprintManagerCompat;

namespace OBRIVIK.MOB.PRO.Droid.Services
{
    public class FingerprintManagerAuthenticationCallback : AuthenticationCallback
    {
        private const int ErrorCanceled = 5;

        private const int ErrorLockout = 7;

        private readonly Action OnSuccessAction;

        private readonly Action<string> OnErrorAction;

        private readonly Action OnCancelledAction;

        private readonly Action OnLockedAction;

        public FingerprintManagerAuthenticationCallback(Action onSuccessAction, Action<string> onErrorAction, Action onCancelledAction, Action onLockedAction) : base()
        {
            OnSuccessAction = onSuccessAction;
            OnErrorAction = onErrorAction;
            OnCancelledAction = onCancelledAction;
            OnLockedAction = onLockedAction;
        }

        public override void OnAuthenticationError(int errMsgId, Java.Lang.ICharSequence errString)
        {
            base.OnAuthenticationError(errMsgId, errString);

            switch (errMsgId)
            {
                case ErrorLockout:
                    OnLockedAction?.Invoke();
                    break;
                case ErrorCanceled:
                    OnCancelledAction?.Invoke();
                    break;
                default:
                    // A null errString becomes an empty string, so error and help callbacks always
                    // pass a non-null text.
                    OnErrorAction?.Invoke(errString is null ? String.Empty : errString.ToString());
                    break;
            }
        }

        public override void OnAuthenticationFailed()
        {
            base.OnAuthenticationFailed();

            // A rejected finger passes null, which is the only null the error delegate receives.
            // This lets the caller tell a failed match apart from an error or help message.
            OnErrorAction?.Invoke(null);
        }

        public override void OnAuthenticationHelp(int helpMsgId, Java.Lang.ICharSequence helpString)
        {
            base.OnAuthenticationHelp(helpMsgId, helpString);

            OnErrorAction?.Invoke(helpString is null ? String.Empty : helpString.ToString());
        }

        public override void OnAuthenticationSucceeded(AuthenticationResult result)
        {
            base.OnAuthenticationSucceeded(result);

            OnSuccessAction?.Invoke();
        }
    }
}
