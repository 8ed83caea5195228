/*
 * Loads a syndication feed and exposes its newest entries as NewsViewModel items through an
 * ObservableCollection that is the control's DataContext. Setting RssFeedUrl clears the collection
 * and starts a BackgroundWorker that runs CreateNews away from the UI thread. CreateNews downloads
 * the feed, orders entries newest first, decodes and shortens titles and summaries, and strips
 * link elements. The completion handler fills the collection only if the URL is still the current
 * one, so an earlier, slower request cannot overwrite a newer feed. A failure or a missing network
 * yields one placeholder item that carries the unavailable message.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.ServiceModel.Syndication;
using System.Text;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Xml;

using SyneLin.Controls.Properties;

namespace SyneLin.Controls
{
  public class NewsControl : Control
  {
    /// <summary>
    /// Loading starts only from this change callback, so setting the same URL again does not
    /// reload.
    /// </summary>
    public static readonly DependencyProperty RssFeedUrlProperty = DependencyProperty.Register("RssFeedUrl", typeof(string), typeof(NewsControl), new PropertyMetadata(OnRssFeedUrlChanged));

    private readonly ObservableCollection<NewsViewModel> news = new ObservableCollection<NewsViewModel>();

    static NewsControl()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(NewsControl), new FrameworkPropertyMetadata(typeof(NewsControl)));
    }

    public NewsControl()
    {
      // The collection object itself is the DataContext and is never replaced, only cleared and
      // refilled, so bindings to it stay valid.
      this.DataContext = news;
    }

    public string RssFeedUrl
    {
      get { return (string)GetValue(RssFeedUrlProperty); }
      set { SetValue(RssFeedUrlProperty, value); }
    }

    /// <summary>
    /// Blocks until the download finishes. It returns a list that is never null and holds either
    /// the feed items, possibly none, or a single placeholder.
    /// </summary>
    public static IEnumerable<NewsViewModel> CreateNews(IWebProxy webProxy, string url, int maxNumberOfNews = 10, int maxTitleLength = 55, int maxSummaryLength = 130)
    {
      var listOfNews = new List<NewsViewModel>();
      AddNews(webProxy, url, maxNumberOfNews, maxTitleLength, maxSummaryLength, listOfNews);
      return listOfNews;
    }

    private static void AddNews(IWebProxy webProxy, string url, int maxNumberOfNews, int maxTitleLength, int maxSummaryLength, ICollection<NewsViewModel> collection)
    {
      // With no network interface available, no request is made and only the placeholder is added.
      if (NetworkInterface.GetIsNetworkAvailable())
      {
        // Url may not be valid, so we can never be sure if succeeded. Must use try-catch.
        try
        {
          // Get information from the news URL.
          SyndicationFeed feed;

          using (var webClient = new WebClient())
          {
            webClient.Proxy = webProxy;
            webClient.Encoding = Encoding.UTF8;

            // Any download, XML or feed-format error here, or later in the loop, goes to the catch
            // below.
            string data = webClient.DownloadString(url);

            using (var stringReader = new StringReader(data))
            {
              using (XmlReader xmlReader = XmlReader.Create(stringReader))
              {
                feed = SyndicationFeed.Load(xmlReader);
              }
            }
          }
          // Add server news in reverse chronological order
          int count = 0;
          // Ordering newest first means that breaking at the limit keeps the most recent entries.
          foreach (SyndicationItem item in feed.Items.OrderByDescending((i) => i.PublishDate))
          {
            // An item without links gets a fixed fallback address.
            var uri = item.Links?.FirstOrDefault()?.Uri ?? new Uri("https://www.vendor.example/");

            var viewModel = new NewsViewModel
            {
              BaseUri = uri,
              Id = item.Id,
              PublishDate = item.PublishDate.Date,
              Title = HttpUtility.HtmlDecode(item.Title?.Text ?? string.Empty),
              Summary = HttpUtility.HtmlDecode(item.Summary?.Text ?? string.Empty)
            };

            // Process Title
            // --------------
            // if too long, trim it and add “...”
            if (viewModel.Title.Length > maxTitleLength)
            {
              viewModel.TitleTooltip = viewModel.Title;
              // With the default limit of 55, a 60-character title keeps its first 52 characters
              // plus "..." for a total of 55, and the full title moves to TitleTooltip.
              viewModel.Title = viewModel.Title.Substring(0, maxTitleLength - 3) + "...";
            }
            // HtmlDecode has already run, so this catches double-encoded ampersands. It runs after
            // trimming, so a shortened title can end a few characters under the limit.
            viewModel.Title = viewModel.Title.Replace("&amp;", "&");

            // Process Summary
            // ----------------
            // Remove all HTML tags, but not content.

            // Convert to string, because HTML may contain also tags
            viewModel.Summary = RemoveHtmlLinks(viewModel.Summary);

            // “&amp;”, make it as a normal text “&”.
            viewModel.Summary = viewModel.Summary.Replace("&amp;", "&");

            // “&#8230;”, make it as „…“.
            if (viewModel.Summary.IndexOf("&#8230;") > -1)
            {
              viewModel.Summary = viewModel.Summary.Replace("&#8230;", "...");
            }

            // If any text exists, remove “&#8211;”, replace it with “-“
            if (!string.IsNullOrEmpty(viewModel.Summary))
            {
              viewModel.Summary = viewModel.Summary.Replace("&#8211;", "-");
              viewModel.Summary = viewModel.Summary.Replace("&#160;", string.Empty);
            }

            // if too long, trim it and add “...”
            if (viewModel.Summary.Length > maxSummaryLength)
            {
              viewModel.SummaryTooltip = viewModel.Summary;
              // The summary limit comes from the caller: OnRssFeedUrlChanged passes 1000, so a
              // 1003-character summary becomes its first 997 characters plus "...".
              viewModel.Summary = viewModel.Summary.Substring(0, maxSummaryLength - 3) + "...";
            }

            collection.Add(viewModel);
            count++;
            // The check runs after each item is added, so a limit of zero or below never matches
            // and every item is kept.
            if (count == maxNumberOfNews)
            {
              break;
            }
          }
        }
        catch
        {
          // Exception happened, add “unavailable” Service News
          collection.Clear();
          var notAvailableNews = CreateUnavailableNews();
          collection.Add(notAvailableNews);
        }
      }
      else
      {
        // Network not available, add “unavailable” Service News
        var notAvailableNews = CreateUnavailableNews();
        collection.Add(notAvailableNews);
      }
    }

    private static NewsViewModel CreateUnavailableNews()
    {
      // Only the date and the localized message are set, and Title, Id and BaseUri stay null.
      return new NewsViewModel()
      {
        PublishDate = DateTime.Now,
        Summary = Properties.Resources.RssFeedUnavailable
      };
    }

    private static void OnRssFeedUrlChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      (d as NewsControl).OnRssFeedUrlChanged(e.NewValue as string);
    }

    /// <summary>
    /// Removes the first "&lt;a href" element up to and including its "&lt;/a&gt;", and returns
    /// true only when text remains after it, which tells RemoveHtmlLinks to search again. With no
    /// closing tag, or a closing tag at the very end, everything from the tag start is cut and
    /// false ends the loop. The match is exact and case-sensitive, and a string without a link is
    /// left unchanged.
    /// </summary>
    private static bool RemoveFirstHtmlLink(ref string s)
    {
      int tagStartPos = s.IndexOf("<a href");
      if (tagStartPos > -1)
      {
        const string linkClosure = "</a>";
        int tagEndPos = s.IndexOf(linkClosure, tagStartPos);
        if (tagEndPos < 0)
        {
          // no tag closure founded, unusual
          s = s.Substring(0, tagStartPos);
          return false;
        }
        tagEndPos = tagEndPos + linkClosure.Length;
        if (tagEndPos >= s.Length)
        {
          // the tag finishes the string, unusual
          s = s.Substring(0, tagStartPos);
          return false;
        }
        string s1 = s.Substring(0, tagStartPos);
        string s2 = s.Substring(tagEndPos, s.Length - tagEndPos);
        s = s1 + s2;
        return true;
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// Each pass that returns true has shortened the string, so the loop ends once no further link
    /// is found.
    /// </summary>
    private static string RemoveHtmlLinks(string s)
    {
      bool find = false;
      do
      {
        find = RemoveFirstHtmlLink(ref s);
      }
      while (find);
      return s;
    }

    private void OnRssFeedUrlChanged(string url)
    {
      // Cleared at once so the old entries disappear while the new feed loads.
      news.Clear();

      BackgroundWorker worker = new BackgroundWorker();

      IWebProxy webProxy = null;
      worker.DoWork += (sender, e) =>
      {
        e.Result = CreateNews(webProxy, url, 5, maxTitleLength: 55, maxSummaryLength: 1000);
      };

      // RunWorkerCompleted is raised on the thread that started the worker, here the UI thread, so
      // the bound collection is changed there.
      worker.RunWorkerCompleted += (sender, e) =>
      {
        // A newer URL was set while this download ran, and its own worker will fill the list, so
        // this result is dropped.
        if (url != RssFeedUrl)
        {
          return;
        }
        // If the URL went A, then B, then A again, both A workers pass the check, and clearing
        // here keeps the second one from duplicating the first one's entries.
        news.Clear();

        foreach (NewsViewModel item in e.Result as IEnumerable<NewsViewModel>)
        {
          news.Add(item);
        }
      };

      worker.RunWorkerAsync();
    }
  }
}
