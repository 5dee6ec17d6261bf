using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

namespace SymeLio
{
    public partial class MainActivity : AppCompatActivity
    {
        /// <summary>
        /// English phrase, then its zh_tr, zh_si and ja forms (null keeps the English). The labels
        /// that ChangeChannel handles in four languages (Home, Search, Setting, Channel Setting,
        /// Privacy Policy, Self Host Video/Guide, USA TV) must keep the forms its cases use.
        /// </summary>
        static readonly Dictionary<string, string[]> TranslatePhrases = new Dictionary<string, string[]>
        {
            { "Home", new[] { "主頁", "主页", "ホーム" } },
            { "Search", new[] { "搜尋", "搜寻", "検索" } },
            { "Setting", new[] { "設定", "设定", "設定" } },
            { "Channel Setting", new[] { "視頻設定", "视频设定", "チャンネル設定" } },
            { "Privacy Policy", new[] { "隱私政策", "隐私政策", "プライバシーポリシー" } },
            { "Self Host Video", new[] { "自存視頻", "自存视频", "自己ホストビデオ" } },
            { "Self Host Guide", new[] { "自存視頻指南", "自存视频指南", "自己ホストガイド" } },
            { "USA TV", new[] { "美國電視台", "美国电视台", null } },
            { "Screen Config", new[] { "屏幕設定", "屏幕设定", "画面設定" } },
            { "Blocker Config", new[] { "屏障設定", "屏障设定", "バリア設定" } },
            { "Screen Size", new[] { "屏幕大小", "屏幕大小", "画面サイズ" } },
            { "Disclaimer", new[] { "免責聲明", "免责声明", "免責事項" } },
            { "User Guide", new[] { "使用指南", "使用指南", "ユーザーガイド" } },
            { "Channel", new[] { "頻道", "频道", "チャンネル" } },
            { "Favourite", new[] { "收藏", "收藏", "お気に入り" } },
            { "About", new[] { "關於", "关于", "について" } },
            { "Live TV", new[] { "直播電視", "直播电视", "ライブテレビ" } },
            { "Reality Show", new[] { "綜藝", "综艺", "バラエティ" } },
            { "Taiwan News", new[] { "台灣新聞", "台湾新闻", "台湾ニュース" } },
            { "Taiwan TV", new[] { "台灣電視", "台湾电视", "台湾テレビ" } },
            { "Hong Kong TV", new[] { "香港電視", "香港电视", "香港テレビ" } },
            { "China TV", new[] { "中國電視", "中国电视", "中国テレビ" } },
            { "Japan TV", new[] { "日本電視", "日本电视", "日本テレビ" } },
            { "#TV#", new[] { "#電視#", "#电视#", "#テレビ#" } },
            { "#HDTV#", new[] { "#高清電視#", "#高清电视#", "#HDテレビ#" } },
            { "#Tablet#", new[] { "#平板#", "#平板#", "#タブレット#" } },
            { "#Mobile#", new[] { "#手機#", "#手机#", "#スマートフォン#" } },
            { "Device Type", new[] { "裝置類型", "装置类型", "デバイスタイプ" } },
            { "Language", new[] { "語言", "语言", "言語" } },
            { "Self Host URL", new[] { "自存網址", "自存网址", "自己ホストURL" } },
            { "Version", new[] { "版本", "版本", "バージョン" } },
            { "Viewed Drama", new[] { "看過的劇", "看过的剧", "視聴履歴" } },
            { "Viewed", new[] { "看過", "看过", "履歴" } },
            { "No Viewed Drama", new[] { "沒有看過的劇", "没有看过的剧", "視聴履歴なし" } },
            { "Add to Viewed Drama", new[] { "加到看過的劇", "加到看过的剧", "視聴履歴に追加" } },
            { "Added to Viewed Drama", new[] { "已加到看過的劇", "已加到看过的剧", "視聴履歴に追加しました" } },
            { "Already added to Viewed Drama", new[] { "已在看過的劇", "已在看过的剧", "すでに視聴履歴にあります" } },
            { "All Drama Listing Page", new[] { "全部劇集", "全部剧集", "ドラマ一覧" } },
            { "No Drama Available", new[] { "沒有劇集", "没有剧集", "ドラマがありません" } },
            { "No More Drama or Video", new[] { "沒有更多劇集或視頻", "没有更多剧集或视频", "これ以上ありません" } },
            { "Load More", new[] { "載入更多", "载入更多", "もっと見る" } },
            { "Search Page", new[] { "搜尋頁", "搜寻页", "検索ページ" } },
            { "Setting Page", new[] { "設定頁", "设定页", "設定ページ" } },
            { "Select Channel", new[] { "選擇頻道", "选择频道", "チャンネルを選択" } },
            { "Search Drama / Video", new[] { "搜尋劇集 / 視頻", "搜寻剧集 / 视频", "ドラマ / ビデオを検索" } },
            { "Search Keyword", new[] { "搜尋關鍵字", "搜寻关键字", "検索キーワード" } },
            { "Next Page", new[] { "下一頁", "下一页", "次のページ" } },
            { "Released", new[] { "上映", "上映", "公開" } },
            { "Starring", new[] { "主演", "主演", "出演" } },
            { "Select Episode", new[] { "選擇集數", "选择集数", "エピソードを選択" } },
            { "Select Video Source", new[] { "選擇視頻來源", "选择视频来源", "ビデオソースを選択" } },
            { "Playing", new[] { "正在播放", "正在播放", "再生中" } },
            { "Paused", new[] { "已暫停", "已暂停", "一時停止" } },
            { "Watch", new[] { "觀看", "观看", "視聴" } },
            { "Close", new[] { "關閉", "关闭", "閉じる" } },
            { "Drama Detail", new[] { "劇集詳情", "剧集详情", "ドラマ詳細" } },
            { "Delete", new[] { "刪除", "删除", "削除" } },
            { "Detail", new[] { "詳情", "详情", "詳細" } },
            { "Captions", new[] { "字幕", "字幕", "字幕" } },
            { "Quality", new[] { "畫質", "画质", "画質" } },
            { "Speed", new[] { "速度", "速度", "速度" } },
            { "Playback Setting", new[] { "播放設定", "播放设定", "再生設定" } },
            { "Video Setting", new[] { "影片設定", "影片设定", "ビデオ設定" } },
            { "Type", new[] { "類型", "类型", "タイプ" } },
            { "Year", new[] { "年份", "年份", "年" } },
            { "All", new[] { "全部", "全部", "すべて" } },
            { "Last Ep", new[] { "上一集", "上一集", "前へ" } },
            { "Next Ep", new[] { "下一集", "下一集", "次へ" } },
            { "Reload", new[] { "重新載入", "重新载入", "再読み込み" } },
            { "Seconds", new[] { "秒", "秒", "秒" } },
            { "Play/Pause", new[] { "播放/暫停", "播放/暂停", "再生/一時停止" } },
            { "Brightness", new[] { "亮度", "亮度", "明るさ" } },
            { "Volume", new[] { "音量", "音量", "音量" } },
            { "Source", new[] { "來源", "来源", "ソース" } },
            { "Move Left", new[] { "向左移", "向左移", "左へ" } },
            { "Move Right", new[] { "向右移", "向右移", "右へ" } },
            { "Move Up", new[] { "向上移", "向上移", "上へ" } },
            { "Move Down", new[] { "向下移", "向下移", "下へ" } },
            { "Move Up/Down", new[] { "上移/下移", "上移/下移", "上へ/下へ" } },
            { "On/Off Channel", new[] { "開/關頻道", "开/关频道", "チャンネルのオン/オフ" } },
            { "Width", new[] { "寬度", "宽度", "幅" } },
            { "Height", new[] { "高度", "高度", "高さ" } },
            { "Reset", new[] { "重設", "重设", "リセット" } },
            { "Load", new[] { "載入", "载入", "読み込み" } },
            { "Save", new[] { "儲存", "保存", "保存" } },
            { "OK", new[] { "確定", "确定", null } },
            { "Yes", new[] { "是", "是", "はい" } },
            { "No", new[] { "否", "否", "いいえ" } },
            { "No Record", new[] { "沒有記錄", "没有记录", "記録なし" } },
            { "Back Up", new[] { "備份", "备份", "バックアップ" } },
            { "Last Back Up", new[] { "上次備份", "上次备份", "前回のバックアップ" } },
            { "Restore", new[] { "還原", "还原", "復元" } },
            { "Are you sure to replace existing back up?", new[] { "確定要取代現有的備份嗎？", "确定要取代现有的备份吗？", "既存のバックアップを置き換えますか？" } },
            { "Are you sure to restore viewed drama back up?", new[] { "確定要還原看過的劇的備份嗎？", "确定要还原看过的剧的备份吗？", "視聴履歴のバックアップを復元しますか？" } },
            { "Viewed Drama Back Up Saved", new[] { "看過的劇已備份", "看过的剧已备份", "視聴履歴をバックアップしました" } },
            { "Error Saving Back Up", new[] { "備份失敗", "备份失败", "バックアップに失敗しました" } },
            { "Viewed Drama Restored", new[] { "看過的劇已還原", "看过的剧已还原", "視聴履歴を復元しました" } },
            { "Screen Config Saved", new[] { "屏幕設定已儲存", "屏幕设定已保存", "画面設定を保存しました" } },
            { "Screen Config Loaded", new[] { "屏幕設定已載入", "屏幕设定已载入", "画面設定を読み込みました" } },
            { "Blocker Config Saved", new[] { "屏障設定已儲存", "屏障设定已保存", "バリア設定を保存しました" } },
            { "Blocker Config Loaded", new[] { "屏障設定已載入", "屏障设定已载入", "バリア設定を読み込みました" } },
            { "Setting updated", new[] { "設定已更新", "设定已更新", "設定を更新しました" } },
            { "Next Episode", new[] { "下一集", "下一集", "次のエピソード" } },
            { "Last Episode", new[] { "上一集", "上一集", "前のエピソード" } },
            { "This is the last episode", new[] { "這是最後一集", "这是最后一集", "これが最終話です" } },
            { "No other video source", new[] { "沒有其他視頻來源", "没有其他视频来源", "他のビデオソースはありません" } },
            { "Newer version available. Please update.", new[] { "有新版本，請更新。", "有新版本，请更新。", "新しいバージョンがあります。更新してください。" } },
            { "Press Back again to exit app", new[] { "再按返回鍵離開", "再按返回键离开", "もう一度戻るを押すと終了します" } },
            { "Press Back again to show video list", new[] { "再按返回鍵顯示視頻列表", "再按返回键显示视频列表", "もう一度戻るを押すとビデオ一覧を表示します" } },
            { "Press Back again to go home", new[] { "再按返回鍵回主頁", "再按返回键回主页", "もう一度戻るを押すとホームに戻ります" } },
            { "Press left or right to switch channel", new[] { "按左或右切換頻道", "按左或右切换频道", "左右でチャンネルを切り替え" } },
        };

