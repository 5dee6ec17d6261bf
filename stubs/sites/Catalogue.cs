// Stand-in for the content of the drama sites: the one small catalogue every site's pages are rendered from,
// and the filters (kind, area, year, genre, keyword) that listings and searches apply to it.
using System;
using System.Collections.Generic;
using System.Linq;

record D(int Id, string Slug, string Zh, string En, int Year, string Kind, string Area, string Genre, int Eps, string Desc, string EnDesc);

static class Catalogue
{
    const string TW = "台灣 台湾 臺灣 台 台劇 台剧 taiwan taiwanese", HK = "香港 港 港劇 港剧 hong-kong hongkong",
        KR = "韩国 韓國 韩 韓 韓劇 韩剧 korea korean", JP = "日本 日 日劇 日剧 japan japanese",
        CN = "大陆 大陸 内地 陆 陸 陸劇 陆剧 中国 中国大陆 国产 china chinese", TH = "泰国 泰國 泰 泰劇 泰剧 thai thailand",
        US = "美国 美國 美 美劇 美剧 american usa", UK = "英国 英國 英 英劇 英剧 british uk";
    /// <summary>
    /// Y is read from the clock at start, so every entry given Y is dated the current year on each
    /// run, where a real site's catalogue keeps each title's year fixed.
    /// </summary>
    static readonly int Y = DateTime.Now.Year;

    public static readonly D[] All =
    {
        new D(101, "moonlight-teahouse", "月光茶館", "Moonlight Teahouse", Y, "drama", TW, "爱情 愛情 喜剧 喜劇 都市 偶像 romance comedy", 3,
            "台北巷弄裡的一間深夜茶館，老闆娘用一杯茶聽完每位客人的故事。", "A late-night teahouse in a Taipei alley where the owner hears out every guest over a cup of tea."),
        new D(102, "harbour-detective", "海港偵探", "Harbour Detective", Y, "drama", HK, "犯罪 警匪 悬疑 懸疑 推理 动作 動作 crime mystery detective action", 3,
            "退休督察重開私家偵探社，在維港兩岸追查一宗舊案。", "A retired inspector reopens a private detective agency and chases an old case on both sides of the harbour."),
        new D(103, "seoul-sunshine", "首爾晴天", "Seoul Sunshine", Y, "drama", KR, "爱情 愛情 喜剧 喜劇 都市 romance comedy", 3,
            "氣象主播與天文學家在首爾的一場雨中相遇。", "A weather presenter and an astronomer meet during a rainy week in Seoul."),
        new D(110, "han-river-days", "漢江往事", "Han River Days", 2019, "drama", KR, "剧情 劇情 家庭 历史 歷史 drama family historical", 3,
            "一個家庭在漢江邊的小旅館裡走過三十年。", "A family runs a small inn by the Han River through thirty years."),
        new D(104, "tokyo-diner", "東京食堂", "Tokyo Diner", Y, "drama", JP, "剧情 劇情 家庭 美食 drama family food", 3,
            "下町小食堂的三代人，每集一道家常菜。", "Three generations run a small diner in old Tokyo, one home-cooked dish an episode."),
        new D(105, "sword-of-changan", "長安劍影", "Sword of Changan", Y, "drama", CN, "古装 古裝 武侠 武俠 历史 歷史 动作 動作 historical wuxia action", 3,
            "盛唐長安，一名少年劍客捲入宮廷密謀。", "In Tang-dynasty Changan a young swordsman is drawn into a palace plot."),
        new D(106, "star-guardians", "星之守衛", "Star Guardians", Y, "anime", JP, "热血 熱血 科幻 冒险 冒險 动作 動作 action adventure sci-fi fantasy", 3,
            "五名少年駕駛古代機甲守護最後的星港。", "Five teenagers pilot ancient mechs to guard the last star harbour."),
        new D(107, "bangkok-rainy-season", "曼谷雨季", "Bangkok Rainy Season", Y, "movie", TH, "爱情 愛情 剧情 劇情 romance drama", 1,
            "雨季的曼谷，兩個陌生人共用一把傘走過一夜。", "Two strangers share one umbrella through a rainy night in Bangkok."),
        new D(109, "garden-of-chiang-mai", "清邁花園", "Garden of Chiang Mai", Y, "drama", TH, "爱情 愛情 复仇 復仇 剧情 劇情 romance revenge drama", 3,
            "繼承花園的姊妹與前來收購的建商之子展開較量。", "Two sisters who inherit a garden face the developer's son who comes to buy it."),
        new D(108, "happy-camp-live", "歡樂大本營", "Happy Camp Live", Y, "variety", CN, "真人秀 游戏互动 情感 reality variety game", 2,
            "每週邀請嘉賓闖關遊戲的綜藝節目。", "A weekly variety show where guests play through party games."),
        new D(111, "manhattan-nights", "曼哈頓之夜", "Manhattan Nights", Y, "drama", US, "犯罪 悬疑 懸疑 crime mystery", 3,
            "紐約夜班警探與一名記者追查連環失蹤案。", "A New York night-shift detective and a reporter chase a string of disappearances."),
        new D(112, "london-fog", "倫敦霧", "London Fog", Y, "drama", UK, "悬疑 懸疑 剧情 劇情 mystery drama", 3,
            "霧夜裡的倫敦，一位老書店店主收到一封匿名信。", "On a foggy London night an old bookseller receives an anonymous letter."),
        new D(113, "jeju-wind", "濟州的風", "Jeju Wind", Y, "drama", KR, "爱情 愛情 剧情 劇情 romance drama", 3,
            "回到濟州島的潛水員與橘子園的主人重逢。", "A diver back on Jeju Island meets the owner of a tangerine farm again."),
        new D(114, "gangnam-lawyer", "江南律師", "Gangnam Lawyer", Y, "drama", KR, "律政 悬疑 懸疑 legal mystery", 3,
            "新人律師接下一宗沒人願意打的官司。", "A new lawyer takes on a case that nobody else will fight."),
        new D(115, "busan-express", "釜山快線", "Busan Express", Y, "drama", KR, "动作 動作 悬疑 懸疑 action thriller", 3,
            "一列夜車上的乘警要在抵達釜山前找出竊賊。", "A train guard must find a thief before the night train reaches Busan."),
        new D(116, "last-train-to-daegu", "大邱末班車", "Last Train to Daegu", Y, "movie", KR, "动作 動作 剧情 劇情 action drama", 1,
            "末班車上的退役拳手為保護一名少女挺身而出。", "A retired boxer on the last train stands up to protect a girl."),
        new D(117, "paper-sky", "紙飛機的天空", "Paper Sky", Y, "movie", JP, "动画 動畫 anime 喜剧 喜劇 comedy", 1,
            "一架紙飛機帶著小鎮孩子們的願望飛越夏天。", "A paper plane carries a small town's children's wishes across the summer."),
        new D(118, "lantern-festival", "元宵燈會", "Lantern Festival", Y, "movie", CN, "喜剧 喜劇 家庭 comedy family", 1,
            "三代同堂的一家人為元宵燈會趕製一盞大花燈。", "Three generations of one family race to build a giant lantern for the festival."),
        new D(119, "weekend-run", "週末跑跑跑", "Weekend Run", Y, "variety", KR, "真人秀 游戏互动 reality variety game", 2,
            "藝人們每週在首爾街頭完成追逐任務。", "Each week the cast completes chase missions on the streets of Seoul."),
        new D(120, "tokyo-quiz-night", "東京猜謎夜", "Tokyo Quiz Night", Y, "variety", JP, "游戏互动 益智 variety game quiz", 2,
            "東京的深夜猜謎節目，答錯的人要上台表演。", "A late-night Tokyo quiz show where a wrong answer means performing on stage."),
    };

