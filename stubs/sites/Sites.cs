// Stand-in for every third-party site the app scrapes and for the app's own servers: answers a request by
// host, rendering the catalogue in the markup the app's scraper for that host reads (one renderer per markup
// family). Unknown hosts get a 404 page; nothing is fetched from anywhere.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using static Catalogue;

class R
{
    public readonly string Host, Path, Query, Origin;
    public R(Uri u)
    {
        Host = u.Host.ToLowerInvariant();
        Path = Uri.UnescapeDataString(u.AbsolutePath);
        Query = Uri.UnescapeDataString(u.Query.TrimStart('?'));
        Origin = u.Scheme + "://" + u.Host;
    }
    public string Full => Path + "?" + Query;
    public bool Has(string s) => Full.Contains(s);
    /// A value named key in the query (key=value) or in the path (key/value or key-value).
    public string Q(string key)
    {
        var m = Regex.Match("&" + Query, "&" + Regex.Escape(key) + "=([^&]*)");
        if (!m.Success) m = Regex.Match(Full, "(?:^|[/?=-])" + Regex.Escape(key) + "[/-]([^/?&=-]*)");
        return m.Success ? m.Groups[1].Value.Replace(".html", "") : "";
    }
    /// The dash-separated slots of the last path segment (the "2-韩国--爱情-----1---2020" listing addresses).
    public string[] Slots => Path.TrimEnd('/').Split('/').Last().Replace(".html", "").Split('-');
    public D Drama => Find(Full);
    /// The episode a play address names: after "episode-", else its last number; 1 to the drama's count.
    public int Ep(D d)
    {
        var m = Regex.Match(Full, "episode-(\\d+)");
        var nums = Regex.Matches(Regex.Replace(Full, "line=\\d+", ""), "\\d+");
        int ep = m.Success ? int.Parse(m.Groups[1].Value) : nums.Count > 0 ? int.Parse(nums[^1].Value) : 1;
        // An episode past the drama's count is served as its last episode rather than as a missing
        // page. For example, /vod-play-id-101-src-1-num-7.html has the numbers 101, 1 and 7, so
        // the last one, 7, is clamped to 3. A bare /vod-read-id-101.html ends in 101, which equals
        // the Id, so it gives episode 1.
        return Math.Clamp(ep == d.Id ? 1 : ep, 1, d.Eps);
    }
}

static class Sites
{
    static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkaPhfDwAFggJ/q4xc+gAAAABJRU5ErkJggg==");
    static readonly byte[] Segment = Enumerable.Range(0, 188).Select(i => (byte)(i == 0 ? 0x47 : i == 1 ? 0x1F : i == 2 ? 0xFF : i == 3 ? 0x10 : 0xFF)).ToArray();
    /// <summary>
    /// Every .m3u8 address, on any host, gets this same three-segment playlist, and every .ts
    /// address gets the Segment bytes, whatever drama, episode or channel the address names. A real
    /// stream server gives each stream its own.
    /// </summary>
    const string Playlist = "#EXTM3U\n#EXT-X-VERSION:3\n#EXT-X-TARGETDURATION:10\n#EXT-X-MEDIA-SEQUENCE:0\n#EXTINF:600.0,\nseg0.ts\n#EXTINF:600.0,\nseg1.ts\n#EXTINF:600.0,\nseg2.ts\n#EXT-X-ENDLIST\n";

    static readonly Dictionary<string, Func<R, string>> Hosts = new Dictionary<string, Func<R, string>>
    {
        ["gimy.cc"] = Tokensite, ["www.111vdo.com"] = Tokensite, ["8maple.ru"] = Maple,
        ["www.taijumi.cc"] = Stui, ["www.rijula.com"] = Stui, ["v.have8.tv"] = Stui, ["gimy.tv"] = Stui, ["ani.gimy.tv"] = Stui,
        ["www.97riju.net"] = Riju97, ["www.duboku.tv"] = Duboku, ["tv.gboku.com"] = Duboku, ["duonaolive.com"] = Duonao,
        ["www.duonaovod.com"] = Mac, ["www.ifsp.tv"] = Mac, ["www.olevod.com"] = Mac, ["www.tangrenjie.tv"] = Mac,
        ["momovod.app"] = Mac, ["gimytv.vip"] = Mac, ["www.tvb52.com"] = Stui,
        ["www.dandanzan.com"] = Dandanzan, ["www.mihan.cc"] = Mihan, ["m.mihan.cc"] = Mihan, ["kan-tv.com"] = Kantv,
        ["bigdramas.com"] = BigDramas, ["bigdramas.me"] = BigDramas, ["chinaq.tv"] = Chinaq, ["www.999drama.com"] = SmallDuck,
        ["dramacool.hr"] = DramaCool, ["dramacool.sh"] = DramaCool, ["dubbedanime.biz"] = DubbedAnime, ["animedao.to"] = AnimeDao,
        ["anihdplay.com"] = Anihdplay, ["selfhost.example"] = SelfHost, ["www.google.com"] = Google,
        ["www.youtube.com"] = YouTube, ["m.youtube.com"] = YouTube, ["iptv807.com"] = Iptv, ["m.iptv805.com"] = Iptv,
        ["watchnewslive.tv"] = UsaTv, ["thetvapp.to"] = Live, ["vipotv.com"] = Live, ["news.now.com"] = Live, ["www3.nhk.or.jp"] = Live,
        ["embed.dramacool.movie"] = Live, ["gogohd.net"] = Live, ["gogoplay4.com"] = Live, ["gotaku1.com"] = Live, ["animedao25.stream"] = Live,
        ["imagecdn.me"] = Live, ["player.example"] = Live, ["i.ytimg.com"] = Live, ["bigdramas.img-ix.net"] = Live, ["chinaq.img-ix.net"] = Live,
        ["navsource.example"] = Own, ["adsettings.example"] = Own, ["media-tv.example"] = Own,
    };

    public static (int, string, byte[]) Answer(Uri u)
    {
        var r = new R(u);
        string low = r.Path.ToLowerInvariant();
        // Streams: the live channels' fixed addresses and every play page's video are served wherever they point.
        if (low.EndsWith(".m3u8")) return (200, "application/vnd.apple.mpegurl", Encoding.UTF8.GetBytes(Playlist));
        if (low.EndsWith(".ts")) return (200, "video/mp2t", Segment);
        if (!Hosts.TryGetValue(r.Host, out var site)) return NotFound(u);
        // Any image address on a known host, whatever its name or extension, gets the same Png
        // bytes typed image/png, so a .jpg request is answered with PNG data. A real site serves
        // the picture stored at that address, or a 404.
        if (Regex.IsMatch(low, "\\.(jpe?g|png|gif|webp)$")) return (200, "image/png", Png);
        string body = low.Contains("streaming.php") ? PlayPage(r, r.Drama, false) : site(r);
        if (body == null) return NotFound(u);
        string type = low.EndsWith(".json") ? "application/json" : low.EndsWith(".txt") ? "text/plain" : "text/html";
        return (200, type + "; charset=utf-8", Encoding.UTF8.GetBytes(body));
    }

    static (int, string, byte[]) NotFound(Uri u) => (404, "text/html; charset=utf-8", Encoding.UTF8.GetBytes(Doc("404 Not Found", "<h1>Not Found</h1><p>" + Esc(u.ToString()) + "</p>")));

