/*
 * Downloads the text at VideoURL and walks it line by line: GetInnerHTML cuts one
 * newline-delimited piece off the front of the string on each pass until no newline is left.
 */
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

        public async void PrepareToBuffer()
        {
            using HttpClient http = new HttpClient();

            String playlist = "";
            try
            {
                // Any download failure is swallowed and leaves playlist empty, which skips the
                // parsing below.
                playlist = await http.GetStringAsync(VideoURL);
            }
            catch (Exception)
            {
            }

            if (playlist != "")
            {
                // the third line (or second or whatever) is the link. First line: #EXTM3U; #EXT-X-KEY:METHOD=AES-128; #EXT-X-TARGETDURATION td
                string line;
                while (playlist.IndexOf("\n") > -1)
                {
                    // With "\n" as both delimiters, the text before the first newline is never
                    // returned; for "a\nb\nc" the passes yield "b" and then "c".
                    line = GetInnerHTML(ref playlist, "\n", "\n");

                    int lineHTTP = line.IndexOf("#");
                    if (lineHTTP <= -1)
                    {
                        lineHTTP = line.IndexOf("http");
                    }
                }
            }
        }
        string GetInnerHTML(ref string content, string startString, string endString = "<")
        {
            int index = content.IndexOf(startString);
            int endIndex = content.IndexOf(endString, index + startString.Length);
            if (endIndex < 0)
            {
                endIndex = content.Length;
            }

            string snippet = content.Substring(index + startString.Length, endIndex - (index + startString.Length));

            // The end delimiter stays at the front of content for the next call, and content
            // shrinks on every call, which ends the caller's loop.
            content = content.Substring(endIndex);
            return snippet;
        }


    }
}