        /// <summary>
        /// Replaces the known English phrases in input, longest first so that "Channel Setting" is
        /// taken before "Channel" (the order rule of BlockerConfigTranslate). A phrase is replaced
        /// only as a whole word, not inside a longer name such as changeChannel, TVBS or
        /// Content-Type, so whole pages can be passed in. Language "en" gives the input back.
        /// </summary>
        public string Translate(string input)
        {
            int language = Language == "zh_tr" ? 0 : Language == "zh_si" ? 1 : Language == "ja" ? 2 : -1;
            if (language == -1 || string.IsNullOrEmpty(input))
            {
                return input;
            }

            foreach (var phrase in TranslatePhrases.OrderByDescending(p => p.Key.Length))
            {
                if (phrase.Value[language] != null && input.IndexOf(phrase.Key, StringComparison.Ordinal) > -1)
                {
                    input = Regex.Replace(input, "(?<![\\w-])" + Regex.Escape(phrase.Key) + "(?![\\w-])", phrase.Value[language]);
                }
            }
            return input;
        }

        /// <summary>
        /// Scheme and host of url without a trailing slash, e.g. "https://v.have8.tv/123/" gives
        /// "https://v.have8.tv", so that links starting with "/" can be appended to it.
        /// </summary>
        public string GetDomain(string url)
        {
            int hostStart = url.IndexOf("://") > -1 ? url.IndexOf("://") + 3 : 0;
            int pathStart = url.IndexOfAny(new[] { '/', '?', '#' }, hostStart);
            return pathStart == -1 ? url : url.Substring(0, pathStart);
        }