    static string Esc(string s) => System.Net.WebUtility.HtmlEncode(s);
    static string Doc(string title, string body, string head = "") =>
        "<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>" + title + "</title>" + head + "</head><body>\n" + body + "\n</body></html>";
    static string Join(IEnumerable<D> list, Func<D, string> tile) => string.Concat(list.Select(d => tile(d) + "\n"));
    static string Eps(D d, Func<int, string> item, bool newestFirst = false) =>
        string.Concat((newestFirst ? Enumerable.Range(1, d.Eps).Reverse() : Enumerable.Range(1, d.Eps)).Select(n => item(n) + "\n"));
    static string Latest(D d) => d.Eps > 1 ? "更新至第" + d.Eps + "集" : "HD";
    static string Nn(int n) => "第" + n.ToString("00") + "集";
    static string Img(R r, D d) => r.Origin + "/upload/" + d.Id + ".jpg";

    /// A play page: the episode's video (an .m3u8 the app sniffs) and a player iframe (on the player host given, else its own).
    static string PlayPage(R r, D d, bool frame = true, string extra = "", string player = null)
    {
        if (d == null) return null;
        int ep = r.Ep(d);
        bool en = Regex.IsMatch(r.Host, "dramacool|dubbedanime|gogo|gotaku|animedao|anihdplay");
        string video = r.Origin + "/v/" + d.Id + "-" + ep + ".m3u8";
        // momovod's player asks for its video as "?v=<address>&next=<episode>", the form its handler reads; the last episode has no next.
        if (r.Host == "momovod.app") video = r.Origin + "/player/?v=" + video + (ep < d.Eps ? "&next=" + (ep + 1) : "");
        return Doc(en ? d.En + " Episode " + ep : d.Zh + " " + Nn(ep), "<div id=\"player\"><video id=\"video\" controls autoplay playsinline></video></div>\n<script>addEventListener('load', function () { setTimeout(function () { document.getElementById('video').src = '" + video + "'; }, 500); });</script>\n" +
            (frame ? "<iframe src=\"" + (player ?? r.Origin) + "/streaming.php?id=" + d.Id + "-" + ep + "\" width=\"800\" height=\"450\" allowfullscreen></iframe>\n" : "") + extra);
    }

    // gimy.cc / 111vdo.com
    static string Tokensite(R r)
    {
        string tile(D d) => "<li><a class=\"video-pic\" href=\"/vod-read-id-" + d.Id + ".html\" title=\"" + d.Zh + " 線上看\" data-original=\"/upload/" + d.Id +
            ".jpg\"><span class=\"video-grade\" style=\"width:50%;right:0;\">" + Latest(d) + "</span></a><h5><a href=\"/vod-read-id-" + d.Id + ".html\">" + d.Zh + "</a></h5></li>";
        string nav = "<div class=\"nav\"><a href=\"/\">首頁</a> <a href=\"/list-select-id-22-type--area--year--star--state--order-addtime-p-1.html\">泰劇</a></div>\n";
        if (r.Has("vod-search-wd-"))
            return Doc("搜索", nav + "<ul>" + Join(Page(Search(Regex.Match(r.Path, "wd-(.*)-p-").Groups[1].Value), r.Q("p")), tile) + "</ul>");
        if (r.Has("list-select") || r.Path == "/")
        {
            // The list id names a drama country or a movie genre.
            var (kind, area, genre) = r.Q("id") switch
            {
                "16" => ("drama", "陸", ""), "17" => ("drama", "港", ""), "18" => ("drama", "韓", ""), "19" => ("drama", "美國", ""), "20" => ("drama", "台", ""),
                "21" => ("drama", "日", ""), "22" => ("drama", "泰", ""), "23" => ("drama", "海外", ""), "3" => ("anime", "", ""), "4" => ("variety", "", ""),
                "5" => ("movie", "", "动作"), "6" => ("movie", "", "喜剧"), "7" => ("movie", "", "爱情"), "8" => ("movie", "", "科幻"), "9" => ("movie", "", "恐怖"),
                "10" => ("movie", "", "剧情"), "11" => ("movie", "", "战争"), "13" => ("movie", "", "动画"), "14" => ("movie", "", "伦理"), "25" => ("movie", "", "粤语"),
                "26" => ("movie", "", "奇幻"), _ => ((string)null, "", "")
            };
            var list = Pick(kind, area, r.Q("year"), genre).Where(d => r.Q("area") == "" || Pick(null, r.Q("area")).Contains(d));
            return Doc("列表", nav + "<ul class=\"list\">" + Join(Page(list, r.Q("p")), tile) + "</ul>");
        }
        var dr = r.Drama;
        if (dr == null) return null;
        if (r.Has("vod-play-")) return PlayPage(r, dr);
        return Doc(dr.Zh, nav + "<div class=\"detail\"><img src=\"/upload/" + dr.Id + ".jpg\" alt=\"" + dr.Zh + "\"><h2>" + dr.Zh + " 線上看<small>" + dr.Year + "</small></h2><p><label>劇情：</label>" + dr.Desc +
            "</p></div>\n<ul class=\"nav-tabs\"><li><a href=\"#play1\" data-toggle=\"tab\">播放線路一</a></li></ul>\n<ul class=\"detail-play-list clearfix\" id=\"play1\">\n" +
            Eps(dr, n => "<li><a href=\"/vod-play-id-" + dr.Id + "-src-1-num-" + n + ".html\">" + Nn(n) + "</a></li>") + "</ul>");
    }

    // 8maple.ru: /category/分類/台劇/台劇<year>/page/<n>, drama /<id>/ (its episodes in two lines of the same names), episode /<id>/<n>/
    static string Maple(R r)
    {
        if (r.Has("/category/"))
        {
            string area = r.Has("台劇") ? "台" : r.Has("港劇") ? "港" : r.Has("陸劇") ? "陸" : "";
            var list = Page(Pick("drama", area, Regex.Match(r.Path, "\\d{4}").Value), Regex.Match(r.Path, "/page/(\\d+)").Groups[1].Value);
            return Doc("8maple", Join(list, d => "<div class=\"item\"><a class=\"clip-link\" data-id=\"" + d.Id + "\" title=\"" + d.Zh + "\" href=\"https://8maple.ru/" + d.Id +
                "/\"><span class=\"clip\"><img src=\"https://8maple.ru/upload/" + d.Id + ".jpg\" alt=\"" + d.Zh + "\"></span></a></div>"));
        }
        var dr = r.Drama;
        if (dr == null) return null;
        if (Regex.IsMatch(r.Path, "^/\\d+/\\d+/?$")) return PlayPage(r, dr);
        return Doc(dr.Zh, "<table><tbody><tr><td><center><img src=\"//8maple.ru/upload/" + dr.Id + ".jpg\" width=\"220\"><h3>" + dr.Zh + "線上看</h3></center>簡介" + dr.Desc +
            "</td></tr>\n<tr><td><a href=\"//8maple.ru/category/分類/台劇/台劇/\">台劇</a> " + string.Join(" ", new[] { "", "?line=2" }.SelectMany(line => Enumerable.Range(1, dr.Eps).Select(n => "<a href=\"//8maple.ru/" + dr.Id + "/" + n + "/" + line + "\">第" + n + "集</a>"))) +
            "</tbody></table>");
    }

