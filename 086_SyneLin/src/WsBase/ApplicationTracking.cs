/*
 * Sends usage analytics to the Google Analytics Measurement Protocol endpoint without blocking the
 * caller. The ApplicationTracking constructor reads license values from the shared CI.Common.DE
 * data store and tags diagnostics with a license edition. It then builds a GoogleAnalytics sender
 * that uses the license identifier as its client id. TrackApp and TrackEvent each queue a
 * background task that checks network availability, adds the major.minor assembly version, posts
 * through the ITrack sender and discards any failure. GoogleAnalytics posts one form-encoded
 * request per call with a fresh HttpClient and reports the OS version from WMI or from the
 * environment.
 */
using System;
using System.Threading.Tasks;
using System.Net.NetworkInformation;
using System.Net.Http;
using System.Reflection;
using PrideZa.Diagnostics;
using Common;
using CI.Common;
using System.Threading;
using System.Collections.Generic;

namespace SyneLin.WsBase
{
    public class ApplicationTracking
    {
        /// <summary>
        /// Sender used by both background tracking paths; it is set once, in the constructor.
        /// </summary>
        private readonly ITrack track;

        public ApplicationTracking(string trackingId = "UA-000000000-0")
        {
            // A missing key leaves its output null, which the checks below treat as not set.
            object objIndividual = null;
            string indentific;
            object objIsTrial;
            object objEducationLicense;
            CI.Common.DE.Instance.Data.TryGetValue((ushort)DEItm.iLicIndentific, out objIndividual);
            CI.Common.DE.Instance.Data.TryGetValue((ushort)DEItm.iLicIsTrial, out objIsTrial);
            CI.Common.DE.Instance.Data.TryGetValue((ushort)DEItm.iLicIsEducationLicense, out objEducationLicense);
            
            // Any non-string identifier, including a missing one, gives the client id "-1", so all
            // such installs report under one id.
            if(objIndividual is string) 
                indentific = objIndividual as string;
            else
                indentific = "-1";

            // Convert.ToBoolean accepts a stored bool or a parsable string such as "True"; null
            // counts as false.
            var isEducationLicense = (objEducationLicense == null) ?  false : Convert.ToBoolean(objEducationLicense);
            var isTrial = (objIsTrial == null) ? false : Convert.ToBoolean(objIsTrial);
            // Trial wins over education: with both flags true the tag is the trial type, and with
            // neither flag set it stays paid.
            var licenseEditionType = Constants.IdeaLicenseEditionTypePaid;
            if(isTrial)
                licenseEditionType = Constants.IdeaLicenseEditionTypeTrial;
            else if (isEducationLicense)
                licenseEditionType = Constants.IdeaLicenseEditionTypeEducation;

            // Set before the tracker exists, so diagnostics carry the edition even if tracking
            // never sends anything.
            IdeaDiagnostics.SetGlobalScopeTag(Constants.IdeaLicenseEditionSentryTagName, licenseEditionType);

            track = new GoogleAnalytics(trackingId, indentific);
        }

        public void TrackApp(string appname)
        {
            // A null or empty name is reported as "Unknown", so TrackApplication's empty-name
            // check never rejects it.
            if (String.IsNullOrEmpty(appname))
            {
                appname = "Unknown";
            }
            // Returns at once; the request runs on a background task.
            DoAppTracking(appname);
        }

        public void TrackEvent(string category, string action, string label)
        {
            // Unlike TrackApp, nothing is substituted here; an empty category or action makes the
            // sender throw inside the task, where the exception is swallowed.
            DoEventTracking(category, action, label);
        }

        private void DoAppTracking(string appname)
        {
            var appCultureCode = Thread.CurrentThread.CurrentUICulture.Name;
            Task.Factory.StartNew(() =>
            {
                 try
                 {
                    // With no network interface up, the hit is skipped rather than queued for
                    // later.
                    if (NetworkInterface.GetIsNetworkAvailable())
                    {
                        // The lowercased name is sent as both the app name and the screen name, so
                        // "Editor" and "editor" report the same.
                        appname = appname.ToLower();

                        var ver = Assembly.GetExecutingAssembly().GetName().Version;
                        appCultureCode = appCultureCode.Replace("-", "%2D");

                        var verstring = $"{ver.Major}.{ver.Minor}";
                        // Waiting keeps send errors inside this try; Wait wraps them in
                        // AggregateException, which the catch also absorbs.
                        this.track.TrackApplication(appname, appname, verstring).Wait();
                    }
                }
                catch (Exception)
                {                            // No analytics      
                }
            });
        }

        private void DoEventTracking(string category, string action, string label)
        {
            var appCultureCode = Thread.CurrentThread.CurrentUICulture.Name;
            Task.Factory.StartNew(() =>
            {
                 try
                 {
                    if (NetworkInterface.GetIsNetworkAvailable())
                    {
                        var ver = Assembly.GetExecutingAssembly().GetName().Version;
                        appCultureCode = appCultureCode.Replace("-", "%2D");
                        // Appends the version to the label, so "Export" becomes "Export Version
                        // 4.2"; a null label becomes " Version 4.2", so events from here always
                        // carry an el field.
                        label += $" Version {ver.Major}.{ver.Minor}";

                        this.track.TrackEvent(category, action, label).Wait();
                    }
                }
                catch (Exception)
                {                            // No analytics      
                }
            });
        }
    }