    static bool Blank(string v) => string.IsNullOrWhiteSpace(v) || v == "0" || v == "- -" || v == "全部" || v == "不限" || v.ToLowerInvariant() == "all";

    static bool Tag(string tags, string v) => tags.Split(' ').Contains(v.Trim().ToLowerInvariant());

    /// Dramas of a kind (null for any) matching area, year (a two-digit year means that decade) and genre.
    public static IEnumerable<D> Pick(string kind = null, string area = null, string year = null, string genre = null) =>
        All.Where(d => (kind == null || d.Kind == kind)
            && (Blank(area) || Tag(d.Area, area))
            && (Blank(year) || YearOk(d.Year, year.Trim()))
            && (Blank(genre) || d.Genre.Split(' ').Any(g => g == genre.Trim().ToLowerInvariant() || genre.Trim().TrimEnd('片', '剧', '劇') == g)));

    static bool YearOk(int y, string v)
    {
        if (v.Length != 2 || !int.TryParse(v, out int decade)) return y.ToString() == v;
        int start = (decade <= 20 ? 2000 : 1900) + decade;
        return y >= start && y < start + 10;
    }

    public static IEnumerable<D> Search(string keyword) => Blank(keyword) ? Enumerable.Empty<D>() :
        All.Where(d => d.Zh.Contains(keyword.Trim()) || d.En.Contains(keyword.Trim(), StringComparison.OrdinalIgnoreCase) || d.Slug.Contains(keyword.Trim().ToLowerInvariant()));

    /// The usual kind codes of the listing URLs: 1 movie, 2 drama, 3 variety, 4 anime.
    public static string Kind(string code) => code switch { "1" => "movie", "2" => "drama", "3" => "variety", "4" => "anime", _ => null };

    /// One page (from 1) of a listing, one to a page, so that a listing runs past the pages an app's first load fetches.
    public static List<D> Page(IEnumerable<D> list, string page) => list.Skip((int.TryParse(page, out int p) && p > 0 ? p : 1) - 1).Take(1).ToList();

    /// The drama a page address names: by its slug, by its id, or by a fixed address the app holds.
    public static D Find(string path)
    {
        string low = path.ToLowerInvariant();
        foreach (var (key, id) in Aliases) if (low.Contains(key)) return All.First(d => d.Id == id);
        return All.FirstOrDefault(d => low.Contains(d.Slug)) ?? All.FirstOrDefault(d => System.Text.RegularExpressions.Regex.IsMatch(low, "(^|[^0-9])" + d.Id + "([^0-9]|$)"));
    }

    // Fixed drama addresses written in the app (its channel list and defaults) and the catalogue entry each shows.
    static readonly (string, int)[] Aliases = { ("127665", 106), ("215827", 101), ("用九柑仔店", 101), ("2808", 103), ("84020", 102), ("7580", 106) };
}
