using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Media;
using Android.Views.InputMethods;
using Android.Widget;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Telephony;
using Android.Views;
using Android.Webkit;
using Com.AdColony.AdColonyAdDetail;
using Java.Lang;
using Java.Interop;
using System.Net.Http;
using Xamarin.Essentials;
using Android.Net;

#if USE_IRONSOURCE
	using Com.Ironsource.Mediationsdk.Logger;
	using Com.Ironsource.Mediationsdk;
	using Com.Ironsource.Mediationsdk.Adunit.Adapter.Utility;
	using Com.Ironsource.Mediationsdk.Model;
	using Com.Ironsource.Mediationsdk.Sdk;
#endif

namespace SymeLio
{
	public partial class MainActivity : AppCompatActivity
	{

		public sealed partial class InJavaScriptLocalObj : Java.Lang.Object
		{

			[Export]
			[JavascriptInterface]
			public void showDrama(string dramaLink, string channelType)
			{
				if (channelType != "")
				{
					main.ChannelType = channelType;
				}

				if (main.ChannelType.IndexOf("taijumi") > -1)
				{
					webview.Post(() =>
					{
						main.currentDrama = new Drama();
						main.ChannelType = "taijumiPage";
						main.DramaPage = dramaLink;
						main.MustShowLoading(true);
						main.GetTaijumiDramaPage(main.DramaPage, "", true);
					});
				}
				else if (main.ChannelType.IndexOf(DramaConfig.Youtube.channelType) > -1)
				{
					webview.Post(() =>
					{
						main.currentDrama = new Drama();
						main.ChannelType = DramaConfig.Youtube.ListPageType;
						main.DramaPage = dramaLink;
						main.MustShowLoading(true);
						main.GetYoutubeListVideo(main.DramaPage, true);
					});
				}
				else if (main.ChannelType.IndexOf(DramaConfig.ChinaqTV.channelType) > -1)
				{
					webview.Post(() =>
					{
						main.currentDrama = new Drama();
						main.ChannelType = DramaConfig.ChinaqTV.channelPageType;
						main.DramaPage = dramaLink;
						main.MustShowLoading(true);
						main.GetChinaqTVDramaPage(main.DramaPage, true);
					});
				}
				else if (main.ChannelType.IndexOf(DramaConfig.GimyTV.channelType) > -1)
				{
					webview.Post(() =>
					{
						main.currentDrama = new Drama();
						main.ChannelType = DramaConfig.GimyTV.DramaPageType;
						main.DramaPage = dramaLink;
						main.MustShowLoading(true);
						main.GetGimyTVDramaPage(main.DramaPage, "", true);
					});
				}
				else if (main.ChannelType.IndexOf(DramaConfig.Maple8.channelType) > -1)
				{
					webview.Post(() =>
					{
						main.ChannelType = DramaConfig.Maple8.DramaPageType;
						main.DramaPage = dramaLink;
						main.MustShowLoading(true);
						main.Get8mapleDramaPage(main.DramaPage, true);
					});
				}
				else if (main.ChannelType.IndexOf(DramaConfig.BigDramas.channelType) > -1)
				{
					webview.Post(() =>
					{
						main.currentDrama = new Drama();
						main.ChannelType = DramaConfig.BigDramas.DramaPageType;
						main.DramaPage = dramaLink;
						main.MustShowLoading(true);
						main.GetBigDramasDramaPage(main.DramaPage, true);
					});
				}
				else if (main.ChannelType.IndexOf(DramaConfig.have8tv.channelType) > -1)
				{
					webview.Post(() =>
					{
						main.currentDrama = new Drama();
						main.ChannelType = DramaConfig.have8tv.channelDramaPageType;
						main.DramaPage = dramaLink;
						main.MustShowLoading(true);
						main.GetHaveTVDramaPage(main.DramaPage, true);
					});
				}
				else if (main.ChannelType.IndexOf(DramaConfig.riju97.channelType) > -1)
				{
					webview.Post(() =>
					{
						main.currentDrama = new Drama();
						main.ChannelType = DramaConfig.riju97.DramaPageType;
						main.DramaPage = dramaLink;
						main.MustShowLoading(true);
						main.GetRiju97DramaPage(main.DramaPage, true);
					});
				}
				else if (main.ChannelType.IndexOf(DramaConfig.duonaolive.channelType) > -1)
				{
					webview.Post(() =>
					{
						main.currentDrama = new Drama();
						main.ChannelType = DramaConfig.duonaolive.DramaPageType;
						main.DramaPage = dramaLink;
						main.MustShowLoading(true);
						main.GetDuonaoDramaPage(main.DramaPage, true);
					});
				}
				else if (main.ChannelType.IndexOf(DramaConfig.Mihan.channelType) > -1)
				{
					webview.Post(() =>
					{
						main.currentDrama = new Drama();
						main.ChannelType = DramaConfig.Mihan.DramaPageType;
						main.DramaPage = dramaLink;
						main.MustShowLoading(true);
						main.GetMihanDramaPage(main.DramaPage, true);
					});
				}
				else if (main.ChannelType.IndexOf(DramaConfig.donaotv.channelType) > -1)
				{
					webview.Post(() =>
					{
						main.currentDrama = new Drama();
						main.ChannelType = DramaConfig.donaotv.DramaPageType;
						main.DramaPage = dramaLink;
						main.MustShowLoading(true);
						main.GetDonaoTVDramaPage(main.DramaPage, true);
					});
				}
				else if (main.ChannelType.IndexOf(DramaConfig.momovodtv.channelType) > -1)
				{
					webview.Post(() =>
					{
						main.currentDrama = new Drama();
						main.ChannelType = DramaConfig.momovodtv.DramaPageType;
						main.DramaPage = dramaLink;
						main.MustShowLoading(true);
						main.GetMomovodTVDramaPage(main.DramaPage, true);
					});
				}
				else if (main.ChannelType.IndexOf(DramaConfig.olevod.channelType) > -1)
				{
					webview.Post(() =>
					{
						main.currentDrama = new Drama();
						main.ChannelType = DramaConfig.olevod.DramaPageType;
						main.DramaPage = dramaLink;
						main.MustShowLoading(true);
						main.GetOlevodDramaPage(main.DramaPage, true);
					});
				}
				else if (main.ChannelType.IndexOf(DramaConfig.TangrenjieTV.channelType) > -1)
				{
					webview.Post(() =>
					{
						main.currentDrama = new Drama();
						main.ChannelType = DramaConfig.TangrenjieTV.DramaPageType;
						main.DramaPage = dramaLink;
						main.MustShowLoading(true);
						main.GetTangrenjieDramaPage(main.DramaPage, true);
					});
				}
				else if (main.ChannelType.IndexOf(DramaConfig.tokensite.channelType) > -1)
				{
					webview.Post(() =>
					{
						main.currentDrama = new Drama();
						main.ChannelType = DramaConfig.tokensite.DramaPageType;
						main.DramaPage = dramaLink;
						main.MustShowLoading(true);
						main.GetTokensiteDramaPage(main.DramaPage, true);
					});
				}
				else if (main.ChannelType.IndexOf(DramaConfig.DramaCool.channelType) > -1)
				{
					webview.Post(() =>
					{
						main.currentDrama = new Drama();
						main.ChannelType = DramaConfig.DramaCool.DramaPageType;
						main.DramaPage = dramaLink;
						main.MustShowLoading(true);
						if (main.DramaPage.IndexOf(DramaConfig.DramaCool.newDomainURL) > -1)
						{
							main.GetDramaCool9DramaPage(main.DramaPage, true);
						}
						else
						{
							main.GetDramaCoolDramaPage(main.DramaPage, true);
						}
					});
				}
				else if (main.ChannelType.IndexOf(DramaConfig.AnimeDao.channelType) > -1)
				{
					webview.Post(() =>
					{
						main.currentDrama = new Drama();
						main.ChannelType = DramaConfig.AnimeDao.DramaPageType;
						main.DramaPage = dramaLink;
						main.MustShowLoading(true);
						main.GetAnimeDaoDramaPage(main.DramaPage, true);
					});
				}
				else if (main.ChannelType.IndexOf(DramaConfig.DubbedAnime.channelType) > -1)
				{
					webview.Post(() =>
					{
						main.currentDrama = new Drama();
						main.ChannelType = DramaConfig.DubbedAnime.DramaPageType;
						main.DramaPage = dramaLink;
						main.MustShowLoading(true);
						main.GetDubbedAnimeDramaPage(main.DramaPage, true);
					});
				}
				else if (main.ChannelType.IndexOf(DramaConfig.Anihdplay.channelType) > -1)
				{
					webview.Post(() =>
					{
						main.currentDrama = new Drama();
						main.ChannelType = DramaConfig.Anihdplay.DramaPageType;
						main.DramaPage = dramaLink;
						main.MustShowLoading(true);
						main.GetAnihdplayDramaPage(main.DramaPage, true);
					});
				}
				else if (main.ChannelType.IndexOf(DramaConfig.GimyVod.channelType) > -1)
				{
					webview.Post(() =>
					{
						main.currentDrama = new Drama();
						main.ChannelType = DramaConfig.GimyVod.DramaPageType;
						main.DramaPage = dramaLink;
						main.MustShowLoading(true);
						main.GetGimyVodDramaPage(main.DramaPage, true);
					});
				}
				else if (main.ChannelType.IndexOf(DramaConfig.kantv.channelType) > -1)
				{
					webview.Post(() =>
					{
						main.currentDrama = new Drama();
						main.ChannelType = DramaConfig.kantv.DramaPageType;
						main.DramaPage = dramaLink;
						main.MustShowLoading(true);
						main.GetKantvDramaPage(main.DramaPage, true);
					});

				}
				else if (main.ChannelType.IndexOf(DramaConfig.duboku.channelType) > -1)
				{
					webview.Post(() =>
					{
						main.currentDrama = new Drama();
						main.ChannelType = DramaConfig.duboku.DramaPageType;
						main.DramaPage = dramaLink;
						main.MustShowLoading(true);
						main.GetDubokuDramaPage(main.DramaPage, true);
					});

				}
				else if (main.ChannelType.IndexOf(DramaConfig.SelfHost.channelType) > -1)
				{
					webview.Post(() =>
					{
						main.currentDrama = new Drama();
						main.ChannelType = DramaConfig.SelfHost.DramaPageType;
						main.DramaPage = dramaLink;
						main.MustShowLoading(true);
						main.GetSelfHostDramaPage(main.DramaPage, true);
					});
				}
			}

			[Export]
			[JavascriptInterface]
			public void changeResolution(int dialogLength, int quality)
			{
				webview.Post(async () =>
				{
					int x1 = main.DeviceWidth / 2;
					int centerY = main.DeviceHeight / 2;
					int y1 = centerY - 100;

					if (dialogLength == 3)
					{
						main.hasCaption = true;
						main.ShowYoutubeControls(true);
						y1 = centerY;
					}
					
					main.ClickScreenADB(x1, y1, 0);
					main.ClickScreenADB(x1, y1, 2);

					await Task.Delay(2000);
					main.ClickWebview(100, 100, 6);
				});
			}
		}

	}
}
