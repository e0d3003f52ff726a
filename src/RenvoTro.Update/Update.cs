/*
 * Downloads a plain-text version list over the web, finds the line for a given product, and turns
 * its space-separated fields into an UpdateInfo. CheckForUpdate reads the list line by line, skips
 * comment lines, and stops at the first line whose first field equals the product id. Each URI
 * field goes through PrepareUri, which fills language placeholders through LangIdMatchEvaluator.
 * Any failure, including a malformed line, reaches the caller as a SellarioUpdateException that
 * wraps the cause.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;

namespace RenvoTro.Update
{
    public static class Update
    {
        private const string VersionInfoFile = "https://update.example/vinfo.txt";

        /// <summary>
        /// Returns null when no line's first field equals productId. IsUpdateAvailable stays null
        /// when currentVersion is null.
        /// </summary>
        public static UpdateInfo CheckForUpdate(string productId, string langId, Version currentVersion = null)
        {
            UpdateInfo updateInfo = null;

            try
            {
                // Webrequest verwenden um Datei runterzuladen
                Uri vInfoUri = new Uri(VersionInfoFile);
                WebRequest webRequest = WebRequest.Create(vInfoUri);
                WebResponse webResponse = webRequest.GetResponse();
                Stream responseStream = webResponse.GetResponseStream();

                //Datei einlesen
                using (StreamReader streamReader = new StreamReader(responseStream))
                {
                    // Peek returns -1 at the end of the stream, which ends the loop.
                    while (streamReader.Peek() >= 0)
                    {
                        //Zeile einlesen
                        string line = streamReader.ReadLine();

                        //ignoriere Zeilen die mit ';' anfangen
                        if (line.Length > 0 && line[0] == ';') continue;

                        // wenn Zeile mit der entsprechenden ProductID anfängt dann bearbeite sie
                        if (line.StartsWith(productId))
                        {
                            //aufsplitten in einzelne Abschnitte
                            string[] infos = line.Split(' ');

                            // Accepted layouts are id, version, timestamp, changelog URI and
                            // product page URI, followed by either one download URI (six fields)
                            // or x86 and x64 download URIs (seven fields). Splitting on single
                            // spaces means a doubled space adds an empty field and changes the
                            // count.
                            if ((infos.Length < 6) || (infos.Length > 7))
                            {
                                throw new SellarioUpdateException(
                                     "Error parsing vinfo file. Invalid number of data values.", null);
                            }

                            //vinfo verarbeiten
                            if (infos[0] == productId)
                            {
                                updateInfo = new UpdateInfo();

                                //Version des neusten Abbilds
                                updateInfo.OnlineVersion = Version.Parse(infos[1]);

                                //Überprüfung ob Update vorhanden
                                if (currentVersion != null)
                                {
                                    // The comparison is strict, so an online version equal to the
                                    // current one gives false.
                                    updateInfo.IsUpdateAvailable = currentVersion < updateInfo.OnlineVersion 
                                                                       ? true 
                                                                       : false;
                                }

                                //Datum im Sonderformat
                                updateInfo.UpdateTime = DateTime.ParseExact(infos[2],
                                    "dd'.'MM'.'yyyy_H':'mm':'ss", CultureInfo.InvariantCulture);

                                //Changelog URI
                                updateInfo.ChangelogUri = PrepareUri(infos[3], langId);

                                //Produkt Webseiten URI
                                updateInfo.ProductPageUri = PrepareUri(infos[4], langId);

                                // With six fields, the literal "xxx" marks no download and leaves
                                // DownloadUri null. With seven fields, only the
                                // architecture-specific URIs are set.
                                if (infos.Length == 6)
                                {
                                    //Download URI - falls xxx dann URI ungültig
                                    if (infos[5] != "xxx") updateInfo.DownloadUri = PrepareUri(infos[5], langId);

                                }
                                else
                                {
                                    //Download URI - x86
                                    updateInfo.DownloadUriX86 = PrepareUri(infos[5], langId);

                                    //Download URI - x64
                                    updateInfo.DownloadUriX64 = PrepareUri(infos[6], langId);
                                }
                                // The first exact match wins, and later lines for the same product
                                // are not read.
                                break;
                            }
                        }
                    }
                }
                responseStream.Close();
            }
            catch (Exception ex)
            {
                // Every failure is wrapped, including the field-count exception above, so callers
                // need to catch only this type. The message embeds the full text of the inner
                // exception.
                throw new SellarioUpdateException("Error during version checking: " + ex, ex);
            }
            return updateInfo;
        }

        //erzeugt aus einem "roh" String eine gültige URI und prüft Platzhalter
        private static Uri PrepareUri(string uriString, string langId)
        {
            // With langId "de", "{langid}" becomes "de" and "{langid_x}" becomes "de_x". The text
            // captured after langid may not contain braces. A null langId leaves placeholders
            // unchanged.
            string tmpUri = langId == null ? uriString : Regex.Replace(uriString, "{langid(?<anystring>[^{}]*)}",
                (match) => LangIdMatchEvaluator(match, langId));
            // Throws for strings that do not form an absolute URI, and CheckForUpdate wraps that
            // error.
            return new Uri(tmpUri);
        }

        private static string LangIdMatchEvaluator(Match match, string langId)
        {
            // Group 1 is the named group anystring, the only capture group in the pattern.
            string matchingString = match.Groups[1].Value;
            return langId + matchingString;
        }

        /// <summary>
        /// CheckForUpdate fills this class, and URI fields that the matched line does not supply
        /// stay null.
        /// </summary>
        public class UpdateInfo
        {
            public Version OnlineVersion;
            public bool? IsUpdateAvailable;
            public DateTime UpdateTime;
            public Uri ProductPageUri;
            public Uri ChangelogUri;
            public Uri DownloadUri;
            public Uri DownloadUriX86;
            public Uri DownloadUriX64;
        }
    }
}
