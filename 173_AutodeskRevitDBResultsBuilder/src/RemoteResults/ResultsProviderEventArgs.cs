using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.ResultsBuilder.RemoteResults
{
    /// <summary>
    /// This structure holds the information about message to display to the user.
    /// </summary>
    public struct ResultsProviderMessage
    {
        /// <summary>
        /// The message title.
        /// </summary>
        public String Title { get; set; }
        /// <summary>
        /// The message code,
        /// </summary>
        public Int64 Code { get; set; }
        /// <summary>
        /// The well-known error code.
        /// </summary>
        public ResultsProviderMessageCode MessageCode { get; set; }
        /// <summary>
        /// The message description.
        /// </summary>
        public String Description { get; set; }
        /// <summary>
        /// The type of the message.
        /// </summary>
        public ResultsProviderMessageType Type { get; set; }
        /// <summary>
        /// The message choice set.
        /// </summary>
        public ResultsProviderMessageOption Option { get; set; }
    }

    /// <summary>
    /// This structure holds the information about the progress of the session.
    /// </summary>
    public struct ResultsProviderProgress
    {
        /// <summary>
        /// The progress percentage.
        /// </summary>
        public Single Progress { get; set; }
        /// <summary>
        /// The load which is concerned by progress.
        /// </summary>
        public ResultsPackageDescriptor Descriptor { get; set; }
        /// <summary>
        /// The result package concerned by the progress.
        /// </summary>
        public ResultsPackage Package { get; set; }
    }

    /// <summary>
    /// This class represents the arguments passed to <see cref="ResultsProvidersEventsManager.ProviderEvent">ProviderEvent</see> event.
    /// </summary>
    public class ResultsProviderEventArgs : EventArgs
    {
        #region Members

        /// <summary>
        /// The five-argument constructor fills this field member by member. Because the property
        /// returns a copy of the struct, callers must assign a whole new ResultsProviderMessage to
        /// change it.
        /// </summary>
        ResultsProviderMessage message;

        #endregion

        #region Constructors

        /// <summary>
        /// Instantiates a new <see cref="ResultsProviderEventArgs"/> object.
        /// </summary>
        /// <remarks>
        /// The <see cref="ResultsProvidersEventsManager.ProviderEvent">ResultsProvidersEventsManager.ProviderEvent</see> notification method has no way to distinguish between result providers
        /// and modules involved in the same action. Results package UI uses the <see cref="ResultsProviderEventArgs.Providers">Providers</see>
        /// to resolve uncertainty.
        /// </remarks>
        /// <param name="type">It represents the provider event type of the <see cref="ResultsProviderEventArgs">ResultsProviderEventArgs</see> object. <see cref="ResultsProviderEventType">ResultsProviderEventType</see></param>
        /// <param name="controlType">It represents the control type of a provider method call.<see cref="ControlType">ControlType</see></param>
        /// <param name="providers">The collection of provider instances involved with the event.</param>
        public ResultsProviderEventArgs(ResultsProviderEventType type, ControlType controlType, List<IResultsProvider> providers)
        {
            // ProviderAction keeps its default here. The events manager reads ControlType from
            // these Begin/End arguments to decide whether to count them.
            Providers = providers;
            ControlType = controlType;
            Type = type;
        }

        /// <summary>
        /// Instantiates a new <see cref="ResultsProviderEventArgs"/> object.
        /// </summary>
        /// <remarks>
        /// The <see cref="ResultsProvidersEventsManager.ProviderEvent">ResultsProvidersEventsManager.ProviderEvent</see> notification method has no way to distinguish between result providers
        /// and modules involved in the same action. Results package UI uses the <see cref="ResultsProviderEventArgs.Providers">Providers</see>
        /// to resolve uncertainty.
        /// </remarks>
        /// <param name="type">It represents the provider event type of the <see cref="ResultsProviderEventArgs">ResultsProviderEventArgs</see> object. <see cref="ResultsProviderEventType">ResultsProviderEventType</see></param>
        /// <param name="providerAction">The provider public action to be notified.<see cref="ProviderAction">ProviderAction</see></param>
        /// <param name="providers">The collection of provider instances involved with the event.</param>
        public ResultsProviderEventArgs(ResultsProviderEventType type, ProviderAction providerAction, List<IResultsProvider> providers)
        {
            // ControlType keeps its default here, so the events manager counts this event as
            // asynchronous only if ControlType is later set to Async.
            Providers = providers;
            ProviderAction = providerAction;
            Type = type;
        }

        /// <summary>
        /// Instantiates a new <see cref="ResultsProviderEventArgs"/> object.
        /// </summary>
        /// <param name="messageType">The type of the message.<see cref="ResultsProviderMessageType">ResultsProviderMessageType</see></param>
        /// <param name="messageOption">The message options.<see cref="ResultsProviderMessageOption">ResultsProviderMessageOption</see></param>
        /// <param name="messageCode">The message code.<see cref="ResultsProviderMessageCode">ResultsProviderMessageCode</see></param>
        /// <param name="messageTitle">The message title.</param>
        /// <param name="messageDescription">The message descsription.</param>
        public ResultsProviderEventArgs(ResultsProviderMessageType messageType, ResultsProviderMessageOption messageOption, Int64 messageCode, String messageTitle, String messageDescription)
        {
            // Message events always get Type Message. ControlType keeps its default, Providers
            // stays null and MessageCode is not set, so handlers must not rely on any of them.
            Type = ResultsProviderEventType.Message;
            message = new ResultsProviderMessage();
            message.Code = messageCode;
            message.Title = messageTitle;
            message.Description = messageDescription;
            message.Option = messageOption;
            message.Type = messageType;
        }

        /// <summary>
        /// Instantiates a new <see cref="ResultsProviderEventArgs"/> object.
        /// </summary>
        /// <param name="message"> The message object.<see cref="ResultsProviderMessage">ResultsProviderMessage</see></param>
        public ResultsProviderEventArgs(ResultsProviderMessage message)
        {
            // The struct is copied in, so later changes to the caller's variable do not affect
            // this event.
            Type = ResultsProviderEventType.Message;
            this.message = message;
        }

        /// <summary>
        /// Instantiates a new <see cref="ResultsProviderEventArgs"/> object.
        /// </summary>
        /// <param name="progress"> The <see cref="ResultsProviderProgress">ResultsProviderProgress</see>object that describes the Provider progress.</param>
        public ResultsProviderEventArgs(ResultsProviderProgress progress)
        {
            // Progress events carry no provider list. Only the descriptor or package inside the
            // progress struct says what the progress refers to.
            Type = ResultsProviderEventType.Progress;
            Progress = progress;
        }

        #endregion

        #region Properties

        /// <summary>
        /// It returns the provider action (see: <see cref="ProviderAction">ProvederAction </see>) related with the provider event action.
        /// </summary>
        public ProviderAction ProviderAction { get; set; }

        /// <summary>
        /// It represents the control type of a provider method call. (see: <see cref="ControlType">ControlType</see>).
        /// </summary>
        public ControlType ControlType { get; set; }

        /// <summary>
        /// The collection of the provider instances which raise the event.
        /// </summary>
        /// <remarks> Used to resolve uncertainty with the Results process Manager.</remarks>
        public List<IResultsProvider> Providers { get; set; }

        /// <summary>
        /// It returns the provider event type (see: <see cref="ResultsProviderEventType">ResultsProviderEventType</see>).
        /// </summary>
        public ResultsProviderEventType Type{ get; set; }

        /// <summary>
        /// It returns the provider session progress (see: <see cref="ResultsProviderProgress">ResultsProviderProgress</see>).
        /// </summary>
        public ResultsProviderProgress Progress{ get; set; }
        /// <summary>
        /// It returns the provider session message (see: <see cref="ResultsProviderMessage">ResultsProviderMessage</see>).
        /// </summary>
        public ResultsProviderMessage Message
        {
            get { return message; }
            set { message = value; }
        }

        #endregion
    }
}