    // The "stui" tiles and drama page markup shared by taijumi.cc / rijula.com, v.have8.tv, gimy.tv and tvb52.com.
    static string Stui(R r)
    {
        bool have8 = r.Host == "v.have8.tv", gimy = r.Host.EndsWith("gimy.tv"), rijula = r.Host == "www.rijula.com", tvb52 = r.Host == "www.tvb52.com";
        string detail(D d) => have8 ? "/" + d.Id + "/" : tvb52 ? "/index.php?m=vod-detail-id-" + d.Id + ".html" : gimy ? "/vod-detail-id-" + d.Id + ".html" : rijula ? "/rijula/" + d.Id + "/" :
            r.Host == "www.97riju.net" ? "/voddetail/" + d.Id + ".html" : "/taijudetail/" + d.Id + "/";
        string play(D d, int n) => have8 ? "/" + d.Id + "/lyun.html?0-1-" + n : tvb52 ? "/index.php?m=vod-play-id-" + d.Id + "-src-1-num-" + n + ".html" : gimy ? "/vod-play-id-" + d.Id + "-src-1-num-" + n + ".html" : (rijula ? "/rijuplay/" : "/taijuplay/") + d.Id + "-1-" + n + "/";
        string cls = have8 ? "video-pic" : gimy ? "link-hover" : "stui-vodlist__thumb";
        string tiles(IEnumerable<D> list) => Doc("列表", "<ul class=\"stui-vodlist\">\n" + Join(list, d => "<li><a class=\"" + cls + "\" href=\"" + detail(d) + "\" title=\"" + d.Zh +
            "\" data-original=\"" + Img(r, d) + "\"><span class=\"pic-text\">" + Latest(d) + "</span></a><h4>" + d.Zh + "</h4></li>") + "</ul>");
        if (r.Has("search/")) return tiles(Page(Search(r.Slots[0]), r.Slots.Skip(1).FirstOrDefault(s => s != "")));
        if (r.Has("show/") || r.Has("/taijutype/"))
        {
            string[] s = r.Slots;
            string kind = s[0] switch { "taiju" or "hanju" or "riju" => "drama", "taiying" or "riying" => "movie", "dongman" => "anime", _ => null };
            string area = s[0] switch { "taiju" or "taiying" => "泰", "hanju" => "韓", "riju" or "riying" or "dongman" => "日", _ => "" };
            return tiles(Page(Pick(kind, area, s.Length > 11 ? s[11] : "", s.Length > 3 ? s[3] : ""), s.Length > 8 ? s[8] : "1"));
        }
        if (have8 && r.Has("/list-"))
        {
            // have8 codes: the area by number (anime has its own three), the genre as its place in the app's type list.
            string kind = Kind(r.Q("list")), code = r.Q("area"), cls2 = r.Q("class");
            string[] areas = kind == "anime" ? new[] { "", "陸", "日", "美" } : new[] { "", "陸", "港", "台", "韓", "日", "泰", "新", "美", "英" };
            string[] genres = { "不限", "爱情", "偶像", "都市", "战争", "警匪", "古装", "武侠", "神话", "穿越", "历史", "动作", "谍战", "喜剧", "抗日", "家庭", "剧情", "伦理", "悬疑", "励志", "农村", "科幻", "惊悚", "儿童" };
            string area = int.TryParse(code, out int a) && a < areas.Length ? areas[a] : code == "" ? "" : "?";
            string genre = int.TryParse(cls2, out int g) && g < genres.Length ? genres[g] : "";
            return tiles(Page(Pick(kind, area, r.Q("year"), genre), r.Q("p")));
        }
        if ((gimy || tvb52) && r.Has("vod-list"))
            return tiles(Page(Pick(Kind(r.Q("id")), r.Q("area"), r.Q("year"), r.Q("class")), r.Q("pg")));
        var dr = r.Drama;
        if (dr == null) return null;
        if (r.Has("play") || r.Has("lyun")) return PlayPage(r, dr);
        string list = have8 ? "play-list" : gimy ? "playlist" : "stui-content__playlist";
        return Doc(dr.Zh, "<div class=\"stui-content\"><h1 class=\"title\">" + dr.Zh + "</h1><img data-original=\"" + Img(r, dr) + "\"><div class=\"detail-content\">" + dr.Desc + "</div></div>\n" +
            "<h3 class=\"title\">播放線路一</h3><ul class=\"" + list + "\">\n" + Eps(dr, n => "<li><a href=\"" + play(dr, n) + "\">" + Nn(n) + "</a></li>") + "</ul>");
    }

    // 97riju.net: /vodshow/<kind>---<genre>-----<page>---<year>/, drama /voddetail/<id>.html, episode /vodplay/<id>-1-<n>.html
    static string Riju97(R r)
    {
        if (r.Has("/vodsearch/")) return Stui(r);
        if (r.Has("/vodshow/"))
        {
            string[] s = r.Slots;
            var list = Page(Pick(Kind(s[0]), "日", s.Length > 11 ? s[11] : "", s.Length > 3 ? s[3] : ""), s.Length > 8 ? s[8] : "1");
            return Doc("97日劇", "<ul class=\"fed-list-info\">\n" + Join(list, d => "<li><a class=\"fed-list-pics\" data-original=\"" + Img(r, d) + "\" href=\"javascript:;\"><span class=\"fed-list-remarks fed-text-center\">" +
                Latest(d) + "</span></a><a class=\"fed-list-title\" href=\"/voddetail/" + d.Id + ".html\">" + d.Zh + "</a></li>") + "</ul>");
        }
        var dr = r.Drama;
        if (dr == null) return null;
        if (r.Has("/vodplay/")) return PlayPage(r, dr);
        return Doc(dr.Zh, "<div class=\"fed-deta-images\"><a class=\"fed-list-pics\" data-original=\"" + Img(r, dr) + "\"></a></div><div class=\"fed-deta-content\"><h1>" + dr.Zh +
            "</h1><div class=\"fed-part-esan\"><span>简介：</span>" + dr.Desc + "</div></div>\n<div data-name=\"" + dr.Zh + "\"></div><a href=\"javascript:;\">报错</a>\n" +
            "<div class=\"fed-tabs-info\"><a href=\"/vodplay/" + dr.Id + "-1-1.html\">播放线路一</a></div>\n<div class=\"fed-tabs-item\"><h2>播放集数</h2><ul>\n" +
            Eps(dr, n => "<li><a href=\"/vodplay/" + dr.Id + "-1-" + n + ".html\">" + Nn(n) + "</a></li>") + "</ul></div>");
    }

    // duboku.tv / tv.gboku.com: /vodshow/<kind>-<area>--<genre>-----<page>---<year>.html, /vodsearch/<keyword>----------<page>---/
    static string Duboku(R r)
    {
        if (r.Has("/vodshow/"))
        {
            string[] s = r.Slots;
            var list = Page(Pick(Kind(s[0]), s.Length > 1 ? s[1] : "", s.Length > 11 ? s[11] : "", s.Length > 3 ? s[3] : ""), s.Length > 8 ? s[8] : "1");
            return Doc("独播库", list.Count == 0 ? "<p>没有找到您想要的结果哦</p>" : "<ul class=\"myui-vodlist\">\n" + Join(list, d => "<li><a class=\"myui-vodlist__thumb lazyload\" href=\"/voddetail/" + d.Id +
                ".html\" title=\"" + d.Zh + "\" data-original=\"" + Img(r, d) + "\"><span class=\"pic-text text-right\">" + Latest(d) + "</span></a></li>") + "</ul>");
        }
        if (r.Has("/vodsearch/"))
            return Doc("搜索", "<ul>\n" + Join(Page(Search(r.Slots[0]), r.Slots.Skip(1).FirstOrDefault(s => s != "")), d => "<li><a class=\"myui-vodlist__thumb\" data-original=\"" + Img(r, d) +
                "\"><span class=\"pic-text text-right\">" + Latest(d) + "</span></a><h4><a href=\"/voddetail/" + d.Id + ".html\">" + d.Zh + "</a></h4></li>") + "</ul>");
        var dr = r.Drama;
        if (dr == null) return null;
        if (r.Has("/vodplay/")) return PlayPage(r, dr);
        return Doc(dr.Zh, "<img class=\"lazyload\" data-original=\"" + Img(r, dr) + "\"><h1 class=\"title\">" + dr.Zh + "</h1>\n<p><span>年份：</span><a href=\"/vodshow/2-----------" + dr.Year +
            ".html\">" + dr.Year + "</a></p><p><span>主演：</span>群星</p><span class=\"sketch content\">" + dr.Desc + "</span>\n<div class=\"content\"><p>" + dr.Desc +
            "</p></div>\n<ul class=\"myui-content__list\">\n" + Eps(dr, n => "<li><a href=\"/vodplay/" + dr.Id + "-1-" + n + ".html\">" + Nn(n) + "</a></li>") + "</ul>");
    }

