using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using RenvoTro.Extensions;
using Wexclipper.Helper;

namespace Wexclipper.Connectors
{
    /// <summary>
    /// Talks to the web clipboard service: POST {uri}post, GET {uri}get and GET {uri}preview.
    /// Each part of the clipboard travels as the Base64 of the temp file that FileHandler writes.
    /// </summary>
    class WebConnector
    {
        /// <summary>
        /// Relative names such as "post" resolve against this URI, so it should end with "/". A
        /// base ending in "/wc/" gives ".../wc/post", while one ending in "/wc" gives ".../post".
        /// </summary>
        private Uri connectionUri;

        public void SetConnectionUri(Uri uri)
        {
            connectionUri = uri;
        }

        /// <summary>
        /// Each non-null part is written to its temp file and sent as Base64. "zip" is sent only
        /// for a non-empty file list, but "fpl" whenever metadata exists, even an empty list.
        /// </summary>
        public Response PostData(ClipboardDataPackage data, string webClipboardName, string pw)
        {
            NameValueCollection values = new NameValueCollection();
            values["wcn"] = webClipboardName;
            values["pw"] = GetPwToken(pw);
            values["username"] = data.Username;
            values["client"] = Program.getClientName();
            values["hash"] = data.Hash;
            if (data.FileDropList != null && data.FileDropList.Count > 0)
            {
                values["zip"] = FileToBase64(FileHandler.CreateZipFromFiles(data.FileDropList));
            }
            if (data.FileListMetadata != null)
            {
                values["fpl"] = FileToBase64(FileHandler.CreateFilePreviewListFile(data.FileListMetadata));
            }
            if (data.Bitmap != null)
            {
                values["png"] = FileToBase64(FileHandler.SaveImageFile(data.Bitmap));
            }
            if (data.HTMLFormat != null)
            {
                values["html"] = FileToBase64(FileHandler.CreateHtmlFile(data.HTMLFormat));
            }
            if (data.RichTextFormat != null)
            {
                values["rtf"] = FileToBase64(FileHandler.CreateRtfFile(data.RichTextFormat));
            }
            if (data.Text != null)
            {
                values["txt"] = FileToBase64(FileHandler.CreateTextFile(data.Text));
            }
            if (data.MoreDataList != null)
            {
                values["more"] = Convert.ToBase64String(data.GetMoreDataBytes());
            }

            string answer;
            using (WebClient client = new WebClient())
            {
                answer = Encoding.UTF8.GetString(client.UploadValues(new Uri(connectionUri, "post"), values)).Trim();
            }
            // An answer is "ok", "warning <text>", or else an error. The error text is what
            // follows "error " when GetStringAfter finds it, otherwise the whole answer.
            if (answer == "ok")
            {
                return new Response(ConnectionStatus.OK);
            }
            if (answer.StartsWith("warning "))
            {
                return new Response(ConnectionStatus.Warning, answer.GetStringAfter("warning "));
            }
            return new Response(ConnectionStatus.Error, answer.GetStringAfter("error ") ?? answer);
        }