        /// <summary>
        /// Plays a live TV channel: its page is loaded in the WebView after the ad.
        /// </summary>
        public void LoadLiveTV(string url, string channel)
        {
            ChannelType = DramaConfig.LiveTV.channelType;
            SetCurrentDramaTitle(channel, "");
            ShowAd();
            webView.LoadUrl(url);
        }

        /// <summary>
        /// Plays an iptv807 channel from the given source after the ad.
        /// </summary>
        public void LoadIPTV(string channel, string source, string token)
        {
            ChannelType = DramaConfig.iptv.channelType;
            ShowAd();
            webView.LoadUrl("http://iptv807.com/?act=play&id=" + channel + "&source=" + source + "&token=" + token);
        }

        /// <summary>
        /// Lists the channels of one iptv807 category page as tiles (GetIPTVChannelLink reads the
        /// page and keeps each channel's play link).
        /// </summary>
        public async void GetIPTVChannelListingPage(string url)
        {
            ChannelType = DramaConfig.htvXChinatvList.channelType;
            HttpClient client = new HttpClient(new newClientHandler());
            string content = "";
            try
            {
                content = await client.GetStringAsync(url);
            }
            catch (Exception)
            {
            }

            if (content == "")
            {
                LoadAllDramaPage(new List<Drama>());
                return;
            }
            GetIPTVChannelLink(content, true);
        }