    // duonaolive.com: /list?type=&area=&class=&page=&year=, /search?keyword=, /detail?id=, /play?id=&ep=
    static string Duonao(R r)
    {
        string tiles(IEnumerable<D> list) => Doc("多瑙", Join(list, d => "<div class=\"video_poster\">\n<a href=\"/detail?id=" + d.Id + "\">\n<img src=\"" + Img(r, d) +
            "\"></a><a href=\"/detail?id=" + d.Id + "\" class=\"title\">\n" + d.Zh + "\n</a></div>"));
        if (r.Path == "/list") return tiles(Page(Pick(Kind(r.Q("type")), r.Q("area"), r.Q("year"), r.Q("class")), r.Q("page")));
        if (r.Path == "/search") return tiles(Search(r.Q("keyword")));
        var dr = r.Drama;
        if (dr == null) return null;
        if (r.Path == "/play") return PlayPage(r, dr);
        return Doc(dr.Zh, "<script></script><img src=\"" + Img(r, dr) + "\">\n" + Eps(dr, n => "<a href=\"/play?id=" + dr.Id + "&ep=" + n + "\">\n" + Nn(n) + "\n</a>"),
            "<meta name=\"keywords\" content=\"" + dr.Zh + "\"><meta name=\"description\" content=\"" + dr.Desc + "\">");
    }

    // The MacCMS sites: duonaovod.com, ifsp.tv, olevod.com, tangrenjie.tv, momovod.app, gimytv.vip.
    static string Mac(R r)
    {
        bool momo = r.Host == "momovod.app", gimy = r.Host == "gimytv.vip", ole = r.Host == "www.olevod.com" || r.Host == "www.tangrenjie.tv";
        string pre = r.Host == "www.tangrenjie.tv" ? "/vod" : "/index.php/vod";
        string detail(D d) => momo ? "/vod/" + d.Id + ".html" : gimy ? "/detail/" + d.Id + ".html" : r.Host == "www.ifsp.tv" ? "/playdetail/" + d.Id + ".html" : pre + "/detail/id/" + d.Id + ".html";
        string play(D d, int n) => momo || gimy ? "/play/" + d.Id + "-1-" + n + ".html" : pre + "/play/id/" + d.Id + "/sid/1/nid/" + n + ".html";
        // gimytv.vip's posters are protocol-relative, but in its search results they are full https addresses
        string img(D d) => gimy && !r.Has("/search/") ? "//gimytv.vip/upload/" + d.Id + ".jpg" : Img(r, d);
        // tiles of the listings; searches share the first form
        string thumb(D d) => "<li><a class=\"" + (momo || gimy ? "vodlist__thumb" : "vodlist_thumb") + " lazyload\" href=\"" + detail(d) + "\" title=\"" + d.Zh + "\" data-original=\"" + img(d) +
            "\"><span class=\"pic-text " + (momo ? "text-center" : gimy ? "text-right" : "pic_text text_right") + "\">" + Latest(d) + "</span></a></li>";
        string oleTile(D d) => "<li><div class=\"thumb lazyload\" data-original=\"" + img(d) + "\"><span class=\"pic_text text_right\"><b>" + Latest(d) + "</b></span><span class='voddate'>" + d.Year +
            "</span></div><a href=\"" + detail(d) + "\" title=\"" + d.Zh + "\">" + d.Zh + "</a></li>";
        if (r.Has("/search/"))
        {
            var found = Page(Search(r.Q("wd")), r.Q("page"));
            return Doc("搜索", "<ul>\n" + Join(found, d => !momo ? thumb(d) : "<li><a class=\"thumb\" data-original=\"" + img(d) + "\"><span class=\"pic-text text-center\">" + Latest(d) +
                "</span></a><h4><a class=\"searchkey\" href=\"" + detail(d) + "\">" + d.Zh + "</a></h4></li>") + "</ul>");
        }
        if (r.Has("/show/") || r.Has("/list/") || r.Has("vod-list"))
        {
            var list = Page(Pick(Kind(momo ? r.Q("show") : r.Q("id")), r.Q("area"), r.Q("year") == "0" ? "" : r.Q("year")), r.Q(r.Has("vod-list") ? "pg" : "page"));
            return Doc("列表", "<ul class=\"vodlist\">\n" + Join(list, ole ? oleTile : thumb) + "</ul>");
        }
        var dr = r.Drama;
        if (dr == null) return null;
        if (r.Has("play") && !r.Has("detail")) return PlayPage(r, dr);
        string eps(string cls) => Eps(dr, n => "<li><a " + cls + "href=\"" + play(dr, n) + "\"" + (cls == "" ? " class=\"btn\"" : "") + ">" + Nn(n) + "</a></li>");
        if (momo)
            return Doc(dr.Zh, "<div class=\"thumb picture\"><a title=\"" + dr.Zh + "\" data-original=\"" + img(dr) + "\"></a></div><p>年份：" + dr.Year + "</p>\n<p>劇情簡介,<script>var vod_desc='" +
                dr.Desc + "';</script></p>\n<ul class=\"playlist\">\n" + eps("class=\"btn btn-default\" ") + "</ul>");
        if (gimy)
            return Doc(dr.Zh, "<div class=\"stui-content__thumb\"><a class=\"pic\" title=\"" + dr.Zh + "\" data-original=\"" + img(dr) + "\"></a></div>\n<div class=\"stui-pannel__head clearfix\">" +
                "<h3 class=\"title\">播放線路一</h3></div><ul class=\"stui-content__playlist\">\n" + Eps(dr, n => "<li ><a href=\"" + play(dr, n) + "\">" + Nn(n) + "</a></li>") +
                "</ul>\n<div class=\"stui-content__desc col-pd clearfix\">" + dr.Desc + "</div>");
        return Doc(dr.Zh, "<div class=\"content_thumb detail_list\"><a class=\"vodlist_thumb\" title=\"" + dr.Zh + "\" data-original=\"" + img(dr) + "\" href=\"javascript:;\"></a></div>\n" +
            "<section><h2>剧情介绍</h2><div class=\"content_desc context clearfix\"><span>" + dr.Desc + "</span></div></section>\n<h3>播放列表</h3><ul class=\"content_playlist clearfix\">\n" + eps("") + "</ul>",
            "<meta name=\"description\" content=\"主演:群星\">");
    }

    // dandanzan.com: /<kind>/<genre>-<area>-<year>-<page from 0>-.html, /so/<keyword>-<keyword>-<page>-.html, /<kind>/<id>.html
    static string Dandanzan(R r)
    {
        string[] kinds = { "dianying", "dianshiju", "zongyi", "dongman" }, names = { "movie", "drama", "variety", "anime" };
        string path(D d) => "/" + kinds[Array.IndexOf(names, d.Kind)] + "/" + d.Id + ".html";
        string tiles(IEnumerable<D> list) => Doc("蛋蛋赞", Join(list, d => "<div class=\"thumbnail\"><img src=\"" + Img(r, d) + "\" alt=\"" + d.Zh + "\"><span>" + Latest(d) +
            "</span><a href=\"" + path(d) + "\">" + d.Zh + "</a></div>"));
        string[] seg = r.Path.Trim('/').Split('/');
        if (seg[0] == "so") return tiles(r.Slots[2] == "0" ? Search(r.Slots[0]) : new List<D>());
        if (seg.Length == 2 && r.Slots.Length > 3)
        {
            string[] s = r.Slots;
            return tiles(Page(Pick(names[Math.Max(0, Array.IndexOf(kinds, seg[0]))], s[1], s[2], s[0]), (int.TryParse(s[3], out int p) ? p + 1 : 1).ToString()));
        }
        var dr = r.Drama;
        if (dr == null) return null;
        return PlayPage(r, dr, false).Replace("</title>", "</title><meta property=\"og:title\" content=\"" + dr.Zh + "\"><meta property=\"og:description\" content=\"" + dr.Desc +
            "\"><meta property=\"og:image\" content=\"" + Img(r, dr) + "\">");
    }

