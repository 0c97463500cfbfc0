/*
 * Maps view-model types to Android activity types and moves between them with intents. A parameter
 * dictionary travels through a static slot that the next screen reads once. Register must run for
 * a view-model before any push or root change to it. Pushes record the current activity in a local
 * stack and can make the target the only task, while pops finish the current activity and wait for
 * the stop callback, and each move picks its animations by activity type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using OBRIVIK.MOB.PRO.Droid.Activities;

using OBRIVIK.MOB.PRO.Shared.Helpers;
using OBRIVIK.MOB.PRO.Shared.Services;
using OBRIVIK.MOB.PRO.Shared.ViewModels;

using Android.Support.V7.App;

namespace OBRIVIK.MOB.PRO.Droid.Services
{
    public class NavigationService : INavigationService
    {
        /// <summary>
        /// Reading returns a clone and clears the stored dictionary, so a set of parameters is
        /// handed over to one reader only.
        /// </summary>
        public static Dictionary<string, object> Parameters
        {
            get
            {
                Dictionary<string, object> clone = parameters.Clone();
                parameters = null;
                return clone;
            }
            set => parameters = value;
        }

        private static Dictionary<string, object> parameters;
        private readonly Dictionary<Type, Type> views = new Dictionary<Type, Type>();
        private IList<AppCompatActivity> activityStack = new List<AppCompatActivity>();

        public void Register<V, VM>()
        {
            // Dictionary.Add throws if the same view-model type is registered twice.
            views.Add(typeof(VM), typeof(V));
        }

        public Task PushAsync<VM>() where VM : BaseViewModel, new()
        {
            return PushAsync<VM>(null);
        }

        public Task PushAsync<VM>(Dictionary<string, object> parameters) where VM : BaseViewModel, new()
        {
            return PushAsync<VM>(false, parameters);
        }

        public Task SetRootAsync<VM>() where VM : BaseViewModel, new()
        {
            return SetRootAsync<VM>(null);
        }

        public Task SetRootAsync<VM>(Dictionary<string, object> parameters) where VM : BaseViewModel, new()
        {
            return PushAsync<VM>(true, parameters);
        }

        private async Task PushAsync<VM>(bool root, Dictionary<string, object> parameters)
        {
            CardListActivity.Cancel();

            // Throws KeyNotFoundException when the view-model was never registered.
            Type activity = views[typeof(VM)];

            var intent = new Android.Content.Intent(TicketPro.CurrentActivity, activity);

            if (root)
            {
                // For a root change the new activity starts in a fresh task that replaces the
                // existing one.
                intent.AddFlags(Android.Content.ActivityFlags.NewTask | Android.Content.ActivityFlags.ClearTask);
            }

            // Set before StartActivity so the started activity can pick them up through
            // Parameters.
            Parameters = parameters;
            activityStack.Add(TicketPro.CurrentActivity);
            // When TicketPro.OnResume is set, the launch waits for its task to complete first.
            if (TicketPro.OnResume != null)
            {
                await TicketPro.OnResume.Task;
            }
            TicketPro.CurrentActivity.StartActivity(intent);
            PrepareTransition(activity);

            // After a root change the recorded stack is emptied and the calling activity is
            // finished, leaving the target alone.
            if (root)
            {
                activityStack.Clear();
                TicketPro.CurrentActivity.Finish();
            }
        }

        public async Task PopAsync<VM>() where VM : BaseViewModel, new()
        {
            await PopAsync<VM>(null);
        }

        public async Task PopAsync<VM>(Dictionary<string, object> parameters) where VM : BaseViewModel, new()
        {
            Parameters = parameters;

            // The pop completes only once TicketPro.OnStopAction is invoked; until then the await
            // below does not return.
            TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();
            TicketPro.OnStopAction = () =>
            {
                tcs.SetResult(false);
            };

            // The stacked entry is dropped on every pop; with parameters it is loaded again.
            if (activityStack.Any())
            {
                if (parameters != null)
                {
                    activityStack.Last().SetPropValue("IsLoaded", false);
                }
                activityStack.Remove(activityStack.Last());
            }

            // The type is taken before Finish so the back animation matches the activity being
            // closed, while PrepareTransition uses the target's type.
            var lastType = TicketPro.CurrentActivity.GetType();
            TicketPro.CurrentActivity.Finish();
            PrepareBackTransition(lastType);
            await tcs.Task;
        }

        private void PrepareTransition(Type activityType)
        {
            // Example: pushing to HomeActivity fades in and out, pushing to FaqActivity slides it
            // in downward while the current screen holds, and any other target uses slide_in_left
            // and slide_out_up.
            if (activityType == typeof(LoginActivity) || activityType == typeof(HomeActivity))
            {
                TicketPro.CurrentActivity.OverridePendingTransition(Droid.Resource.Animation.alpha_in, Droid.Resource.Animation.alpha_out);
                return;
            }

            if (activityType == typeof(FaqActivity) || activityType == typeof(SpinnerActivity))
            {
                TicketPro.CurrentActivity.OverridePendingTransition(Droid.Resource.Animation.slide_in_down, Droid.Resource.Animation.hold);
                return;
            }

            TicketPro.CurrentActivity.OverridePendingTransition(Droid.Resource.Animation.slide_in_left, Droid.Resource.Animation.slide_out_up);
        }

        private void PrepareBackTransition(Type activityType)
        {
            // Mirrors PrepareTransition for closing: fades for LoginActivity and HomeActivity,
            // hold with slide_in_up for FaqActivity and SpinnerActivity, otherwise slide_in_right
            // with slide_out_right.
            if (activityType == typeof(LoginActivity) || activityType == typeof(HomeActivity))
            {
                TicketPro.CurrentActivity.OverridePendingTransition(Resource.Animation.alpha_in, Resource.Animation.alpha_out);
                return;
            }

            if (activityType == typeof(FaqActivity) || activityType == typeof(SpinnerActivity))
            {
                TicketPro.CurrentActivity.OverridePendingTransition(Resource.Animation.hold, Resource.Animation.slide_in_up);
                return;
            }

            TicketPro.CurrentActivity.OverridePendingTransition(Resource.Animation.slide_in_right, Resource.Animation.slide_out_right);
        }
    }
}
