using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// The default ICustomMsgReportView.
    /// </summary>
    /// <remarks>
    /// This implementation uses PublicControls's CommonAskForm, CommonProgressForm 
    /// and MRMsgTipsHelp to implement Ask, Report, BlockProgress UserCustomProgress.
    /// </remarks>
    public class MsgReportView : ICustomMsgReportView, IMsgReportView
    {
        /// <summary>
        /// Every method takes SyncObj first and then MsgReporter.Instance.SyncObj. Keep that order
        /// in all three places, or two threads can deadlock.
        /// </summary>
        private static readonly object SyncObj = new object();

        private static ICustomMsgReportView instance;

        private readonly Control uiInvoker;

        /// <summary>
        /// Occurs when Init is called successfully or uninit has been called.
        /// </summary>
        public static event EventHandler InstanceChanged;

        /// <summary>
        /// Occurs when a no block progress should be shown.
        /// </summary>
        public event EventHandler<MsgProgressEventArgs> NoBlockStarted;

        /// <summary>
        /// Occurs when a user custom progress should be shown.
        /// </summary>
        public event EventHandler<MsgProgressEventArgs> UserCustomStarted;

        /// <summary>
        /// Constructs an instance.
        /// </summary>
        public MsgReportView()
        {
            // HandleDestroyed is attached before the handle is created, so the handle's teardown
            // always reaches OnInvokerHandleDestroyed. uiInvoker is the owner passed to the ask
            // and progress forms.
            uiInvoker = new Control();
            uiInvoker.HandleDestroyed += OnInvokerHandleDestroyed;

            uiInvoker.CreateControl();
        }

        /// <summary>
        /// Gets the ICustomMsgReportView instance.
        /// </summary>
        public static ICustomMsgReportView Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Gets The interface to use to marshal execution of a delegate.
        /// </summary>
        public ISynchronizeInvoke UInvoker
        {
            get { return uiInvoker; }
        }

        /// <summary>
        /// Sets the ICustomMsgReportView instance.
        /// </summary>
        /// <param name="workView">
        /// The work view.
        /// </param>
        /// <returns>
        /// if it returns true, it means the instance is available for next operation.
        /// </returns>
        public static bool Init(ICustomMsgReportView workView)
        {
            // A null view is rejected without touching instance or MsgReporter.
            if (null == workView)
            {
                return false;
            }

            ICustomMsgReportView oldView = null;
            bool needRaiseEvent = false;
            lock (SyncObj)
            {
                // InstanceChanged is raised only when the instance really changes.
                if (!ReferenceEquals(workView, instance))
                {
                    needRaiseEvent = true;
                    oldView = instance;
                    instance = workView;
                }

                lock (MsgReporter.Instance.SyncObj)
                {
                    // If the reporter already uses this view, it returns true without
                    // re-initialising. This return also skips InstanceChanged even when instance
                    // was replaced just above.
                    if (ReferenceEquals(MsgReporter.Instance.View, workView))
                    {
                        return true;
                    }
                    // The old view is uninitialised before Init. If Init fails, instance is rolled
                    // back and no event is raised, but MsgReporter is left without a view.
                    MsgReporter.Instance.Uninit();
                    if (!MsgReporter.Instance.Init(workView))
                    {
                        instance = oldView;
                        needRaiseEvent = false;
                        return false;
                    }
                }
            }

            // Raised outside both locks, so handlers run without holding SyncObj.
            if (needRaiseEvent)
            {
                DelegateHelper.RaiseEvent(InstanceChanged, workView);
            }
            return true;
        }

        /// <summary>
        /// Clears ICustomMsgReportView .
        /// </summary>
        public static void Uninit()
        {
            bool needRaiseEvent = false;
            lock (SyncObj)
            {
                if (null == instance)
                {
                    return;
                }

                lock (MsgReporter.Instance.SyncObj)
                {
                    // Only uninitialises the reporter while it still uses this instance. A view
                    // set on MsgReporter by other means is left alone.
                    if (ReferenceEquals(MsgReporter.Instance.View, instance))
                    {
                        MsgReporter.Instance.Uninit();
                    }
                }

                needRaiseEvent = true;
                instance = null;
            }
            if (needRaiseEvent)
            {
                DelegateHelper.RaiseEvent(InstanceChanged, null);
            }
        }

        /// <summary>
        /// Shows a question that requires user select an option.
        /// </summary>
        /// <param name="model">
        /// The model to use.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// The model is null.
        /// </exception>
        public AskResult Ask(IMsgAskModel model)
        {
            if (null == model)
            {
                throw new System.ArgumentNullException("model");
            }
            return OnShowAsk(model);
        }

        /// <summary>
        /// Shows a message to tell a result.
        /// </summary>
        /// <param name="model">
        /// The model to use.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// The model is null.
        /// </exception>
        public void ShowTip(IMsgReportModel model)
        {
            // The null check lives in OnShowTip. An override must keep it to honour the documented
            // ArgumentNullException.
            OnShowTip(model);
        }

        /// <summary>
        /// Shows a no block progress.
        /// </summary>
        /// <param name="model">
        /// The model to use.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// The model is null.
        /// </exception>
        public void ShowNoBlockModel(IMsgProgressModel model)
        {
            if (null == model)
            {
                throw new System.ArgumentNullException("model");
            }
            OnShowNoBlockProgress(model);
        }

        /// <summary>
        /// Shows a block progress.
        /// </summary>
        /// <param name="model">
        /// The model to use.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// The model is null.
        /// </exception>
        public void ShowDialogModel(IMsgProgressModel model)
        {
            if (null == model)
            {
                throw new System.ArgumentNullException("model");
            }
            OnShowDialogProgress(model);
        }

        /// <summary>
        /// Shows a user custom progress.
        /// </summary>
        /// <param name="model">
        /// The model to use.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// The model is null.
        /// </exception>
        public void ShowUserCustomModel(IMsgProgressModel model)
        {
            if (null == model)
            {
                throw new System.ArgumentNullException("model");
            }
            OnShowUserCustomProgress(model);
        }

        /// <summary>
        /// Called when the uiInvoker is destroyed.
        /// </summary>
        /// <param name="sender">
        /// E.
        /// </param>
        /// <param name="e">
        /// E.
        /// </param>
        protected virtual void OnInvokerHandleDestroyed(object sender, System.EventArgs e)
        {
            bool needRaiseEvent = false;
            lock (SyncObj)
            {
                // When this view's handle is destroyed, both the static instance and the reporter
                // drop it, but only if they still point at this object.
                if (ReferenceEquals(this, instance))
                {
                    needRaiseEvent = true;
                    instance = null;
                }

                lock (MsgReporter.Instance.SyncObj)
                {
                    if (ReferenceEquals(MsgReporter.Instance.View, this))
                    {
                        MsgReporter.Instance.Uninit();
                    }
                }
            }
            if (needRaiseEvent)
            {
                DelegateHelper.RaiseEvent(InstanceChanged, null);
            }
        }

        /// <summary>
        /// Shows ask.
        /// </summary>
        /// <param name="ask">
        /// The ask.
        /// </param>
        /// <returns>
        /// The user selected answer.
        /// </returns>
        protected virtual AskResult OnShowAsk(IMsgAskModel ask)
        {
            using (CommonAskForm form = new CommonAskForm())
            {
                // The form is disposed after the answer is returned. The call blocks until the
                // user answers.
                return form.Show(uiInvoker, ask);
            }
        }

        /// <summary>
        /// Shows tip.
        /// </summary>
        /// <param name="model">
        /// The model to show.
        /// </param>
        protected virtual void OnShowTip(IMsgReportModel model)
        {
            if (null == model)
            {
                throw new System.ArgumentNullException("model");
            }
            MRMsgTipsHelp.Instance.ShowTipsAtCursor(model.Msg);
        }

        /// <summary>
        /// Shows no block progress.
        /// </summary>
        /// <param name="model">
        /// The progress to show.
        /// </param>
        protected virtual void OnShowNoBlockProgress(IMsgProgressModel model)
        {
            // This class draws nothing itself for a no-block progress. Only NoBlockStarted
            // subscribers show it.
            DelegateHelper.RaiseEvent(NoBlockStarted, this, new MsgProgressEventArgs(model));
        }

        /// <summary>
        /// Shows user custom progress.
        /// </summary>
        /// <param name="model">
        /// The progress to show.
        /// </param>
        protected virtual void OnShowUserCustomProgress(IMsgProgressModel model)
        {
            // Like the no-block case, only UserCustomStarted subscribers display anything.
            DelegateHelper.RaiseEvent(UserCustomStarted, this, new MsgProgressEventArgs(model));
        }

        /// <summary>
        /// Shows dialog progress.
        /// </summary>
        /// <param name="model">
        /// The progress to show.
        /// </param>
        protected virtual void OnShowDialogProgress(IMsgProgressModel model)
        {
            using (CommonProgressForm form = new CommonProgressForm())
            {
                form.Show(uiInvoker, model);
            }
        }
    }

    /// <summary>
    /// The event args for no block progress.
    /// </summary>
    public class MsgProgressEventArgs : System.EventArgs
    {
        /// <summary>
        /// Constructs an instance.
        /// </summary>
        /// <param name="model">
        /// The model to use.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// The model is null.
        /// </exception>
        public MsgProgressEventArgs(IMsgProgressModel model)
        {
            if (null == model)
            {
                throw new System.ArgumentNullException("model");
            }
            // Model is never null once constructed.
            Model = model;
        }

        /// <summary>
        /// The model to use.
        /// </summary>
        public IMsgProgressModel Model { get; private set; }
    }
}