    // mihan.cc: /v_all/list-<kind code>-<page>----<year>---.html, drama /v_all/<id>.html (two play lists of the same names), episode m.mihan.cc/Player/<id>-<n>.html
    static string Mihan(R r)
    {
        if (r.Has("/list-"))
        {
            string[] s = r.Slots;
            var (kind, area) = s[1] switch { "1" => ("drama", "韓"), "2" => ("drama", "日"), "3" => ("drama", "泰"), "4" => ("movie", ""), "5" => ("variety", ""), "7" => ("anime", ""), _ => (null, "") };
            return Doc("迷韩网", "<h2>最新</h2><ul>\n" + Join(Page(Pick(kind, area, s.Length > 6 ? s[6] : ""), s[2]), d => "<li><img data-echo=\"" + Img(r, d) + "\"><span class=\"listbox-remarks\">" +
                Latest(d) + "</span><a href=\"/v_all/" + d.Id + ".html\" title=\"" + d.Zh + "\">" + d.Zh + "</a></li>") + "</ul>");
        }
        var dr = r.Drama;
        if (dr == null) return null;
        if (r.Has("/Player/")) return PlayPage(r, dr);
        return Doc(dr.Zh, "<div class=\"detail\" title=\"" + dr.Zh + "\"><img src=\"" + Img(r, dr) + "\"></div><p class=\"detail-desc\">" + dr.Desc + "</p>" + string.Concat(new[] { "", "?line=2" }.Select(line =>
            "\n<ul class=\"choosepisodes-list\">\n" + Eps(dr, n => "<li><a title='" + Nn(n) + "' href='/Player/" + dr.Id + "-" + n + ".html" + line + "'>" + Nn(n) + "</a></li>") + "</ul>")));
    }

    // kan-tv.com (Korean dramas): /hanju/[<year or decade>/]?p=<n>, /hanju/detail/<id>.html, /hanju/play/<id>-<n>.html
    static string Kantv(R r)
    {
        var dr = r.Drama;
        if (r.Has("/hanju/detail/") && dr != null)
            return Doc(dr.Zh, "<h1>" + dr.Zh + "</h1><p>【剧名】" + dr.Zh + "</p><p>【首播】" + dr.Year + "</p><p>【主演】群星</p><p>【简介】" + dr.Desc + "</p><img src=\"" + Img(r, dr) +
                "\">\n<div class=\"article-category-list\">\n" + Eps(dr, n => "<a href=\"/hanju/play/" + dr.Id + "-" + n + ".html\">第" + n + "集</a>", true) + "</div>");
        if (r.Has("/hanju/play/") && dr != null)
            return PlayPage(r, dr, true, "<ul class=\"source\"><li data-url=\"/hanju/player/" + dr.Id + "-" + r.Ep(dr) + ".html?line=1\">线路一</li><li data-url=\"/hanju/player/" + dr.Id + "-" + r.Ep(dr) +
                ".html?line=2\">线路二</li></ul>");
        // A source's page: the episode's player alone.
        if (r.Has("/hanju/player/") && dr != null) return PlayPage(r, dr, false);
        var m = Regex.Match(r.Path, "^/hanju/(\\d*)/?$");
        if (!m.Success) return null;
        return Doc("韩剧网", "<ul>\n" + Join(Page(Pick("drama", "韓", m.Groups[1].Value), r.Q("p")), d => "<li><a href=\"/hanju/detail/" + d.Id + ".html\" title=\"" + d.Zh + "\"><img src=\"" + Img(r, d) +
            "\"></a><p class=\"abstract\">" + d.Year + "</p><p class=\"abstract\">" + Latest(d) + "[" + (d.Year == DateTime.Now.Year ? "连载" : "完结") + "]</p></li>") + "</ul>");
    }

    // bigdramas.com: /<台劇|陸劇|日劇|韓劇|泰劇> grouped by year, drama /<slug>/, episode /<slug>/<n>.html
    static string BigDramas(R r)
    {
        string area = new[] { "台劇", "陸劇", "日劇", "韓劇", "泰劇" }.FirstOrDefault(a => r.Path.Trim('/') == a);
        if (area != null)
            return Doc("BigDramas " + area, string.Concat(Pick("drama", area.Substring(0, 1)).GroupBy(d => d.Year).OrderByDescending(g => g.Key).Select(g => "<h2>" + g.Key + "</h2>\n<div class=\"list\">" +
                string.Concat(g.Select(d => "<a class=\"sizing\" href=\"/" + d.Slug + "/\">" + d.Zh + "</a>")) + "</div><div class=\"clearfix\"></div>\n")));
        var dr = r.Drama;
        if (dr == null) return null;
        if (r.Has(".html"))
            return PlayPage(r, dr, true, "<ul class=\"sources\"><li><a href=\"#1\"><small>線路1</small></a></li><li><a href=\"#2\"><small>線路2</small></a></li></ul>", "https://player.example");
        return Doc(dr.Zh, "<h1>《" + dr.Zh + "》</h1><div class=\"cover\" identifier=\"/" + dr.Id + "\"></div><p>簡介：" + dr.Desc + "<br /></p>\n<div class=\"episodes\">" +
            string.Concat(Enumerable.Range(1, dr.Eps).Select(n => "<a onclick=\"bd(" + n + ",'" + n + "')\" href=\"javascript:void(0)\">第" + n + "集</a>")) + "</div>");
    }

    // chinaq.tv: drama /<id>/, episode /<id>/<n>.html (the list newest first, ending at 第1集)
    static string Chinaq(R r)
    {
        var dr = r.Drama;
        if (dr == null) return null;
        if (r.Has(".html"))
            return PlayPage(r, dr, true, "<ul class=\"sources\"><li><a href=\"#1\"><small>線路1</small></a></li><li><a href=\"#2\"><small>線路2</small></a></li></ul>");
        return Doc(dr.Zh + " - ChinaQ線上看", "<div id=\"content\">" + Eps(dr, n => "<a href=\"/" + dr.Id + "/" + n + ".html\">第" + n + "集</a>", true) + "</div><div class=\"clearfix\"></div>",
            "<meta name=\"description\" content=\"" + dr.Desc + "\">");
    }

    // 999drama.com: /v/detail/<id>.html, /v/play/<id>-1-<n>.html
    static string SmallDuck(R r)
    {
        var dr = r.Drama;
        if (dr == null) return null;
        if (r.Has("/play/")) return PlayPage(r, dr);
        return Doc(dr.Zh, "<span style=\"display:none;\"><h2>" + dr.Zh + "</h2></span><img data-original=\"/upload/" + dr.Id + ".jpg\"><span class=\"vod-content-default text-justify\">" + dr.Desc +
            "</span>\n<ul>\n" + Eps(dr, n => "<li class=\"col-md-1 col-xs-4\"><a href=\"/v/play/" + dr.Id + "-1-" + n + ".html\">第" + n + "集</a></li>") + "</ul>");
    }