    /// <summary>
    /// Measurement Protocol client; each call builds its own form and HttpClient, so an instance
    /// holds only the ids and no connection state.
    /// </summary>
    internal class GoogleAnalytics : ITrack
    {
        /// <summary>
        /// Both hit types post to this one collection endpoint.
        /// </summary>
        private readonly string endpoint = "https://www.google-analytics.com/collect";
        private readonly string googleTrackingId;
        private readonly string googleClientId;
        /// <summary>
        /// Protocol version, sent as the "v" field with every hit.
        /// </summary>
        private readonly string googleVersion = "1";

        public GoogleAnalytics(string trackingId, string clientId)
        {
            this.googleTrackingId = trackingId;
            this.googleClientId = clientId;
        }

        async Task<HttpResponseMessage> ITrack.TrackEvent(string category, string action, string label)
        {
            // ArgumentNullException is thrown for empty strings as well as null; only label is
            // optional.
            if (string.IsNullOrEmpty(category))
            {
                throw new ArgumentNullException(nameof(category));
            }
            if (string.IsNullOrEmpty(action))
            {
                throw new ArgumentNullException(nameof(action));
            }
            using (var httpClient = new HttpClient())
            {
                // Field names follow the Measurement Protocol: t selects the hit type, ec and ea
                // carry the category and action, and ua holds the OS string from GetOsVer, such as
                // "Windows/10.0.19045".
                var formContent = new List<KeyValuePair<string, string>>()
                {
                    new KeyValuePair<string,string>("v", this.googleVersion),
                    new KeyValuePair<string, string>("tid", this.googleTrackingId),
                    new KeyValuePair<string, string>("cid",this.googleClientId),
                    new KeyValuePair<string, string>("t","event"),
                    new KeyValuePair<string, string>("ec", category),
                    new KeyValuePair<string, string>("ea", action),
                    new KeyValuePair<string, string>("ua", GetOsVer()),
                };
                //optional props   
                if (label != null)
                {
                    // el is added whenever label is non-null, so an empty label is still sent.
                    formContent.Add(new KeyValuePair<string, string>("el", label));
                }

                // ConfigureAwait(false) frees the continuation from the captured context, so the
                // blocking Wait in ApplicationTracking does not stall it; the HttpClient is
                // disposed after the response arrives.
                return await httpClient.PostAsync(this.endpoint, new FormUrlEncodedContent(formContent)).ConfigureAwait(false);
            }
        }

        async Task<HttpResponseMessage> ITrack.TrackApplication(string appName, string screenView, string appVer)
        {
            // All three values are required; ApplicationTracking passes the same lowercased name
            // as both appName and screenView.
            if (string.IsNullOrEmpty(appName))
            {
                throw new ArgumentNullException(nameof(appName));
            }
            if (string.IsNullOrEmpty(screenView))
            {
                throw new ArgumentNullException(nameof(screenView));
            }
            if (string.IsNullOrEmpty(appVer))
            {
                throw new ArgumentNullException(nameof(appVer));
            }
            using (var httpClient = new HttpClient())
            {
                // Screenview hit: an and av name the app and its version, and cd names the screen,
                // which here equals the app name.
                var formContent = new List<KeyValuePair<string, string>>()
                {
                    new KeyValuePair<string,string>("v", this.googleVersion),
                    new KeyValuePair<string, string>("tid", this.googleTrackingId),
                    new KeyValuePair<string, string>("cid",this.googleClientId),
                    new KeyValuePair<string, string>("t", "screenview"),
                    new KeyValuePair<string, string>("an", appName),
                    new KeyValuePair<string, string>("av", appVer),
                    new KeyValuePair<string, string>("cd", screenView),
                    new KeyValuePair<string, string>("ua", GetOsVer()),
                };
                return await httpClient.PostAsync(this.endpoint, new FormUrlEncodedContent(formContent)).ConfigureAwait(false);
            }
        }

        #region OS verison
        /// <summary>
        /// Returns the first non-null instance of the given WMI class, or null when there is none.
        /// </summary>
        private static System.Management.ManagementObject GetMngObj(string className)
        {
            using (var objCls = new System.Management.ManagementClass(className))
            {
                foreach (System.Management.ManagementObject obj in objCls.GetInstances())
                {
                    using (obj)
                    {
                        if (obj != null)
                        {
                            return obj;
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Produces "Windows/" plus a version, preferring the Version property of WMI's
        /// Win32_OperatingSystem and falling back to Environment.OSVersion when WMI yields no
        /// instance.
        /// </summary>
        public static string GetOsVer()
        {
            try
            {

                using (var osManObj = GetMngObj("Win32_OperatingSystem"))
                {

                    return osManObj == null
                        ? string.Format("Windows/{0}", System.Environment.OSVersion.Version)
                        : string.Format("Windows/{0}", osManObj["Version"]);

                }
            }
            catch (Exception)
            {
                // Any WMI failure, such as access denied or a missing provider, lands here and
                // yields the environment's version instead.
                return string.Format("Windows/{0}", System.Environment.OSVersion.Version);
            }
        }
        #endregion
    }
}