        /// <summary>
        /// Reads the USA TV channel page and lists its channels (ParseUSATVChannelListingPage).
        /// </summary>
        public async void GetUSATVChannelListingPage(List<Drama> dramas, string url, bool loadListPage = true, string elementID = "")
        {
            HttpClient client = new HttpClient(new newClientHandler());
            string html = "";
            try
            {
                html = await client.GetStringAsync(url);
            }
            catch (Exception)
            {
            }
            ParseUSATVChannelListingPage(dramas, html, loadListPage, elementID);
        }

        /// <summary>
        /// Channel list of the USA TV site, one entry per channel:
        /// <c>&lt;a class="channel-link" href="/nbc/" title="NBC"&gt;&lt;img src="..."&gt;&lt;/a&gt;</c>
        /// (href absolute or starting with "/"). Fills the home page row elementID, or shows the list.
        /// </summary>
        public void ParseUSATVChannelListingPage(List<Drama> dramas, string html, bool loadListPage = true, string elementID = "")
        {
            string domain = GetDomain(DramaConfig.WatchNewsLiveTV.domainURL);
            while (html != null && html.IndexOf("class=\"channel-link\"") > -1)
            {
                GetInnerHTML(ref html, "class=\"channel-link\"", "href=");
                Drama channel = new Drama();
                string href = GetInnerHTML(ref html, "href=\"", "\"");
                channel.dramaLink = href.StartsWith("http") ? href : domain + href;
                channel.dramaTitle = System.Net.WebUtility.HtmlDecode(GetInnerHTML(ref html, "title=\"", "\""));
                channel.dramaImg = GetInnerHTML(ref html, "src=\"", "\"");
                if (dramas.Exists(d => d.dramaLink == channel.dramaLink) == false)
                {
                    dramas.Add(channel);
                }
            }

            if (elementID != "")
            {
                LoadVideoIntoChannelsRowBlock(dramas, elementID, DramaConfig.htvXUsatvList.channelType);
            }
            else if (loadListPage)
            {
                RunOnUiThread(() => LoadAllDramaPage(dramas));
            }
        }

        /// <summary>
        /// Records the channel picked on a page: its type when given, and its name and episode,
        /// which the header bar shows.
        /// </summary>
        public void SetSelectedChannelInfo(string channelType, string channelName, string episode)
        {
            if (channelType != "")
            {
                ChannelType = channelType;
            }
            SetCurrentDramaTitle(channelName, episode);
        }

        /// <summary>
        /// Shows or hides the drama page panel (popup and view). Called from page scripts, so it
        /// posts to the UI thread.
        /// </summary>
        public void ShowResultPanel(bool show)
        {
            RunOnUiThread(() =>
            {
                if (DramapageWebview == null)
                {
                    return;
                }
                if (show)
                {
                    DramapageWebview.Visibility = ViewStates.Visible;
                    return;
                }
                if (DramapagePopupWindow != null && DramapagePopupWindow.IsShowing)
                {
                    DramapagePopupWindow.Dismiss();
                }
                if (DramapageWebview.Visibility == ViewStates.Visible)
                {
                    HideDramapageWebview();
                }
            });
        }

        /// <summary>
        /// The quality button asks for a resolution: it becomes the default and the quality spinner
        /// moves to it, whose selection then asks the page for it.
        /// </summary>
        public void ChangeResolution(int resolution)
        {
            defaultResolution = resolution;
            SetDefaultResolution();
        }

        /// <summary>
        /// Takes the number out of the chosen quality (e.g. "480p" gives 480) and opens the YouTube
        /// player's settings; changeResolution then taps the quality entry. A choice without a
        /// number (the default entry) leaves the player's own quality.
        /// </summary>
        public void ChangeYoutubeResolution(string quality)
        {
            int.TryParse(new string((quality ?? "").Where(char.IsDigit).ToArray()), out Resolution);
            if (Resolution == 0 || ChannelType != DramaConfig.Youtube.channelType)
            {
                return;
            }

            webView.EvaluateJavascript("var qualityButton = document.getElementsByClassName('icon-button player-settings-icon')[0];" +
                "if(qualityButton!=null){qualityButton.click();var qualityDialog = document.getElementsByClassName('dialog-container')[0];" +
                "window.local_obj.changeResolution(qualityDialog!=null ? qualityDialog.getElementsByTagName('label').length : 0, " + Resolution + ");}", null);
        }
    }
}