    // dramacool.hr (category lists filtered by the app through year_/data-genre marks, search, /drama-detail/<slug>,
    // episodes /<slug>-episode-<n>.html) and dramacool.sh (latest list, /<slug>/, episodes /<slug>-episode-<n>/).
    static string DramaCool(R r)
    {
        bool sh = r.Host == "dramacool.sh";
        string area(string s) => new[] { "korean", "japanese", "taiwanese", "hong-kong", "chinese", "thailand", "thai", "american" }.FirstOrDefault(s.Contains) ?? (s == "" ? "" : "?");
        string genres(D d) => string.Join(", ", d.Genre.Split(' ').Where(g => g.All(c => c < 128)).Select(g => char.ToUpper(g[0]) + g.Substring(1)));
        string item(D d) => "<li class=\"year_" + d.Year + "\" data-genre=\"[" + genres(d) + "]\"><a href=\"/drama-detail/" + d.Slug + "\" class=\"img\" title=\"" + d.En + "\"><h3 class=\"title\">" + d.En + "</h3></a></li>";
        string sources(D d) => "<div class=\"anime_muti_link\"><ul><li class=\"kvid\" data-video=\"//embed.dramacool.movie/streaming.php?id=" + d.Id + "-" + r.Ep(d) + "\">Standard Server</li>" +
            "<li data-video=\"//embed.dramacool.movie/streaming.php?id=" + d.Id + "-" + r.Ep(d) + "&server=b\">Server B</li></ul></div>";
        if (!sh && (r.Has("/category/") || r.Has("/kshow")))
        {
            string kind = r.Has("/kshow") ? "variety" : r.Has("-movies") ? "movie" : "drama";
            return Doc("DramaCool", "<select><option value=\"\">Status</option><option value=\"Ongoing\">Ongoing</option></select>\n<ul class=\"list-episode-item\">\n" +
                Join(Pick(kind, kind == "variety" ? "" : area(r.Path)), item) + "</ul>");
        }
        if (!sh && r.Path == "/search") return Doc("Search", "<ul class=\"list-episode-item\">\n" + Join(Page(Search(r.Q("keyword")), r.Q("page")), item) + "</ul>");
        if (sh && r.Has("/category/drama/page/"))
            return Doc("Latest", "<ul>\n" + Join(Page(Pick("drama", area(r.Q("country")), r.Q("release-year")), Regex.Match(r.Path, "page/(\\d+)").Groups[1].Value), d =>
                "<li><a class=\"mask\" href=\"https://dramacool.sh/" + d.Slug + "/\" title=\"" + d.En + "\"><img data-original=\"" + Img(r, d) + "\"></a></li>") + "</ul>");
        var dr = r.Drama;
        if (dr == null) return null;
        if (r.Has("-episode-")) return PlayPage(r, dr, true, sources(dr)).Replace(r.Origin + "/streaming.php", "//embed.dramacool.movie/streaming.php");
        if (sh)
            return Doc(dr.En, "<img data-original=\"" + Img(r, dr) + "\"><h1>" + dr.En + "</h1><p><span>Synopsis:</span>\n\t\t\t\t</p>\n<p>" + dr.EnDesc + "</p>\n<div id=\"episode-list\" class=\"block\">\n" +
                Eps(dr, n => "<a href='https://dramacool.sh/" + dr.Slug + "-episode-" + n + "/'>" + dr.En + " Episode " + n + "</a>", true) + "</div>");
        return Doc(dr.En, "<div class=\"details\"><div class=\"img\"><img src=\"https://imagecdn.me/cover/" + dr.Slug + ".png\" alt=\"" + dr.En + "\"></div><div class=\"info\"><h1>" + dr.En +
            "</h1><p><span>Description:</span></p><p>" + dr.EnDesc + "</p><p><span>Released:</span> " + dr.Year + "</p></div></div>\n<ul class=\"list-episode-item-2 all-episode\">\n" +
            Eps(dr, n => "<li><h3 class=\"title\" onclick=\"window.location = '/" + dr.Slug + "-episode-" + n + ".html'\">" + dr.En + " Episode " + n + "</h3></li>", true) + "</ul>");
    }

    // dubbedanime.biz: /filter-advance/page/<n>/?&topic=<series|movie>&genre=&years=, /?s=<keyword>, /anime/<slug>/, episodes /episode/<slug>-episode-<n>/
    static string DubbedAnime(R r)
    {
        string tiles(IEnumerable<D> list) => Doc("Dubbed Anime", Join(list, d => "<div class=\"ml-item\"><a href=\"https://dubbedanime.biz/anime/" + d.Slug + "/\" class=\"ml-mask\" oldtitle=\"" + d.En +
            "\"><span class=\"mli-quality\">Episode " + d.Eps + "</span><img src=\"" + Img(r, d) + "\" alt=\"" + d.En + "\"></a></div>"));
        if (r.Has("/filter-advance/"))
            return tiles(Page(r.Q("topic") == "movie" ? Pick("movie", null, r.Q("years"), "anime") : Pick("anime", null, r.Q("years"), r.Q("genre")), Regex.Match(r.Path, "page/(\\d+)").Groups[1].Value));
        if (r.Path == "/" && r.Q("s") != "") return tiles(Search(r.Q("s").Replace('+', ' ')));
        var dr = r.Drama;
        if (dr == null) return null;
        if (r.Has("/episode/") || r.Has("type=movie"))
            return PlayPage(r, dr).Replace(r.Origin + "/streaming.php", "https://gogohd.net/streaming.php");
        return Doc(dr.En, "<div class=\"thumb mvic-thumb\"><img title=\"" + dr.En + "\" src=\"" + Img(r, dr) + "\" data-lazy-src=\"" + Img(r, dr) + "\"></div>\n<div class=\"desc\">Synopsis: " + dr.EnDesc +
            "</div>\n<div id=\"seasonss\"><div class=\"les-content\">\n" + Eps(dr, n => "<a class=\"les-title\" href=\"https://dubbedanime.biz/episode/" + dr.Slug + "-episode-" + n + "/\">" + dr.En +
            "-Episode " + n + "</a>") + "</div></div>");
    }

    // animedao.to: /, /animelist/popular, /animelist/?...genres[]=&years[]=&page=, /search/?search=, /anime/<slug>/, episodes /view/<id>-<n>/
    static string AnimeDao(R r)
    {
        string tiles(IEnumerable<D> list) => Doc("Anime Dao", "<div class=\"row\">\n" + Join(list, d => "<div class=\"col\"><a href=\"/anime/" + d.Slug + "/\"><img data-src=\"/images/" + d.Id +
            ".jpg\"></a><a href=\"/anime/" + d.Slug + "/\" title=\"" + d.En + "\" class=\"animename\">" + d.En + "</a></div>") + "</div>");
        if (r.Path == "/" || r.Path == "/animelist/popular") return tiles(Pick("anime"));
        if (r.Path == "/animelist/") return tiles(Page(Pick("anime", null, r.Q("years[]"), r.Q("genres[]")), r.Q("page")));
        if (r.Path == "/search/")
            return Doc("Search", "<h3>Searched for <b>" + Esc(r.Q("search")) + "</b></h3>\n" + Join(Search(r.Q("search").Replace('+', ' ')).Where(d => d.Kind == "anime"), d =>
                "<div class=\"animeposter\"><a href=\"/anime/" + d.Slug + "/\"><img data-src=\"/images/" + d.Id + ".jpg\"></a><span class=\"animename\">" + d.En + "</span></div>"));
        var dr = r.Drama;
        if (dr == null) return null;
        if (r.Has("/view/")) return PlayPage(r, dr).Replace(r.Origin + "/streaming.php", "https://animedao25.stream/streaming.php");
        return Doc(dr.En, "<img data-src=\"/images/" + dr.Id + ".jpg\"><h2><b>" + dr.En + "</b></h2>\n<div><b>Description</b><br />" + dr.EnDesc + "</div>\n<div class=\"tab-content\">\n" +
            Eps(dr, n => "<a href=\"/view/" + dr.Id + "-" + n + "/\" title=\"" + dr.En + " Episode " + n + "\">Episode " + n + "</a>") + "</div>\n<div class=\"watch-online\">\n" +
            Eps(dr, n => "<a href=\"/watch-online/" + dr.Id + "-" + n + "/\" title=\"" + dr.En + " Episode " + n + "\">Episode " + n + "</a>") + "</div>",
            "<meta name=\"description\" content=\"" + dr.En + "\">");
    }

