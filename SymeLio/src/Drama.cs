/*
 * Holds a page of drama search results together with the paging and filter values that produced
 * it, and each drama's details and its map from episode names to links. SetCurrentDramaListing
 * swaps in a new result set and all of its paging and filter values at once. Drama.GetDramaEpisode
 * turns a known episode link back into the current episode.
 */
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace SymeLio
{
    public class DramaListing
    {
        public string SelectedDramaURL = "";
        public List<Drama> Dramas;
        public string channelType = "";

        public string URL = "";
        public int CurrentPageNum = 1;
        public int TotalPageNum = 1;
        public string Year = "";
        public string DramaType = "";
        public string Country = "";
        public string ListType = "";
        public string Sorting = "";
        /// <summary>
        /// SelectedDramaURL and channelType keep their values. Omitted arguments reset the fields
        /// to their defaults, and Sorting then becomes "1" rather than the empty string the field
        /// starts with.
        /// </summary>
        public void SetCurrentDramaListing(List<Drama> dramas, string url = "", int currentPageNum = 1, int totalPageNum = 1, string year = "", string dramaType = "", string country = "", string listType = "", string sorting = "1")
        {
            Dramas = dramas;

            URL = url;
            CurrentPageNum = currentPageNum;
            TotalPageNum = totalPageNum;
            Year = year;
            DramaType = dramaType;
            Country = country;
            ListType = listType;
            Sorting = sorting;
        }
    }
    public class Drama
    {
        public string dramaImg;
        public string dramaTitle;
        public string dramaDate;
        public string dramaDesc;
        public string dramaActors;
        public string dramaEpisode;
        public string dramaLink;
        public string episodeLink;
        public string channelType;
        public string lastWatchedTime;
        public string latestUpdatedEpisode;
        public string dramaEpisodeSource;
        public Dictionary<string, string> dramaEpisodes;

        public Dictionary<string, string> dramaEpisodeSources;

        /// <summary>
        /// Creating both dictionaries here means a new Drama can be searched without a null check;
        /// a lookup on it just returns false.
        /// </summary>
        public Drama()
        {
            dramaEpisodeSource = "";

            dramaEpisodes = new Dictionary<string, string>();

            dramaEpisodeSources = new Dictionary<string, string>();
        }

        /// <summary>
        /// Scans the episodes in order and stops at the first one whose link equals url, so of two
        /// episodes that share a link, the first one found wins. On a match, dramaEpisode gets the
        /// episode name and episodeLink gets url. With no match, it returns false and changes
        /// nothing.
        /// </summary>
        public bool GetDramaEpisode(string url)
        {
            foreach (KeyValuePair<string, string> element in dramaEpisodes)
            {
                if (element.Value == url)
                {
                    dramaEpisode = element.Key;
                    episodeLink = url;
                    return true;
                }
            }

            return false;
        }
    }

}