        public ClipboardDataPackage GetData(string webClipboardName, string pw, bool moreData)
        {
            // The "more" part is asked for only when moreData is set.
            Dictionary<string, string> parts = Request("get", webClipboardName, pw, "&more=" + (moreData ? "1" : "0"));
            ClipboardDataPackage data = CreatePackage(parts);
            if (parts.ContainsKey("zip"))
            {
                // Written under the Write name and read back by ExtractZip through the Read name.
                // Both resolve to the same counter only if no other zip name is taken in between,
                // so these steps must stay together and in this order.
                File.WriteAllBytes(FileHandler.GetZipfileName(FileHandler.AccessMode.Write), Convert.FromBase64String(parts["zip"]));
                data.FileDropList = FileHandler.ExtractZip();
            }
            if (parts.ContainsKey("more"))
            {
                using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(parts["more"])))
                {
                    // The binder refuses any type outside its list before an object of it is
                    // created.
                    data.MoreDataList = (Dictionary<string, object>)new BinaryFormatter { Binder = new MoreDataBinder() }.Deserialize(ms);
                }
            }
            return data;
        }

        public ClipboardDataPackage GetPreviewData(string webClipboardName, string pw)
        {
            return CreatePackage(Request("preview", webClipboardName, pw, ""));
        }

        /// <summary>
        /// Sends the request and takes the answer's "name:value" lines apart.
        /// </summary>
        private Dictionary<string, string> Request(string action, string webClipboardName, string pw, string query)
        {
            string answer;
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                answer = client.DownloadString(new Uri(connectionUri, action + "?wcn=" + Uri.EscapeDataString(webClipboardName) +
                                                                      "&pw=" + GetPwToken(pw) + query)).Trim();
            }
            if (answer == "nodata")
            {
                throw new NoDataException();
            }
            string error = answer.GetStringAfter("error ");
            if (error != null)
            {
                throw new ServerErrorException(error);
            }
            Dictionary<string, string> parts = new Dictionary<string, string>();
            foreach (string line in answer.Split('\n'))
            {
                int colon = line.IndexOf(':');
                if (colon > 0)
                {
                    parts[line.Substring(0, colon)] = line.Substring(colon + 1).Trim();
                }
            }
            return parts;
        }

        private static ClipboardDataPackage CreatePackage(Dictionary<string, string> parts)
        {
            ClipboardDataPackage data = new ClipboardDataPackage();
            string value;
            // TryGetValue leaves the field null when the part is missing.
            parts.TryGetValue("username", out data.Username);
            parts.TryGetValue("timestamp", out data.Timestamp);
            if (parts.TryGetValue("fpl", out value))
            {
                // Empty lines are dropped, and so are lines for which Parse gives null.
                data.FileListMetadata = DecodeText(value).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                                                         .Select(FileMetadata.Parse).Where(f => f != null).ToList();
            }
            if (parts.TryGetValue("png", out value))
            {
                // The image goes through a temp file because BitmapFromFile loads from a path.
                string fileName = FileHandler.GetImagefileName(FileHandler.AccessMode.Write);
                File.WriteAllBytes(fileName, Convert.FromBase64String(value));
                data.Bitmap = DataConverter.BitmapFromFile(fileName);
            }
            if (parts.TryGetValue("html", out value))
            {
                data.HTMLFormat = DecodeText(value);
            }
            if (parts.TryGetValue("rtf", out value))
            {
                data.RichTextFormat = DecodeText(value);
            }
            if (parts.TryGetValue("txt", out value))
            {
                data.Text = DecodeText(value);
            }
            return data;
        }

        private static string GetPwToken(string pw)
        {
            // No password sends an empty token. Otherwise the token is a SHA-1 of the SHA-1 of pw
            // plus a fixed suffix, so the password itself is never sent.
            return string.IsNullOrEmpty(pw) ? "" : Security.Sha1(Security.Sha1(pw) + "dk8");
        }

        private static string FileToBase64(string fileName)
        {
            return Convert.ToBase64String(File.ReadAllBytes(fileName));
        }

        private static string DecodeText(string base64)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
        }

        /// <summary>
        /// Lets the "more" part, which anyone with the web clipboard's name and password can upload, bring only the types
        /// that the clipboard's special formats come as; any other type is refused before it is created.
        /// </summary>
        private class MoreDataBinder : SerializationBinder
        {
            /// <summary>
            /// The comparer type is taken from an instance, so it matches the comparer that a
            /// default dictionary actually serializes.
            /// </summary>
            private static readonly Type[] AllowedTypes =
            {
                typeof(Dictionary<string, object>), new Dictionary<string, object>().Comparer.GetType(), typeof(KeyValuePair<string, object>),
                typeof(KeyValuePair<string, object>[]), typeof(MemoryStream), typeof(string[])
            };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // Both the type name and the assembly full name must match exactly, so the same
                // type from another assembly version is refused.
                Type type = AllowedTypes.FirstOrDefault(t => t.FullName == typeName && t.Assembly.FullName == assemblyName);
                if (type == null)
                {
                    throw new SerializationException("Special data of type " + typeName + " is not accepted.");
                }
                return type;
            }
        }
    }
}
