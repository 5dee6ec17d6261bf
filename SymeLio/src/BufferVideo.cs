using System;
using System.Collections.Generic;
using System.Net.Http;

namespace SymeLio
{
    class BufferVideo
    {
        public string VideoURL;
        public List<string> files;

        public BufferVideo(string url)
        {
            VideoURL = url;
            files = new List<string>();
        }

        /// <summary>
        /// Fetches the playlist text at VideoURL, then walks it one line at a time.
        /// </summary>
        public async void PrepareToBuffer()
        {
            string fileName = VideoURL;
            using HttpClient http = new HttpClient();

            String m_s = "";
            try
            {
                m_s = await http.GetStringAsync(fileName);
            }
            catch (Exception We)
            {
                String s = We.ToString();
            }

            // An empty string means the download threw or returned nothing, so parsing is skipped.
            if (m_s != "")
            {
                // the third line (or second or whatever) is the link. First line: #EXTM3U; #EXT-X-KEY:METHOD=AES-128; #EXT-X-TARGETDURATION td
                string temp;
                while (m_s.IndexOf("\n") > -1)
                {
                    // Each call returns the text after the current leading newline and leaves the
                    // next newline at the front. For "a\nb\nc" it yields "b", then "c", and the
                    // loop ends once no newline remains.
                    temp = GetInnerHTML(ref m_s, "\n", "\n");

                    int lineHTTP = temp.IndexOf("#");
                    if (lineHTTP <= -1)
                    {
                        lineHTTP = temp.IndexOf("http");
                    }
                }
            }
        }
        /// <summary>
        /// Returns the text between startString and the next endString, or the rest of content if
        /// endString is absent.
        /// </summary>
        string GetInnerHTML(ref string content, string startString, string endString = "<")
        {
            int index = content.IndexOf(startString);
            int endIndex = content.IndexOf(endString, index + startString.Length);
            if (endIndex < 0)
            {
                endIndex = content.Length;
            }

            string snippet = content.Substring(index + startString.Length, endIndex - (index + startString.Length));

            // The end marker stays at the front of content so it can serve as the start marker on
            // the next call.
            content = content.Substring(endIndex);
            return snippet;
        }


    }
}
