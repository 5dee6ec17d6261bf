/*
 * Sends the player back to a drama's episode list and lets a bare title become the current drama.
 * When a drama object is set, `GoBackToDramaPage` reloads it through `LoadDrama`. Otherwise it
 * maps `ChannelType` to one source's page loader and passes it the saved `DramaPage` link. The two
 * methods share `currentDrama`, `ChannelType`, `DramaPage`, `LastURL` and `webView` with the rest
 * of the partial class. Calling `SetCurrentDramaTitle` first makes `currentDrama` non-null, so a
 * later `GoBackToDramaPage` takes the reload path instead of the channel routing.
 */
using System;
using System.IO.Compression;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.App;
using Android.Webkit;
using Android.Widget;
using Android.Content.Res;
using Xamarin.Essentials;
using Com.IronSource.Adqualitysdk.Sdk;
using System.Threading.Tasks;
using Android.Views;
using Android.Net;
using Android.Content.PM;

namespace SymeLio
{
    public partial class MainActivity : AppCompatActivity
    {
        /// <summary>
        /// Returns from the player to the episode list of the current drama. When a drama is loaded
        /// it is reloaded directly; otherwise the channel type picks which source's page loader
        /// runs on the saved drama page link (DramaPage).
        /// </summary>
        public async void GoBackToDramaPage()
        {
            // `Replace` removes every occurrence of the marker, so "page#dialog" becomes "page". A
            // null `LastURL` would throw here, before anything else runs.
            LastURL = LastURL.Replace("#dialog", "");
            MustShowLoading(true);
            // The web view is emptied before any loader runs, so the previous page is gone while
            // the loading indicator shows.
            webView.LoadUrl("about:blank");
            // A loaded drama takes priority over the channel type; the channel branches run only
            // when `currentDrama` is null.
            if (currentDrama != null)
            {
                ResetVideoSource();
                // The saved watch time is emptied before the drama object is handed to
                // `LoadDrama`.
                currentDrama.lastWatchedTime = "";
                // The one-millisecond await makes the method yield once before `LoadDrama` runs,
                // so `GoBackToDramaPage` returns to its caller at this point. Because the method
                // is async void, an exception thrown after the await cannot be caught by the
                // caller.
                await Task.Delay(1);
                LoadDrama(currentDrama, false);
            }
            else if (ChannelType == DramaConfig.Youtube.ListPageType || ChannelType == DramaConfig.Youtube.channelType)
            {
                // Each branch accepts either the source's list or channel type or its page type,
                // and always stores the page type. A later call therefore still matches the same
                // branch.
                ChannelType = DramaConfig.Youtube.ListPageType;
                GetYoutubeListVideo(DramaPage, true);
            }
            else if (ChannelType == DramaConfig.Maple8.DramaPageType || ChannelType == DramaConfig.Maple8.channelType)
            {
                ChannelType = DramaConfig.Maple8.DramaPageType;
                Get8mapleDramaPage(DramaPage, true);
            }
            else if (ChannelType == "taijumi" || ChannelType == "taijumiPage")
            {
                // This source is matched on literal strings rather than `DramaConfig` fields.
                ChannelType = "taijumiPage";
                GetTaijumiDramaPage(DramaPage, "", true);
            }
            else if(ChannelType == DramaConfig.ChinaqTV.channelType || ChannelType == DramaConfig.ChinaqTV.channelPageType)
            {
                // The stored value is a literal, not `DramaConfig.ChinaqTV.channelPageType`. This
                // branch matches again on a later call only if that literal equals one of the two
                // compared fields.
                ChannelType = "chinaqtvPage";
                GetChinaqTVDramaPage(DramaPage, true);
            }
            else if (ChannelType == DramaConfig.GimyVod.channelType || ChannelType == DramaConfig.GimyVod.DramaPageType)
            {
                ChannelType = DramaConfig.GimyVod.DramaPageType;
                GetGimyVodDramaPage(DramaPage, true);
            }
            else if (ChannelType == DramaConfig.BigDramas.channelType || ChannelType == DramaConfig.BigDramas.DramaPageType)
            {
                ChannelType = DramaConfig.BigDramas.DramaPageType;
                GetBigDramasDramaPage(DramaPage, true);
            }
            else if (ChannelType == DramaConfig.have8tv.channelType || ChannelType == DramaConfig.have8tv.channelDramaPageType)
            {
                ChannelType = DramaConfig.have8tv.channelDramaPageType;
                GetHaveTVDramaPage(DramaPage, true);
            }
            else if (ChannelType == DramaConfig.riju97.channelType || ChannelType == DramaConfig.riju97.DramaPageType)
            {
                ChannelType = DramaConfig.riju97.DramaPageType;
                GetRiju97DramaPage(DramaPage, true);
            }
            else if (ChannelType == DramaConfig.duonaolive.channelType || ChannelType == DramaConfig.duonaolive.DramaPageType)
            {
                ChannelType = DramaConfig.duonaolive.DramaPageType;
                GetDuonaoDramaPage(DramaPage, true);
            }
            else if (ChannelType == DramaConfig.Mihan.channelType || ChannelType == DramaConfig.Mihan.DramaPageType)
            {
                ChannelType = DramaConfig.Mihan.DramaPageType;
                GetMihanDramaPage(DramaPage, true);
            }
            else if (ChannelType == DramaConfig.donaotv.channelType || ChannelType == DramaConfig.donaotv.DramaPageType)
            {
                ChannelType = DramaConfig.donaotv.DramaPageType;
                GetDonaoTVDramaPage(DramaPage, true);
            }
            else if (ChannelType == DramaConfig.momovodtv.channelType || ChannelType == DramaConfig.momovodtv.DramaPageType)
            {
                ChannelType = DramaConfig.momovodtv.DramaPageType;
                GetMomovodTVDramaPage(DramaPage, true);
            }
            else if (ChannelType == DramaConfig.olevod.channelType || ChannelType == DramaConfig.olevod.DramaPageType)
            {
                ChannelType = DramaConfig.olevod.DramaPageType;
                GetOlevodDramaPage(DramaPage, true);
            }
            else if (ChannelType == DramaConfig.TangrenjieTV.channelType || ChannelType == DramaConfig.TangrenjieTV.DramaPageType)
            {
                ChannelType = DramaConfig.TangrenjieTV.DramaPageType;
                GetTangrenjieDramaPage(DramaPage, true);
            }
            else if(ChannelType == DramaConfig.tokensite.channelType || ChannelType == DramaConfig.tokensite.DramaPageType)
            {
                ChannelType = DramaConfig.tokensite.DramaPageType;
                GetTokensiteDramaPage(DramaPage, true);
            }
            else if (ChannelType == DramaConfig.DramaCool.channelType || ChannelType == DramaConfig.DramaCool.DramaPageType)
            {
                ChannelType = DramaConfig.DramaCool.DramaPageType;
                // The loader is picked by where the link points. If `DramaPage` contains
                // `newDomainURL` anywhere, `IndexOf` returns 0 or more and the DramaCool9 loader
                // runs; otherwise it returns -1 and the older loader runs.
                if (DramaPage.IndexOf(DramaConfig.DramaCool.newDomainURL) > -1)
                {
                    // Unlike the other branches, both DramaCool loaders receive false as their
                    // second argument.
                    GetDramaCool9DramaPage(DramaPage, false);
                }
                else
                {
                    GetDramaCoolDramaPage(DramaPage, false);
                }
            }
            else if (ChannelType == DramaConfig.AnimeDao.channelType || ChannelType == DramaConfig.AnimeDao.DramaPageType)
            {
                ChannelType = DramaConfig.AnimeDao.DramaPageType;
                GetAnimeDaoDramaPage(DramaPage, true);
            }
            else if (ChannelType == DramaConfig.DubbedAnime.channelType || ChannelType == DramaConfig.DubbedAnime.DramaPageType)
            {
                ChannelType = DramaConfig.DubbedAnime.DramaPageType;
                GetDubbedAnimeDramaPage(DramaPage, true);
            }
            else if (ChannelType == DramaConfig.Anihdplay.channelType || ChannelType == DramaConfig.Anihdplay.DramaPageType)
            {
                ChannelType = DramaConfig.Anihdplay.DramaPageType;
                GetAnihdplayDramaPage(DramaPage, true);
            }
            else if (ChannelType == DramaConfig.kantv.channelType || ChannelType == DramaConfig.kantv.DramaPageType)
            {
                ChannelType = DramaConfig.kantv.DramaPageType;
                GetKantvDramaPage(DramaPage, true);
            }
            else if (ChannelType == DramaConfig.duboku.channelType || ChannelType == DramaConfig.duboku.DramaPageType)
            {
                ChannelType = DramaConfig.duboku.DramaPageType;
                GetDubokuDramaPage(DramaPage, true);
            }
            else if (ChannelType == DramaConfig.SelfHost.channelType || ChannelType == DramaConfig.SelfHost.DramaPageType)
            {
                ChannelType = DramaConfig.SelfHost.DramaPageType;
                // If `ChannelType` matches none of the compared values, no loader is called. The
                // method ends with the loading indicator requested and the web view blank.
                GetSelfHostDramaPage(DramaPage, true);
            }
        }

        /// <summary>
        /// Replaces any existing `currentDrama` with a new `Drama` that holds only the title and
        /// the episode, which defaults to an empty string. All other fields keep their defaults, so
        /// a later `GoBackToDramaPage` passes this minimal object to `LoadDrama`.
        /// </summary>
        public void SetCurrentDramaTitle(string title,string episode="")
        {
            currentDrama = new Drama();
            currentDrama.dramaTitle = title;
            currentDrama.dramaEpisode = episode;
        }
    }
}