    // anihdplay.com: /<list type>?page=<n>, /search.html?keyword=&page=, a drama is its latest episode /videos/<slug>-episode-<n>
    // (the app asks it with "?dramapage"). The app stops reading a list when "clearfix" / "disqus_thread" comes within
    // 500 characters, so each block is padded as the site's own are long.
    static string Anihdplay(R r)
    {
        string pad = new string(' ', 520);
        string block(D d, int n) => "<li class=\"video-block \"><a href=\"/videos/" + d.Slug + "-episode-" + n + "\"><div class=\"img\"><img src=\"" + Img(r, d) + "\" alt=\"" + d.En +
            "\"></div><div class=\"name\">\n" + d.En + " Episode " + n + "</div></a>" + pad + "</li>\n";
        if (r.Path.StartsWith("/videos/"))
        {
            var dr = r.Drama;
            if (dr == null) return null;
            return PlayPage(r, dr).Replace("<div id=\"player\">", "<div class=\"content-more-js\" id=\"rmjs-1\">\n\t\t\t\t\t\t" + dr.EnDesc + "</div>\n<h3>List episode</h3><ul class=\"listing items lists\">\n" +
                string.Concat(Enumerable.Range(1, dr.Eps).Select(n => block(dr, n))) + "</ul><div id=\"disqus_thread\"></div>\n<div id=\"player\">").Replace("</title>", "</title><meta name=\"description\" content=\"Watch " +
                dr.En + " Episode " + r.Ep(dr) + " online\"><meta property=\"og:image\" content=\"" + Img(r, dr) + "\">");
        }
        List<D> list = r.Path == "/search.html" ? Page(Search(r.Q("keyword")).Where(d => d.Kind == "anime"), r.Q("page"))
            : r.Path == "/movies" ? new List<D>() : Page(Pick("anime"), r.Q("page"));
        if (r.Path != "/search.html" && !Regex.IsMatch(r.Path, "^/[a-z-]*$")) return null;
        // A page past the end is empty: any markup there would be read as one more tile.
        if (list.Count == 0) return "";
        return Doc("AniHDPlay", "<ul class=\"listing items\">\n" + string.Concat(list.Select(d => block(d, d.Eps))) + "</ul>\n<div class=\"clearfix\"></div>");
    }

    // A self-hosted video folder as a web server's directory index (the SelfHostURL setting points at selfhost.example).
    static string SelfHost(R r)
    {
        if (r.Path == "/" || r.Path == "/video/")
            return Doc("Index of /video/", "<h1>Index of /video/</h1><ul><li><a href=\"/\">Parent Directory</a></li>\n" + Join(All, d => "<li><a href=\"/video/" + Uri.EscapeDataString(d.En) + "/\">" + d.En +
                "</a></li>") + Join(All, d => "<li><a href=\"/video/" + Uri.EscapeDataString(d.En) + ".jpg\">" + d.En + ".jpg</a></li>") + "</ul>");
        var dr = All.FirstOrDefault(d => r.Path == "/video/" + d.En + "/");
        if (dr == null) return null;
        return Doc("Index of /video/" + dr.En + "/", "<h1>Index of /video/" + dr.En + "/</h1><ul><li><a href=\"/video/\">Parent Directory</a></li>\n" +
            Eps(dr, n => "<li><a href=\"/video/" + Uri.EscapeDataString(dr.En) + "/Episode%20" + n + ".m3u8\">Episode " + n + ".m3u8</a></li>") + "</ul>");
    }

    // Drama page address of a catalogue entry on a site, for the image search results.
    static string DetailUrl(string site, D d) => site switch
    {
        var s when s.Contains("8maple") => "https://8maple.ru/" + d.Id + "/",
        var s when s.Contains("chinaq") => "https://chinaq.tv/" + d.Id + "/",
        var s when s.Contains("bigdramas") => "https://bigdramas.com/" + d.Slug + "/",
        var s when s.Contains("mihan") => "https://www.mihan.cc/v_all/" + d.Id + ".html",
        var s when s.Contains("999drama") => "http://www.999drama.com/v/detail/" + d.Id + ".html",
        var s when s.Contains("have8") => "https://v.have8.tv/" + d.Id + "/",
        var s when s.Contains("gimy.tv") => "https://gimy.tv/vod-detail-id-" + d.Id + ".html",
        var s when s.Contains("duonaolive") => "https://duonaolive.com/detail?id=" + d.Id,
        _ => null
    };

    // Google image search (/search?q=<topic>+site:<site>&tbm=isch): each hit a data-ou / data-pt / data-ru block.
    static string Google(R r)
    {
        if (r.Path != "/search") return Doc("Google", "<form action=\"/search\"><input name=\"q\"></form>");
        string q = r.Q("q").Replace('+', ' ');
        int at = q.IndexOf(" site:");
        string topic = at > -1 ? q.Substring(0, at) : q, site = at > -1 ? q.Substring(at + 6).Trim() : "";
        // Hits come only from the catalogue, matched on title or slug, and only for the sites
        // DetailUrl knows. A query naming any other site, or with no site: part, gives an empty
        // results page, unlike Google, which searches the whole web.
        var hits = Search(topic).Select(d => (d, url: DetailUrl(site, d))).Where(h => h.url != null);
        return Doc(Esc(q) + " - Google Search", string.Concat(hits.Select(h => "<div class=\"isv-r\" data-ou=\"https://" + new Uri(h.url).Host + "/upload/" + h.d.Id + ".jpg\" data-pt=\"" +
            h.d.Zh + "\" data-ru=\"" + h.url + "\"></div>\n")));
    }

    // YouTube: channel and result pages carry their videos in the page data ("videoId", thumbnail "url", title "text");
    // a watch page plays one.
    static readonly (string id, string title)[] Videos = { ("LiveNews001", "新聞直播 Live News ライブ"), ("HourNews002", "一小時新聞 One Hour News"), ("Headline003", "Today's headlines 頭條") };
    static string YouTube(R r)
    {
        string meta = "<meta property=\"og:title\" content=\"News playlist\"><meta property=\"og:image\" content=\"https://i.ytimg.com/vi/LiveNews001/hq.jpg\"><meta property=\"og:description\" content=\"News videos\">";
        // A watch or embed page here is static markup whose video element points straight at
        // /v/<id>.m3u8 on the same host, which Answer serves as the fixed playlist. YouTube itself
        // builds its player by script.
        if (r.Path == "/watch" || r.Path.StartsWith("/embed/"))
            return Doc(Videos.FirstOrDefault(v => v.id == r.Q("v")).title ?? "YouTube", "<div id=\"movie_player\"><div class=\"html5-video-container\"><video class=\"video-stream html5-main-video\" src=\"" +
                r.Origin + "/v/" + Esc(r.Q("v")) + ".m3u8\" autoplay></video></div></div><div class=\"caption-window\"></div>" +
                "<button class=\"icon-button player-settings-icon\">Settings</button><div class=\"dialog-container\"><label>Playback speed</label><label>Quality</label></div>" + (r.Q("list") != "" ? Data() : ""), meta);
        // Every channel, user and results page carries the same three Videos whatever the query or
        // channel, where YouTube lists that channel's or query's own videos.
        if (r.Path == "/" || r.Path == "/results" || r.Path.StartsWith("/c/") || r.Path.StartsWith("/user/") || r.Path.StartsWith("/channel/")) return Doc("YouTube", "<div id=\"contents\"></div>" + Data());
        return null;
        string Data() => "\n<script>var ytInitialData = {\"contents\":[" + string.Join(",", Videos.Select(v => "{\"videoRenderer\":{\"videoId\":\"" + v.id + "\",\"thumbnail\":{\"thumbnails\":[{\"url\":\"https://i.ytimg.com/vi/" +
            v.id + "/hq.jpg\"}]},\"title\":{\"runs\":[{\"text\":\"" + v.title + "\"}]}}}")) + "]};</script>";
    }

    // iptv807.com: category pages (?tid=...) list channels as " href="?act=play..." data-..." links; ?act=play plays one.
    static readonly Dictionary<string, string[]> Channels = new Dictionary<string, string[]>
    {
        ["ws"] = new[] { "东方卫视", "湖南卫视" }, ["ys"] = new[] { "CCTV-1", "CCTV-13" }, ["ty"] = new[] { "体育频道" }, ["movie"] = new[] { "电影频道" }, ["other"] = new[] { "国际频道" },
        ["gt"] = new[] { "TVB新聞", "NOW新聞台", "有綫新聞", "TVB翡翠台", "TVB明珠台", "TVB J2台", "TVB翡翠台 (大陸)", "NOW直播台", "香港開電視", "有線娛樂台", "TVB星河", "ViuTV",
            "壹新聞", "年代新聞", "中天综合", "中天娱乐", "HBO HD", "東森電影", "華納 TV", "龍祥時代" },
    };
    static string Iptv(R r)
    {
        if (r.Q("act") == "play") return Doc("IPTV", "<div id=\"player\"><video id=\"vstPlayer\" src=\"" + r.Origin + "/live/" + Esc(r.Q("id")) + ".m3u8\" controls autoplay></video></div>");
        string tid = r.Q("tid");
        var list = tid == "itv" || tid == "" ? Channels.SelectMany(c => c.Value.Select(n => (c.Key, n))) : Channels.TryGetValue(tid, out var names) ? names.Select(n => (tid, n)) : Enumerable.Empty<(string, string)>();
        return Doc("IPTV", "<ul class=\"channels\">\n" + string.Concat(list.Select((c, i) => "<li><a href=\"" + (r.Host == "m.iptv805.com" ? "http://iptv807.com/" : "") + "?act=play&amp;tid=" + c.Item1 + "&amp;id=" + c.Item1 + (i + 1) + "\" data-id=\"" + (i + 1) + "\">" + Esc(c.Item2) + "</a></li>\n")) + "</ul>");
    }

    // watchnewslive.tv: the USA TV channel list (<a class="channel-link" ...>) and one page per channel.
    static readonly (string path, string name)[] UsaChannels = { ("/nbc/", "NBC"), ("/abc-news/", "ABC News"), ("/cbs-news/", "CBS News"), ("/fox-news/", "Fox News") };
    static string UsaTv(R r)
    {
        if (r.Path == "/") return Doc("Watch News Live", string.Concat(UsaChannels.Select(c => "<a class=\"channel-link\" href=\"" + c.path + "\" title=\"" + c.name + "\"><img src=\"" + r.Origin + "/logo" +
            c.path.TrimEnd('/') + ".png\"></a>\n")));
        return UsaChannels.Any(c => c.path == r.Path) ? Live(r) : null;
    }

    // Live and web TV channel pages (and video embeds): one live video.
    static string Live(R r) => Doc("Live", "<div id=\"player\"><video id=\"video\" src=\"" + r.Origin + "/live" + (r.Path.TrimEnd('/') == "" ? "/stream" : r.Path.TrimEnd('/')) + ".m3u8\" controls autoplay></video></div>");

    // The app's own servers: the home page nav source (newer than the app's copy, same version, with channelInfo),
    // the ad network list, and the information pages.
    static string Own(R r)
    {
        if (r.Host == "adsettings.example") return r.Path == "/file/ad-mediation.txt" ? "<ironsource>\n<admob>\n<adcolony>\n" : null;
        if (r.Host == "navsource.example") return r.Path == "/file/homepage_nav_source.json" ? NavSource() : null;
        string lang = r.Path.StartsWith("/zh-hk/") ? "zh-hk" : r.Path.StartsWith("/zh-cn/") ? "zh-cn" : r.Path.StartsWith("/jp/") ? "jp" : "en";
        string page = r.Path.TrimEnd('/').Split('/').Last();
        if (!Info.TryGetValue(page, out string text)) return null;
        // The terms and the self-host guide open their text with two spaces before ">", the others with one.
        return Doc(page.Replace('_', ' '), "<div id=\"header\">Media TV</div>\n<div id=\"content\"><div class=\"content-text\"" + (page == "terms_and_conditions" || page == "self_host" ? "  >" : " >") +
            "<h2>" + page.Replace('_', ' ') + " (" + lang + ")</h2>" + text + "</div></div>\n<div id=\"footer\">Media TV</div>");
    }

    static readonly Dictionary<string, string> Info = new Dictionary<string, string>
    {
        ["privacy_policy"] = "<p>The app keeps its settings and your viewed list on your device only. It sends no personal data to us. Ad networks may use an advertising id as their own policies say.</p>",
        ["terms_and_conditions"] = "<p>The app shows pages of third-party sites as they are. We host no video and answer for no site's content.</p>",
        ["about"] = "<p>A TV app that browses drama sites and plays their episodes with a remote control.</p>",
        ["self_host"] = "<p>1. Put each drama in its own folder under <b>/video/</b> of a web server on your network, with a picture of the same name beside it.</p><img src=\"./image/folders.png\">" +
            "<p>2. Turn on the server's directory listing.</p><p>3. Enter the server's address in Setting, Self Host URL, then open the Self Host Video channel.</p>",
    };

    static string NavSource()
    {
        // The app's own copy, found from this program's folder up to the project, with a later updatedTime and a channelInfo entry.
        string dir = AppContext.BaseDirectory, local = null;
        while (dir != null && !File.Exists(local = System.IO.Path.Combine(dir, "SymeLio", "Assets", "webpage", "homepage_nav_source.json"))) dir = System.IO.Path.GetDirectoryName(dir.TrimEnd('/'));
        string json = dir != null ? File.ReadAllText(local) : "{\n  \"version\": \"1\",\n  \"updatedTime\": \"2026-01-01 00:00:00\"\n}";
        var when = Regex.Match(json, "updatedTime\": \"([^\"]*)\"");
        DateTime later = (when.Success && DateTime.TryParse(when.Groups[1].Value, out var t) ? t : DateTime.Now).AddDays(1);
        json = when.Success ? json.Replace(when.Value, "updatedTime\": \"" + later.ToString("yyyy-MM-dd HH:mm:ss") + "\"") : json;
        // Re-points the duboku drama and play pages to a full address, and the tokensite list to the host its drama pages are on.
        const string info = "\"channelInfo\": [\n    {\"channelName\": \"duboku\", \"dramaPageDomain\": \"https://tv.gboku.com\", \"videoPageDomain\": \"https://tv.gboku.com\"},\n" +
            "    {\"channelName\": \"tokensite\", \"domainURL\": \"https://www.111vdo.com/\"}\n  ]";
        return json.Contains("\"channelInfo\"") ? Regex.Replace(json, "\"channelInfo\"\\s*:\\s*\\[[^\\]]*\\]", info) : json.Substring(0, json.IndexOf('{') + 1) + "\n  " + info + "," + json.Substring(json.IndexOf('{') + 1);
    }
}
